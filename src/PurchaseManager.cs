/*
 * Connects the recharge screen to Unity IAP. Start registers every entry of productIds as a
 * consumable product and begins initialization with this object as the listener. OnInitialized
 * stores the store controller and the Apple extensions, after which OnPurchaseClicked can start a
 * purchase. Results come back through two callbacks: ProcessPurchase, which marks every purchase
 * complete, and OnPurchaseFailed, which reports to the IndexRechargeManager on the same
 * GameObject.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener {

    private IStoreController controller;
    private ConfigurationBuilder builder;


    IStoreController m_Controller;

    //平台拓展 IOS
    IAppleExtensions m_AppleExtensions;

    //商品的id
    public string[] productIds;

    private IndexRechargeManager rechargeManager;
	// Use this for initialization
	private void Awake () {
        // Fetched in Awake so it is in place before any purchase callback can arrive after Start's
        // initialization.
        rechargeManager = GetComponent<IndexRechargeManager>();
    }

    private void Start()
    {
        //STEP3:通过标准模块创建Instance
        var module = StandardPurchasingModule.Instance();

        //STEP4:配置构造器，将模块插入
        builder = ConfigurationBuilder.Instance(module);

        //STEP5:添加所需进行购买的产品
        for (int i = 0; i < productIds.Length; i++)
        {
            // Consumable lets the same product id be bought repeatedly.
            builder.AddProduct(productIds[i], ProductType.Consumable);
        }

        //STEP6:最后初始化Unity IAP
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 初始化成功时，将回调此方法
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;

        /**************以下为IOS平台时添加**************/
        //添加变量
        m_Controller = controller;
        //请将拓展对象赋值为平台对应的拓展接口
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        //添加监听
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
        /**************以上为IOS平台时添加**************/
    }

    /// <summary>
    /// 初始化失败时，将回调此方法
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }



    //回调方法返回值
    /// <summary>
    /// 1.Complete：购买成功；2.Pending挂起：购买后尚未经双方验证，来自刷卡交易的 IOS 挂起决策；
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        //明确区分iOS平台与安卓平台
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS)
        {
            Debug.Log("success_prod_id[1]:" + e.purchasedProduct.definition.id);
            Debug.Log("success_prod_id[2]:" + e.purchasedProduct.transactionID);
            string receipt = m_AppleExtensions.GetTransactionReceiptForProduct(e.purchasedProduct);
        }

        // Returning Complete tells Unity IAP the transaction is finished and need not be delivered
        // again; Pending would keep it open until it is confirmed later.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// 购买失败时，Unity将回调此方法
    /// </summary>
    /// <param name="item"></param>
    /// <param name="r"></param>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // The failure reason is not passed on; the recharge manager only gets a single BuyGoldFail
        // call.
        rechargeManager.BuyGoldFail();
    }




    /// <summary>
    /// This needs OnInitialized to have stored controller first, since the field is null until
    /// then.
    /// </summary>
    public void OnPurchaseClicked(string productId)
    {    
        //开启购买流程（用户点击UI按钮）
        controller.InitiatePurchase(productId);
    }

    /// <summary>
    /// 购买超时
    /// </summary>
    /// <param name="item"></param>
    private void OnDeferred(Product item)
    {
    }
}
