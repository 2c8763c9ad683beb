using Xunit;

/// <summary>
/// The billing, store and share stand-ins as the game uses them.
/// </summary>
public class ServiceTests
{
	const string Pack = "click MainUI/Main/Shop/Diamond/Grid/Item1/Btn_Buy";

	[Fact]
	public void DiamondPackEndsInPaymentFailedAndAPaidAnswerFromThePhoneAddsTheDiamonds()
	{
		var game = SaveTests.InMenu();
		game.DoAll("click MainUI/Main/StatuBar/Diamond/Buy", "wait 1", Pack, "wait 1");
		Assert.Contains("支付失败", game.Do("show MainUI/Main/Dialog/Panel/Text"));
		Assert.Contains("Price  label \"￥6.00\"", game.Do("show MainUI/Main/Shop/Diamond/Grid/Item1"));
		Assert.Equal(0, game.Get("Data.UsersInfo.Diamond"));

		// the phone's answer is still on its way while Bmob is out of reach; then the test sends a paid one
		game.DoAll("click MainUI/Main/Dialog/Panel/BtnOk", "wait 1");
		game.Call("Bmob.Instance.gameObject.SetActive", false);
		game.DoAll(Pack, "wait 1");
		game.Call("Bmob.Instance.gameObject.SetActive", true);
		game.Call("Bmob.Instance.gameObject.SendMessage", "OnPayed", "1|diamonds");
		game.Do("wait 1");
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
}
