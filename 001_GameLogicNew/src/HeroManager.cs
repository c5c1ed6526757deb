/*
 * A lazily created singleton that caches one HeroBase per hero type. GetHeroInfo builds the
 * matching subclass on first request and returns that same object on every later call.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew;

/// <summary>
/// 英雄管理器，单列类
/// </summary>
public class HeroManager
{
	private static readonly object lockHelper = new object();
	private static HeroManager instance = null;
	public static HeroManager Instance
	{
		get
		{
			// Double-checked locking: the lock is taken only while no instance exists, and the
			// second check stops two threads from both creating one.
			if (instance == null)
			{
				lock (lockHelper)
				{
					if (instance == null)
					{
						instance = new HeroManager();
					}
				}
			}
			return instance;
		}

		// The setter is private and empty, so assigning Instance has no effect.
		private set
		{
		}
	}

	private IDictionary<int, HeroBase> cacheMap;

	private HeroManager()
	{
		cacheMap = new Dictionary<int, HeroBase>();
	}

	public HeroBase GetHeroInfo(int _heroType)
	{
		if (!cacheMap.ContainsKey(_heroType))
		{
			if (_heroType == RoleLogicNew.HeroType.BHSon)
			{
				cacheMap.Add(_heroType, new BHSon());
			}
			else if (_heroType == RoleLogicNew.HeroType.BHFather)
			{
				cacheMap.Add(_heroType, new BHFather());
			}
			else if (_heroType == RoleLogicNew.HeroType.BHMother)
			{
				cacheMap.Add(_heroType, new BHMother());
			}
			else if (_heroType == RoleLogicNew.HeroType.Sugar)
			{
				cacheMap.Add(_heroType, new Sugar());
			}
			else if (_heroType == RoleLogicNew.HeroType.XiaoMing)
			{
				cacheMap.Add(_heroType, new XiaoMing());
			}
			else if (_heroType == RoleLogicNew.HeroType.MeiXian)
			{
				cacheMap.Add(_heroType, new MeiXian());
			}
			else if (_heroType == RoleLogicNew.HeroType.IronFaceMan)
			{
				cacheMap.Add(_heroType, new IronFaceMan());
			}
			else if (_heroType == RoleLogicNew.HeroType.Panada)
			{
				cacheMap.Add(_heroType, new Panada());
			}
			else
			{
				// An unknown type only logs; nothing is cached, so the lookup below throws
				// KeyNotFoundException for it.
				Debug.LogError("HeroType Error: " + _heroType);
			}
		}

		return cacheMap[_heroType];
	}
}
