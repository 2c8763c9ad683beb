using System;
using Xunit;

/// <summary>
/// Issue 9: the billing, store and share stand-ins as the game uses them.
/// </summary>
public class ServiceTests
{
	const string Pack = "click MainUI/Main/Shop/Diamond/Grid/Item1/Btn_Buy";

	[Fact]
	public void DiamondPackEndsInPaymentFailedUnlessATestSetsBillingPaid()
	{
		var game = SaveTests.InMenu();
		game.DoAll("click MainUI/Main/StatuBar/Diamond/Buy", "wait 1", Pack, "wait 1");
		Assert.Contains("支付失败", game.Do("show MainUI/Main/Dialog/Panel/Text"));
		Assert.Contains("Price  label \"￥6.00\"", game.Do("show MainUI/Main/Shop/Diamond/Grid/Item1"));
		Assert.Equal(0, game.Get("Data.UsersInfo.Diamond"));

		game.DoAll("click MainUI/Main/Dialog/Panel/BtnOk", "wait 1");
		game.Set("PhoneActivity.Paid", true);
		game.DoAll(Pack, "wait 1");
		Assert.Equal(48, game.Get("Data.UsersInfo.Diamond"));
	}

	[Fact]
	public void OnlyTheFirstShareOfTheDayFliesDiamonds()
	{
		var game = SaveTests.InMenu();
		game.DoAll("click MainUI/Main/StatuBar/Btn_Share", "wait 2");
		Assert.Equal(10, game.Get("Data.UsersInfo.Diamond"));
		Assert.True((bool)game.Get("Data.UsersInfo.IsShare"));
		game.DoAll("click MainUI/Main/StatuBar/Btn_Share", "wait 2");
		Assert.Equal(10, game.Get("Data.UsersInfo.Diamond"));
	}

	[Fact]
	public void PurchaserInitialisesAndItsPurchaseIsDeclinedUnlessPaid()
	{
		var game = SaveTests.InMenu();
		Type type = game.Get("ShopManager.Data").GetType().Assembly.GetType("Purchaser");
		dynamic purchaser = Activator.CreateInstance(type);
		Type callbackType = type.GetMethod("BuyConsumable").GetParameters()[1].ParameterType;
		int bought = 0;
		Action buy = () => bought++;
		game.Set("ShopManager.isInitialized", false);
		purchaser.InitializePurchasing();
		Assert.True((bool)game.Get("ShopManager.isInitialized"));
		dynamic item = ((dynamic)game.Get("ShopManager.Data.ShopItems"))[0];

		object callback = Delegate.CreateDelegate(callbackType, buy.Target, buy.Method);
		purchaser.BuyConsumable((string)item.ID, (dynamic)callback);
		Assert.Equal(0, bought);
		callbackType.Assembly.GetType("UnityEngine.Purchasing.UnityPurchasing").GetField("Paid").SetValue(null, true);
		purchaser.BuyConsumable((string)item.ID, (dynamic)callback);
		Assert.Equal(1, bought);
	}
}
