/*
 * Swaps the displayed hero model under ModelRoot and refreshes everything tied to it. Models are
 * cached by upper-case role ID: the outgoing model is deactivated and stored under its name up to
 * the first '(', the suffix Unity adds to clones, and the incoming one is taken out of the cache
 * or loaded from Resources. After a swap, OnModelChangeEvent listeners are told, and renderers,
 * animation hooks, laser effect, HP tip root, expression and wing are read from the new model's
 * components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理玩家、机器人、主角模型显示变化
/// </summary>
public class ModelLogic : MonoBehaviour 
{
	/// <summary>
	/// 模型改变的事件
	/// </summary>
	public static event Action<GameObject> OnModelChangeEvent;

	/// <summary>
	/// 模型根节点
	/// </summary>
	public Transform ModelRoot;

	/// <summary>
	/// 当前模型
	/// </summary>
	public GameObject CurrentModel;
	
	/// <summary>
	/// 当前模型的Renderer
	/// </summary>
	public Renderer[] CurrentRenderer;
	
	/// <summary>
	/// 前雷射特效
	/// </summary>
	public GameObject CurrentLaserEffect;	

	/// <summary>
	/// 当前角色挂点
	/// </summary>
	public Transform CurrentRolePosTransform;

	/// <summary>
	/// 当前动画事件
	/// </summary>
	public RoleAnimEvent CurrentAnimEvent;

	/// <summary>
	/// 表情
	/// </summary>
	private ExpressionLogic expressionLogicObj;

	public Transform CurrentHPTipTrans;

	/// <summary>
	/// 模型缓存
	/// </summary>
	private IDictionary<string, GameObject> cacheMap = new Dictionary<string, GameObject>();
	/// <summary>
	/// Hero components keyed by model object, filled on first use in SetHeroWing so GetComponent
	/// runs once per model.
	/// </summary>
	private IDictionary<GameObject, Hero> heroCacheMap = new Dictionary<GameObject, Hero>();

	/// <summary>
	/// 初始化角色模型
	/// </summary>
	/// <param name="_roleID"></param>
	public void InitRoleModel(string _roleID)
	{
		ModelRoot.localScale = Vector3.one;
		// Cache keys are upper-case IDs, so the prefix test and the lookup need the same case.
		_roleID = _roleID.ToUpper();
		// A current model whose name begins with the ID is kept and nothing is redone; for ID A1,
		// a model named A1(Clone) returns here.
		if (CurrentModel != null && CurrentModel.name.StartsWith(_roleID))
		{
			return;
		}

		if (cacheMap.ContainsKey(_roleID)) //缓存中存在
		{
			if(CurrentModel != null)
			{
				CurrentModel.SetActive(false);
				// A clone named X(Clone) is stored under X, the key a later InitRoleModel call
				// looks up.
				cacheMap.Add(CurrentModel.name.Split('(')[0], CurrentModel);
			}

			CurrentModel = cacheMap[_roleID];
			cacheMap.Remove(_roleID);
			CurrentModel.SetActive(true);
		}
		else
		{
			if(CurrentModel != null)
			{
				CurrentModel.SetActive(false);
				cacheMap.Add(CurrentModel.name.Split('(')[0], CurrentModel);
			}

			CurrentModel = Instantiate(Resources.Load<GameObject>("Prefabs/Hero/" + _roleID)) as GameObject;
			// Asks Unity to free assets that nothing references any more after the load.
			Resources.UnloadUnusedAssets();
		}

		if (OnModelChangeEvent != null)
		{
			OnModelChangeEvent(CurrentModel);
		}

		// Every hero prefab must carry a RoleAnimEvent; its fields supply the hooks read below.
		RoleAnimEvent animEvent = CurrentModel.GetComponent<RoleAnimEvent>();

		SetHeroRender();
		CurrentAnimEvent = animEvent.m_RoleAnimEvent;
		CurrentLaserEffect = animEvent.m_LaserEffect;
		CurrentRolePosTransform = animEvent.m_RolePosObj;
		CurrentHPTipTrans = animEvent.HPTipRootTrans;
		RoleControl.m_pIns.m_animation = animEvent.animation;
		CurrentModel.transform.parent = ModelRoot;
		CurrentModel.transform.localPosition = new Vector3(0, 0, 0);
		ModelRoot.transform.localRotation = Quaternion.identity;
		CurrentModel.transform.localRotation = Quaternion.identity;
		if (CharacterPanelLogic.m_pIns.PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) //机械战士不换表情
		{
			// The expression component is refetched whenever the model changes.
			if (null == expressionLogicObj || expressionLogicObj.gameObject != CurrentModel)
			{
				expressionLogicObj = CurrentModel.GetComponent<ExpressionLogic>();
			}
			
			if (expressionLogicObj != null)
			{
				expressionLogicObj.MadeAFaceReset();
			}
		}
		SetHeroWing ();
	}

	/// <summary>
	/// 获取当前模型的所有Renderer并交给速度管理
	/// </summary>
	public void SetHeroRender()
	{
		RoleAnimEvent animEvent = CurrentModel.GetComponent<RoleAnimEvent>();
		// A fresh array is built on each call and handed to SpeedManager.
		List<Renderer> temp = animEvent.GetModelRendererLst();   
		CurrentRenderer = new Renderer[temp.Count];
		for(int i=0;i<temp.Count;i++)
		{
			CurrentRenderer[i] = temp[i];
		}
		SpeedManager.m_pIns.SetRenderer(CurrentRenderer);
	}

	public void SetHeroWing()
	{
		if(!heroCacheMap.ContainsKey(CurrentModel))
		{
			heroCacheMap.Add(CurrentModel, CurrentModel.GetComponent<Hero>());
		}
		// The wing is shown according to RoleLevelMax for the current hero type.
		heroCacheMap[CurrentModel].SetHeroWingShow(GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType));
	}

	public void GameStart()
	{
		// Does nothing until InitRoleModel has found an expression component.
		if (expressionLogicObj != null)
		{
			expressionLogicObj.MadeAFaceReset();
		}
	}
}
