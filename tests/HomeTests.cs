/*
 * Drives the home scene with scripted launches and checks what it prints and which objects are
 * active or tappable. Each test begins as a fresh first launch, calls Launch once, then makes Run
 * calls whose returned output covers only that call's own script. Static GameManager flags and
 * saved prefs carry over between calls within one test, so a later "load Home" counts as another
 * launch.
 */
using UnityEngine;
using Xunit;

public class HomeTests : Play
{
	[Fact]
	public void HomeComesInAndTakesTapsAndTheFirstLaunchTracksAndSignsIn()
	{
		// A Settings tap at half a second is not tracked yet, though sign-in and the gamestart
		// event were already printed by the first launch.
		string before = Launch("wait 0.5\nclick Button_Settings");
		Assert.Contains("[services] signed in", before);
		Assert.Contains("[services] track gamestart", before);
		Assert.DoesNotContain("home/settings", before);
		// Two seconds in total after launch, the title is fully shown and the app-of-the-day
		// collider is enabled.
		Run("wait 1.5");
		Assert.Equal(1, Active<UISprite>("Title").alpha);
		Assert.True(Active<BoxCollider2D>("AppOfTheDay").enabled);
		Assert.Contains("track home/settings", Run("click Button_Settings"));

		// Reloading Home is not a first launch, so neither gamestart nor sign-in is printed again.
		string second = Run("load Home\nwait 2");
		Assert.DoesNotContain("track gamestart", second);
		Assert.DoesNotContain("signed in", second);
	}

	[Fact]
	public void StartLoadsTheFirstLevelOnceThenBringsTheWorldSelection()
	{
		// The first Start goes straight into a level with planet 1, zone 0 and hardness 0, the
		// values the base constructor set.
		Launch("wait 2\nclick Button_Start\nwait 1");
		Assert.NotNull(Active("Director"));
		Assert.Equal((1, 0, 0), (GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness));

		// Once the first level has been loaded, Start opens world selection instead of a level.
		Run("load Home\nwait 2\nclick Button_Start\nwait 1");
		Assert.Null(Active("Director"));
		Assert.Null(Active("Home"));
		Assert.NotNull(Active("WorldSelect"));
		Assert.Contains("back", Run("key Escape\nwait 1"));
		Assert.Null(Active("WorldSelect"));
		Assert.True(Tappable("Button_Start"));
	}

	[Fact]
	public void OutsideLinksReachTheirServiceAfterHalfASecond()
	{
		Launch("wait 2");
		// The link fires between 0.4 and 0.6 seconds after the tap.
		Assert.DoesNotContain("show more games", Run("click Button_MoreGames\nwait 0.4"));
		Assert.Contains("show more games", Run("wait 0.2"));
		Assert.Contains("facebook page YOUR_FACEBOOK_PAGE_ID", Run("click Button_Facebook\nwait 0.6"));
		Assert.Contains("share \"I am playing Shoot Them Up, join me: http://goo.gl/fjjdCY\" subject \"Shoot Them Up\" title \"Share Shoot Them Up\"", Run("click Button_Share\nwait 0.6"));
		string news = Run("click Button_Newsletter\nwait 0.6");
		Assert.Contains("achievement com.renrivan.game.Squadron.Newsletter", news);
		Assert.Contains("[browser] open http://news.example/", news);
	}

	[Fact]
	public void SettingsComeInAndEscapeGoesBackHome()
	{
		Launch("wait 2\nclick Button_Settings\nwait 1");
		Assert.NotNull(Active("Settings"));
		Assert.False(Tappable("Button_Start"));
		Run("key Escape\nwait 1.5");
		Assert.Null(Active("Settings"));
		Assert.True(Tappable("Button_Start"));
	}

	[Fact]
	public void DotLabelPutsItsDotLeftOfItsLabel()
	{
		Launch("wait 2\nclick Button_Settings\nwait 1");
		Assert.Equal("Music", Text("Music"));
		// The expected x works out to -25 - 6 = -31.
		Assert.Equal(-5 * 10 / 2f - 6, Active("Dot").transform.localPosition.x);
	}

	[Fact]
	public void EscapeOnHomeBringsTheQuitStage()
	{
		Assert.Contains("track home/back", Launch("wait 2\nkey Escape\nwait 1"));
		Assert.Null(Active("Home"));
		Assert.NotNull(Active("Quit"));
		Run("key Escape\nwait 1");
		Assert.Null(Active("Quit"));
		Assert.True(Tappable("Button_Start"));
	}

	[Fact]
	public void SocialPopupSignsInAndOutAndOpensTheBoards()
	{
		Launch("wait 2\nclick Button_Social\nwait 1");
		Assert.Equal("Sign out", Text("Button_Connect"));
		Assert.False(Tappable("Button_Start"));

		// Signing out also disables the leaderboard tap, grays the achievements label and switches
		// to the off icon.
		Assert.Contains("signed out", Run("click Button_Connect"));
		Assert.Equal("Sign in", Text("Button_Connect"));
		Assert.False(Tappable("Button_Leaderboard"));
		Assert.Equal(Color.gray, Active("Button_Achievements").GetComponentInChildren<UILabel>().color);
		Assert.Equal("Icon_Gamecenter_off", Sprite("Icon"));

		Assert.Contains("signed in", Run("click Button_Connect"));
		Assert.Equal("Icon_Gamecenter", Sprite("Icon"));
		Assert.Contains("show leaderboards", Run("click Button_Leaderboard"));
		Assert.Contains("show achievements", Run("click Button_Achievements"));
		Run("click Button_Close\nwait 1");
		Assert.Null(Active("SocialPopup"));
		Assert.True(Tappable("Button_Start"));

		Run("click Button_Social\nwait 1\nkey Escape\nwait 1");
		Assert.Null(Active("SocialPopup"));
	}

	[Fact]
	public void RatingPopupComesAtTheThirdLaunch()
	{
		Launch("wait 2");
		// The flag is set back to true before each reload, so the launch count decides: the second
		// launch shows no popup, the third does.
		GameManager.ask4RateOnce = true;
		Run("load Home\nwait 2");
		Assert.Null(Active("Ask4Rate"));
		GameManager.ask4RateOnce = true;
		Run("load Home\nwait 2");
		Assert.NotNull(Active("Ask4Rate"));
		Assert.False(Tappable("Button_Start"));
		Run("key Escape\nwait 1");
		Assert.Null(Active("Ask4Rate"));
		Assert.True(Tappable("Button_Start"));
	}
}
