/*
 * Loads shop data once and routes purchases through the Android payment component. Init formats
 * each item's display price from its stored Price and sets isInitialized. BuyItem builds a
 * localized label and passes the item's price and the callback to Bmob. Bmob.Instance must exist
 * before Init, which captures it.
 */
using UnityEngine;

/// <summary>
/// 充值系统的管理器类
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static ShopData Data = null;

    //联网进行内购支持插件
    private static Bmob IAP;

    //初始化是否结束,结束后才显示菜单
    public static bool isInitialized;

    void Start()
    {
        Init();
    }

    public static void Init()
    {
        if (Data == null)
        {
            Data = Persistence.LoadShop();
        }
        if (IAP == null)
        {
            IAP = Bmob.Instance;

            //修正价格
            var items = Data.ShopItems;
            for (int i = 0; i < items.Count; i++)
            {
                //在Unity中内购没有设置过,所以需要手动添加
                items[i].PriceStr = string.Format("￥{0:f2}", items[i].Price);
            }
            isInitialized = true;
        }
    }

    public static void BuyItem(ShopItem item, EventDelegate.Callback call)
    {
        string msg = string.Format("{0}{1}x{2}", Internation.GetProperty("TxtBuy")
            , Internation.GetProperty("TxtDiamond"), item.Count);
        IAP.BuyConsumable(call, msg, msg, item.Price);
    }
}
