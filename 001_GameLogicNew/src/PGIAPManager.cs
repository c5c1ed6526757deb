using UnityEngine;
using System;
using System.Collections.Generic;

#if false // second copies of PAY_CHANNEL, DB_ENV and the pay delegates: those in EnumConfig.cs build (ServerLogic's DB_ENV.DEV, CollectInfoManager's handlers)
public enum PAY_CHANNEL
{
	KAPAY,
	PAWAY,
	ADWO,
	WOSHANG,
	TEST,
	NONE,
}

public enum DB_ENV
{
    QA = 1,
    RELEASE = 2,
}

public delegate void EventResultWithPayItem(PayItem product, SKProduct skProduct, string error);
public delegate void EventResultWithPayItemResult(PayItem product, bool result);
public delegate void EventResultNoParam();
#endif

public class PGIAPManager : PGIAPManagerBase{
  public PAY_CHANNEL payChannel;
  public bool debugMode = false;
  public bool debugIsFailed = false;
  public DB_ENV dbEnv;
  public bool clearData;

  private EventResultWithPayItem successCallBack = null;
  private EventResultWithPayItem failedCallBack = null;
  public int mobileType = 1;
  private string callResultMethodName = "SMSPurchaseResult";

  private  static PGIAPManager _pIns = null;
  public static event EventResultWithPayItem OnCannotPay;
  public static event EventResultWithPayItem OnBillingStart;
  public static event EventResultWithPayItemResult OnBillingFinished;
  public static event EventResultNoParam OnBillingTimeOut;
  
  public static PGIAPManager sharedInstance
  {
    get {
			if(PGIAPManager._pIns == null)
			{
				GameObject go = new GameObject();
				go.name = "PGIAPManager";
				PGIAPManager._pIns = go.AddComponent(typeof(PGIAPManager)) as PGIAPManager;
			}
			return PGIAPManager._pIns;
    }
  }
  public PayBase payInfo = null;
  private int currentPurchaseIndex = -1;
  private float currentBuyTime = 0;
	
	void Init() {
		PayBase pInfo = new PayBase();
		pInfo.channelName = "ThreeNet";
		List<PayItem> itemList = new List<PayItem>();
        itemList.Add(new PayItem((int)PayType.PAY_TEST, "0", "测试购买", 0));
        itemList.Add(new PayItem((int)PayType.PAY_FREE, "1", "免费礼包", 0));
        itemList.Add(new PayItem((int)PayType.PAY_LOVE, "2", "爱心大礼包", 0.1f));
        itemList.Add(new PayItem((int)PayType.PAY_SUPER, "3", "超级大礼包", 5));
        itemList.Add(new PayItem((int)PayType.PAY_RICH, "4", "土豪大礼包", 20));
        itemList.Add(new PayItem((int)PayType.PAY_WEEK,"5", "周卡", 25));
        itemList.Add(new PayItem((int)PayType.PAY_PACK1,"6", "一点点零花钱", 2));
        itemList.Add(new PayItem((int)PayType.PAY_PACK2, "7", "沉甸甸的存钱罐", 6));
        itemList.Add(new PayItem((int)PayType.PAY_PACK3,"8", "大袋的金币", 12));
        itemList.Add(new PayItem((int)PayType.PAY_DIAMOND1,"9", "几根棒棒糖", 4));
        itemList.Add(new PayItem((int)PayType.PAY_DIAMOND2,"10", "满满一盒棒棒糖", 8));
        itemList.Add(new PayItem((int)PayType.PAY_DIAMOND3, "11", "吃不完的棒棒糖", 20));
        itemList.Add(new PayItem((int)PayType.PAY_PROP,"12", "铁面侠大礼包", 12));
        itemList.Add(new PayItem((int)PayType.PAY_5,   "13", "复活", 2));
        itemList.Add(new PayItem((int)PayType.PAY_6,   "14", "超级复活", 4));
        itemList.Add(new PayItem((int)PayType.PAY_8,   "15", "角色一键满级", 12));
        itemList.Add(new PayItem((int)PayType.PAY_9,   "16", "满满的金库", 20));
        itemList.Add(new PayItem((int)PayType.PAY_0,   "17", "棒棒糖商店", 30));
        itemList.Add(new PayItem((int)PayType.PAY_14,  "24",  "棒棒糖商店", 30));
        itemList.Add(new PayItem((int)PayType.PAY_10, "18", "神秘的宝箱", 66));   
        itemList.Add(new PayItem((int)PayType.PAY_11, "19", "神话里的宝藏", 100));     
        itemList.Add(new PayItem((int)PayType.PAY_12, "20", "一整座金山", 328));  
        itemList.Add(new PayItem((int)PayType.PAY_3,  "21", "棒棒糖制造机", 98)); 
        itemList.Add(new PayItem((int)PayType.PAY_4,  "22", "糖果工厂", 198)); 
        itemList.Add(new PayItem((int)PayType.PAY_15, "23", "梦想中的糖果王国", 648)); 
        itemList.Add(new PayItem((int)PayType.PAY_FISH1, "100", "45000金币", 4));
        itemList.Add(new PayItem((int)PayType.PAY_FISH2, "101", "150棒棒糖", 12));
        itemList.Add(new PayItem((int)PayType.PAY_FISH3, "102", "土豪大礼包", 20));
        itemList.Add(new PayItem((int)PayType.PAY_COMMON_PROP, "200", "打折铁面侠", 10));
        itemList.Add(new PayItem((int)PayType.PAY_151, "201", "打折周卡", 19));
        itemList.Add(new PayItem((int)PayType.PAY_PROP2,"202", "超级人物大礼包", 29));
        pInfo.itemList = itemList;
        InitPayInfo(pInfo);
		SetBillingSupported(true);
        PGNativeInterface.Instance.InitPayPlugin(this.gameObject.name,callResultMethodName);
        Debug.Log(pInfo.channelName + " Init Data END!");
        pInfo = null;
	}

    public void QueryInventory()
    {
        Debug.Log("Android SMD QueryInventory. Nothing to do. ");
    }
	
	public void CancelBuy()
	{
        
	}
	
	public void PurchaseStart(PayItem _payItem)
	{
        PGNativeInterface.Instance.BuyItem(_payItem);
	}

    public void CollectInfoForPayment(string result)
    {
        string[] resultValues = result.Split(';');
        if (resultValues.Length < 2)
        {
            return;
        }
        if (resultValues[1] == "-1")
        {
            CollectInfoManager.instance.PayCancel();
        }
        else
        {
            CollectInfoManager.instance.PayFailed(resultValues[1]);
        }
    }
	
	public void SMSPurchaseResult(string result)
	{

        Debug.Log("Unity PurchaseResult:"+result+",currentPurchaseIndex:"+currentPurchaseIndex);
        if (result == null || result == string.Empty)
        {
            Debug.Log("callResultMethodName  payInfo is null.");
            PurchaseResultProc(false, null);
            return;
        }
        currentPurchaseIndex = int.Parse( result.Split(';')[2]);
        if (!result.StartsWith("SUCCESS"))
        {//failed or cancel 
            CollectInfoForPayment(result);
        }
        PurchaseResultProc(result.StartsWith("SUCCESS"), payInfo[currentPurchaseIndex]);
	}
	
	public void OnBillingResult(string result)
	{
		Debug.Log("Unity BillingResult=" + result);
	}
#region GET/SET
	public void InitPayInfo(PayBase _payInfo)
	{
		this.payInfo = _payInfo;
	}
	
	public void SetBillingSupported(bool _support)
	{
		this.payInfo.billingSupported = _support;
	}
	
	public bool canMakePayments(PayItem product)
	{
		if (debugMode)
			return true;
		bool canPay = false;
		if (payInfo != null)
			canPay = this.payInfo.billingSupported;
		else
			Debug.Log("payInfo is null    ++++++++++++++++++++++++++++++++++++");
		Debug.Log("canMakePayments canPay:"+canPay);
		if (!canPay) {
            QueryInventory();
			if (OnCannotPay != null)
				OnCannotPay(product, null, null);
		}
			
		return canPay;
	}
	
	public string GetChannelName()
	{
		return this.payInfo.channelName;
	}

    public void BuyItemTrigger(int typeIndex, EventResultWithPayItem success = null, EventResultWithPayItem failed = null)
    {
		if (payInfo == null)
		{
			Debug.Log("payInfo is null");
			if (failed != null)
				failed(null, null, null);
			return ;
		}
        PayItem product = payInfo[typeIndex];
		if(product == null)
		{
			Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex + ", product is null.");
			if (failed != null)
				failed(null, null, null);
			return;
		}
		if(!canMakePayments(product))
		{
			Debug.Log("BuyItemTrigger : can't payment!");
			if (failed != null)
				failed(null, null, null);
			return;
		}
        product.CreateOrderID();
		currentPurchaseIndex = typeIndex;
		successCallBack = success;
		failedCallBack = failed;
        if (OnBillingStart != null)
            OnBillingStart(product, null, null);
        if (debugMode)
		{
			if (debugIsFailed)
				PurchaseResultProc(false, product);
			else
				PurchaseResultProc(true, product);
        }
		else
		{
            PurchaseStart(product);
		}

    }
	public PayItem PurchaseSuccess(string productId)
	{
        PayItem item = null;
		if (productId == string.Empty || payInfo == null){
			Debug.Log("PurchaseSuccess productId:" + productId + ", payInfo:"+payInfo);
            PurchaseResultProc(false, null);
		}
		
        for (int i = 0; i < payInfo.itemList.Count; ++i)
        {
            item = payInfo.itemList[i];
			if (item != null && item.id != string.Empty && item.id.Equals(productId))
			{
				break;
			}
            item = null;
        }
		if (item != null)
		{
            PurchaseResultProc(true, item);
		}
		else
		{
			PurchaseFailed();
		}
        return item;
        
	}

    public void PurchaseFailed()
    {
		if (payInfo == null){
			Debug.Log("PurchaseFailed  payInfo is null.");
            PurchaseResultProc(false, null);
			return;
		}
        PayItem product = payInfo[currentPurchaseIndex];
		Debug.Log("PurchaseFailed: currentPurchaseIndex:"+currentPurchaseIndex);
        PurchaseResultProc(false, product);
    }

    public void PurchaseResultProc(bool result,PayItem product)
    {
        if (product != null)
        {
            if (successCallBack != null && failedCallBack != null)
            {
                if (result)
                    successCallBack(product, null, null);
                else
                    failedCallBack(product, null, null);
            }
            
            if (OnBillingFinished != null)
                OnBillingFinished(product, result);
            product.orderId = string.Empty;
        }
        else
        {
            if (failedCallBack != null)
                failedCallBack(null, null, null);
            Debug.Log("Unity PurchaseResult:" + result +",product is null!");
        }
        currentPurchaseIndex = -1;
        successCallBack = null;
        failedCallBack = null;
    }
#endregion
	
	void Awake(){
		if(PGIAPManager._pIns != null && PGIAPManager._pIns != this){
			Destroy(this.gameObject);
		}
        else
		    PGIAPManager._pIns = this;

      DontDestroyOnLoad(this.gameObject);
      if(clearData){
        PlayerPrefs.DeleteAll();
      }
		
        Init();
	}

    void Update()
    {
        if(currentPurchaseIndex != -1)
        {
            currentBuyTime += Time.deltaTime;
            if (currentBuyTime >= 60.0f)
            {
                if (OnBillingTimeOut != null)
                {
                    OnBillingTimeOut();
                }
                currentBuyTime = 0.0f;
                currentPurchaseIndex = -1;
            }
        }
    }
}

public class PayItem {
  public int index = -1;
  public string id    = string.Empty;
	public string name  = string.Empty;
  public double cash  = 0;//价格  eg  1.99   单位: RMB 元
  public int amount   = 1;//购买数量 默然 为１
  public string paycode = string.Empty;
  public string orderId = string.Empty;//订单号
  public int[] others;

  public PayItem(int _index, string _id, string _name, double _cash, params int[] _others){
    this.index = _index;
		this.id = _id;
		this.cash = _cash;
    this.name = _name;
    this.amount = 1;
    this.others = _others;
	}

  public void CreateOrderID()
	{
    orderId = string.Empty + System.DateTime.Now.ToString("yyyyMMddHHmmss")+"_" + UnityEngine.Random.Range(100, 1000000);
  }

  public string Description() {
    return string.Format("<PayItem> id: {0}, name: {1}, cash: {2}, paycode: {3}",
                         id, name, cash, paycode);
  }
}

public class PayBase{
    public List<PayItem> itemList;
    public bool billingSupported = false;

    public string channelName = "UnKnown";

    public PayBase(){}

  public string[] ProductSkus {
    get {
      string[] skus = new string [itemList.Count];
      for(int i=0; i < itemList.Count; ++i)
      {
        skus[i] = itemList[i].id;
      }
      return skus;
    }
  }
  
	public PayItem this[PayType _payType]
	{
		get{
			for(int i = 0; i < itemList.Count; ++ i)
			{
				if(itemList[i].index == (int)_payType)
				{
					return itemList[i];
				}
			}
			return null;
		}
		private set {}
	}
	public PayItem this[int _payTypeIndex]
	{
		get{
			for(int i = 0; i < itemList.Count; ++ i)
			{
				if(itemList[i].index == _payTypeIndex)
				{
					return itemList[i];
				}
			}
			return null;
		}
		private set {}
	}
}
