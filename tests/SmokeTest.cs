using Xunit;

public class SmokeTest
{
	[Fact]
	public void FirstLaunchEntersTheBattle()
	{
		var game = new GameRun();
		string text = game.DoAll("wait 6", "show LoadUI/Main/Loading");
		Assert.True(text.Contains("100%"), text);
		game.DoAll("type LoadUI/Main/EnterName/PlayerName Ann", "click LoadUI/Main/EnterName/Btn_Yes", "wait 3");
		Assert.Equal("Game", game.Do("scene").Trim());
		Assert.Equal("Ann", game.Get("Data.UsersInfo.PlayerName"));
	}
}
