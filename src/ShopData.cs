/*
 * Serializable shop settings: the gold and chip amount per purchase with their costs, and the list
 * of diamond packs. Create builds defaults with five packs, leaving chip settings at zero. It also
 * leaves Price and PriceStr unset; the shop manager or the store callback fills them later.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 充值系统数据
/// </summary>
public class ShopData
{

    public List<ShopItem> ShopItems;

    public int GoldCount; //每次赠送的金币
    public int GoldCost;//每次购买的价格

    public int ChipCount; //每次赠送的碎片
    public int ChipCost;//每次购买的价格

    public static ShopData Create()
    {
        ShopData data = new ShopData();
        data.GoldCount = 500;
        data.GoldCost = 50;

        List<ShopItem> values = new List<ShopItem>();
        data.ShopItems = values;
        values.Add(new ShopItem(48, 0.2f, "com.syravel.tapdevil.diamond01"));
        values.Add(new ShopItem(158, 1.0f, "com.syravel.tapdevil.diamond02"));
        values.Add(new ShopItem(288, 1.4f, "com.syravel.tapdevil.diamond03"));
        values.Add(new ShopItem(588, 2.7f, "com.syravel.tapdevil.diamond04"));
        values.Add(new ShopItem(1888, 5.3f, "com.syravel.tapdevil.diamond05"));
        return data;
    }
}

/// <summary>
/// 充值项目数据
/// </summary>
public class ShopItem
{
    [XmlAttribute("co")]
    public int Count; //赠送的数量

    [XmlAttribute("di")]
    public float Discount;//打折是4折?

    [XmlAttribute("pr")]
    public float Price;//对应的目标价格

    [XmlAttribute("id")]
    public string ID;//唯一ID标识

    /// <summary>
    /// Not serialized; rebuilt at runtime from Price or from the store's localized string.
    /// </summary>
    [XmlIgnore]
    public string PriceStr;//规定的价格,字符串显示

    public ShopItem() { }

    public ShopItem(int c, float d, string id)
    {
        Count = c;
        Discount = d;
        ID = id;
    }
}
