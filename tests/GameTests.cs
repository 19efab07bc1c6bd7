/*
 * Plays the game through the stub engine with xUnit and checks it from outside. Each test may
 * first set static state directly, such as GameManager's selection, Scenes.TimeSkip,
 * Pool.Instance.IncrementStep or Input.keysDown. It then starts a scene with Launch or StartLevel
 * and drives it with scripts whose lines load scenes, send messages, wait seconds, hit or click
 * objects and press keys. Assertions read objects found by name, the singletons' Instance fields
 * and PlayerPrefs. They also search the text Run returns for the lines the stubs print, such as
 * the [audio], [services] and Error: ones.
 */
using UnityEngine;
using Xunit;

// At 120 beats a minute, a beat is half a second.
public class GameTests : Play
{
	[Fact]
	public void LevelSpawnsItsShipsAtTheirBeatsAfterTheTutorialAndSkipsTheUnknownOne()
	{
		// After GameStart alone the tutorial is up and the bomb unavailable; ships are expected
		// only once GameBegin has been sent.
		Launch("load Game\nsend Director GameStart\nwait 0.5");
		Assert.NotNull(Active("Tutorial"));
		Assert.Equal("Bomb_Button_Indisponible", Sprite("BombButton"));
		Run("send Director GameBegin\nwait 0.6");
		Assert.Null(Active("Tutorial"));
		Assert.Equal("Bomb_Button", Sprite("BombButton"));
		Vector3 enemy = Active("Enemy(Clone)").transform.position;
		Assert.Equal(-2, enemy.x);
		Assert.InRange(enemy.y, 5.8f, 5.99f);

		Run("wait 1");
		Vector3 plane = Active("Enemy_Plane(Clone)").transform.position;
		Assert.True(plane.x > 2 && plane.y < 6);
		// The third ship is a Cruiser, a name the pool does not know (GetInstance("Cruiser") gives
		// null in the pool test), so its spawn only logs an error.
		Assert.Contains("Error: Could not find ship Cruiser at time 2 / 3", Run("wait 1"));

		// Scenes.TimeSkip is static and outlives the reload; at 5 the level is expected to pass
		// both early ships within 0.2 s and reach the Cruiser 0.5 s later.
		Scenes.TimeSkip = 5;
		Run("load Game\nwait 0.2");
		Assert.Null(Active("Enemy(Clone)"));
		Assert.Null(Active("Enemy_Plane(Clone)"));
		Assert.Contains("Cruiser", Run("wait 0.5"));
	}

	[Fact]
	public void TutorialShowsOnEasyAndElsewhereUntilTheFirstLevelIsFinished()
	{
		// Hardness 1 shows the tutorial on a first play; once endGame has finished the level,
		// hardness 1 skips it, while easy, 0, shows it again.
		GameManager.selectedHardness = 1;
		Launch("load Game\nsend Director GameStart\nwait 0.5");
		Assert.NotNull(Active("Tutorial"));
		Run("send Director endGame\nload Game\nsend Director GameStart\nwait 0.5");
		Assert.Null(Active("Tutorial"));
		GameManager.selectedHardness = 0;
		Run("load Game\nsend Director GameStart\nwait 0.5");
		Assert.NotNull(Active("Tutorial"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeGivesItBackAndFreezeHoldsTheTimeline()
	{
		StartLevel(0, "wait 0.5");
		// musicTime is read after pausing and compared half a second later, so any beat passing
		// while paused fails the test.
		string paused = Run("send Director PauseGame\nwait 0.5");
		Assert.Contains("[audio] pause music_level", paused);
		Assert.NotNull(Active("Pause"));
		float beats = Director.Instance.musicTime;
		Run("wait 0.5");
		Assert.Equal(beats, Director.Instance.musicTime);

		Assert.Contains("[audio] play music_level", Run("send Pause hide\nsend Director ResumeGame\nwait 0.5"));
		Assert.Null(Active("Pause"));
		Assert.True(Director.Instance.musicTime > beats);
		Assert.True(Tappable("Button_Pause") && Tappable("BombButton"));

		// Freezing is checked on Director.Time and the player's inputs rather than the music: Time
		// holds for 0.5 s and inputs stay off until UnfreezeGame.
		Run("send Director FreezeGame");
		float progress = Director.Instance.Time;
		Run("wait 0.5");
		Assert.Equal(progress, Director.Instance.Time);
		Assert.False(PlayerInputs.Instance.Activated);
		Run("send Director UnfreezeGame\nwait 0.5");
		Assert.True(Director.Instance.Time > progress);
		Assert.True(PlayerInputs.Instance.Activated);
	}

	[Fact]
	public void KillBlinksExplodesDropsAPowerUpScoresAndCreditsTheBlade()
	{
		// At 1.1 s the first ship is on screen; a Blade hit flashes it black and 0.2 s later it is
		// white again.
		StartLevel(0, "wait 1.1\nhit Enemy(Clone) Blade");
		Assert.Equal(Color.black, Active<SpriteRenderer>("Enemy(Clone)").color);
		Run("wait 0.2");
		Assert.Equal(Color.white, Active<SpriteRenderer>("Enemy(Clone)").color);

		// The Bullet hit that destroys the ship chains 100 points, yet the kill is credited to the
		// Blade clone, which hit first.
		Assert.Contains("[audio] play sfx_small_explosion", Run("hit Enemy(Clone) Bullet"));
		Assert.Null(Active("Bullet(Clone)"));
		Assert.Null(Active("Enemy(Clone)"));
		Assert.NotNull(Active("PowerUp_Generic(Clone)"));
		Assert.True(Active("Explosion_1(Clone)") || Active("Explosion_2(Clone)") || Active("Explosion_3(Clone)"));
		Assert.Equal(100, Score.Instance.CurrentChainPoints);
		Assert.Equal(1, Active<Blade>("Blade(Clone)").DestroyedEnemies);

		// With powerMultiply at 2 a single Bullet is expected to destroy the plane.
		ShipSelector.Instance.powerMultiply = 2;
		Run("wait 1\nhit Enemy_Plane(Clone) Bullet");
		Assert.Null(Active("Enemy_Plane(Clone)"));
	}

	[Fact]
	public void HardnessScalesEnemyHealthAndFireRate()
	{
		// On hardness 2 the plane survives three Bullet hits and goes on the fourth.
		GameManager.selectedHardness = 2;
		StartLevel(0, "wait 2.1");
		TimeChildSpawn spawn = Active<TimeChildSpawn>("Enemy_Plane(Clone)");
		Assert.Equal((2f, 8f, 1f), (spawn.BaseCooldown, spawn.CooldownCurveDuration, spawn.CooldownCurveMultiplier));
		Run("hit Enemy_Plane(Clone) Bullet\nhit Enemy_Plane(Clone) Bullet\nhit Enemy_Plane(Clone) Bullet");
		Assert.NotNull(Active("Enemy_Plane(Clone)"));
		Run("hit Enemy_Plane(Clone) Bullet");
		Assert.Null(Active("Enemy_Plane(Clone)"));
	}

	[Fact]
	public void ScoreChainsPointsTimesOnePlusTheMultiplierUntilChainDurationBeatsPass()
	{
		StartLevel(0, "wait 1.1\nhit Enemy(Clone) Blade\nhit Enemy(Clone) Blade\nsend Score PushGrazingEvent");
		Assert.Equal("x1.5", Text("MultiplyLabel"));
		Assert.Equal("0000000160", Text("ScoreLabel"));
		// Counted from the end of the first script, 1.9 s is 3.8 beats and 2.1 s is 4.2 beats, so
		// the chain must last more than 3.8 and at most 4.2 beats; its end keeps the score.
		Run("wait 1.9");
		Assert.Equal("x1.5", Text("MultiplyLabel"));
		Run("wait 0.2");
		Assert.Equal("x1", Text("MultiplyLabel"));
		Assert.Equal("0000000160", Text("ScoreLabel"));
	}

	[Fact]
	public void PooledObjectsLiveTheirBeatsAndTakeSortingOrders()
	{
		StartLevel();
		PooledGameobject first = Pool.Instance.GetInstance("Explosion_1");
		PooledGameobject second = Pool.Instance.GetInstance("Explosion_1");
		Assert.Equal(first.GetComponent<SpriteRenderer>().sortingOrder + 1, second.GetComponent<SpriteRenderer>().sortingOrder);
		// An explosion must live more than 0.9 s and at most 1.1 s, 1.8 to 2.2 beats; once
		// disposed it is deactivated and moved to (1000, 1000).
		Run("wait 0.9");
		Assert.False(first.Disposed);
		Run("wait 0.2");
		Assert.True(first.Disposed);
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(new Vector3(1000, 1000), first.transform.position);
	}

	[Fact]
	public void PoolReusesDisposedInstancesGrowsByItsStepAndKnowsNoStrangers()
	{
		StartLevel();
		// With IncrementStep 3 the first request makes three Bullet clones but activates one; the
		// next two requests use the spares, so the parent still holds three children.
		Pool.Instance.IncrementStep = 3;
		PooledGameobject bullet = Pool.Instance.GetInstance("Bullet");
		Assert.Single(Engine.Objects, go => go.name == "Bullet(Clone)" && go.activeSelf);
		Pool.Instance.GetInstance("Bullet");
		Pool.Instance.GetInstance("Bullet");
		Assert.Equal(3, bullet.transform.parent.childCount);
		// A disposed instance is handed out again as the same object rather than a new clone.
		bullet.Dispose();
		Assert.Same(bullet, Pool.Instance.GetInstance("Bullet"));
		Assert.Null(Pool.Instance.GetInstance("Cruiser"));
		Assert.Null(Pool.Instance.GetBaseGameobject("Cruiser"));
	}

	[Fact]
	public void GameBoundsFitTheCameraAndPlaceTheirFourColliders()
	{
		// The four BoxCollider2D components are read in order as left, right, bottom and top
		// borders, so reordering them on GameBounds breaks this test.
		Launch("load Game");
		Assert.Equal(0.6f, Camera.main.aspect);
		Assert.Equal(9.6f, GameBounds.Instance.GameBorderBounds.size.x, 3);
		Assert.Equal(17.6f, GameBounds.Instance.GameBorderBounds.size.y, 3);
		BoxCollider2D[] borders = GameBounds.Instance.GetComponents<BoxCollider2D>();
		Assert.Equal(-5.8f, borders[0].center.x, 3);
		Assert.Equal(5.8f, borders[1].center.x, 3);
		Assert.Equal(-9f, borders[2].center.y, 3);
		Assert.Equal(9.8f, borders[3].center.y, 3);
		Assert.Equal((1f, 19f), (borders[0].size.x, borders[0].size.y));
		Assert.Equal(12.6f, borders[3].size.x, 3);
		Assert.Equal(1f, borders[3].size.y);
	}

	[Fact]
	public void BombButtonIsAddedUsedEnabledAndDisabled()
	{
		// Before GameBegin the bomb neither rotates nor takes taps; after 0.5 s of play its
		// shader's _Angle has moved off 0 and the glow is opaque.
		Launch("load Game\nwait 0.1");
		Assert.Null(Active("BombRotation"));
		Assert.False(Tappable("BombButton"));
		Run("send Director GameBegin\nwait 0.5");
		Assert.Equal("Bomb_Button", Active<UIButton>("BombButton").normalSprite);
		Assert.NotEqual(0, Active<UISprite>("BombRotation").drawCall.dynamicMaterial.GetFloat("_Angle"));
		Assert.Equal(1, Active<UISprite>("BombGlow").alpha);
		// useBomb brings back the unavailable sprite; after setEnabled false the button is
		// expected at x 400 within 0.5 s.
		Run("send BombButton useBomb");
		Assert.Equal("Bomb_Button_Indisponible", Sprite("BombButton"));
		Assert.Null(Active("BombRotation"));
		Run("send BombButton setEnabled true");
		Assert.True(Tappable("BombButton"));
		Run("send BombButton setEnabled false\nwait 0.5");
		Assert.False(Tappable("BombButton"));
		Assert.Equal(400, Active("BombButton").transform.localPosition.x);
	}

	[Fact]
	public void EndOfLevelSavesShowsTheResultAndContinues()
	{
		// The 2.5 s wait, 5 beats, outlasts the 4.2-beat chain limit of the scoring test, leaving
		// 150 points; collectedStars is set directly before the result screen.
		StartLevel(0, "wait 1.1\nhit Enemy(Clone) Blade\nhit Enemy(Clone) Blade\nwait 2.5");
		GameManager.Instance.collectedStars = 2;
		Run("send GoodJob showGoodJob\nwait 3");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Zone 1-1", Text("Zone"));
		Assert.Equal("- Easy -", Text("Hardness"));
		Assert.Equal(("Star_On", "Star_On", "Star_Off"), (Sprite("Star_1"), Sprite("Star_2"), Sprite("Star_3")));
		Assert.Equal("0000000150", Text("ScoreValue"));
		Assert.NotNull(Active("Best"));

		// endGame stores score and stars under planet 1, zone index 0, hardness 0, the selection
		// the leaderboard line prints as 1-1 Easy, and sets unlocked_1_1_0 to 1.
		string end = Run("send Director endGame");
		Assert.Equal(150, PrefManager.getZoneScore(1, 0, 0));
		Assert.Equal(2, PrefManager.getTotalPlanetStar(1, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("unlocked_1_1_0"));
		Assert.Contains("achievement com.renrivan.game.Squadron.Immortaleasy", end);
		Assert.Contains("leaderboard 1-1 Easy: 150", end);
		Assert.Contains("[services] cloud save committed", end);

		// Continue moves selectedZone from 0 to 1, loads that level and gives timeScale back its
		// 1.
		Assert.Contains("P01_Level02", Run("click Button_Continue\nwait 1"));
		Assert.Equal(1, GameManager.selectedZone);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Active("GoodJob"));
	}

	[Fact]
	public void GoodJobGoesHomeByButtonOrEscapeAndAsksForARatingEveryFifthTime()
	{
		// Ask4Rate must be active exactly when i is 5, so the count of result screens carries over
		// between StartLevel calls.
		for (int i = 1; i <= 5; i++)
		{
			StartLevel(0, "send GoodJob showGoodJob\nwait 3");
			Assert.Equal(i == 5, Active("Ask4Rate") != null);
		}
		Assert.Contains("goodjob/home", Run("key Escape\nwait 1\nclick Button_Home\nwait 1.5"));
		Assert.NotNull(Active("Home"));
		Run("load Game\nsend GoodJob showGoodJob\nwait 3\nkey Escape\nwait 1.5");
		Assert.NotNull(Active("Home"));
	}

	[Fact]
	public void GameOverFreezesAndClearsTheGameThenRetriesOrGoesHome()
	{
		StartLevel(0, "wait 1.1\nsend GameOver showGameOver\nwait 5");
		Assert.Equal(1, Active<UILabel>("Title").alpha);
		Assert.NotNull(Active("GameOverBG"));
		Assert.NotNull(Active("Particles"));
		Assert.True(Director.Instance.gameFreezed);
		Assert.False(Game.Instance.visible);
		Assert.Null(Active("Enemy(Clone)"));

		Assert.Contains("P01_Level01", Run("click Button_Retry\nwait 1"));
		Assert.False(Director.Instance.gameFreezed || Director.Instance.isGameEnded);
		Assert.True(Game.Instance.visible);
		Assert.Null(Active("GameOver"));

		string home = Run("send GameOver showGameOver\nwait 5\nclick Button_Home\nwait 1.5");
		Assert.DoesNotContain("Loading level", home);
		Assert.NotNull(Active("Home"));
		Run("load Game\nsend GameOver showGameOver\nwait 5");
		// Escape is put straight into Input.keysDown for one 0.05 s wait and must give exactly one
		// badjob/back line; clearing it stops later frames from seeing it held.
		Input.keysDown.Add(KeyCode.Escape);
		string back = Run("wait 0.05");
		Input.keysDown.Clear();
		Assert.Single(back.Split('\n'), line => line.Contains("badjob/back"));
		Run("wait 1.5");
		Assert.NotNull(Active("Home"));
	}

	[Fact]
	public void HomeOpensBackFromAGameAndFromTheLastLevelOnTheSelection()
	{
		// Leaving a game shows Loading at 0.5 s and hides it by 1.5 s.
		StartLevel(0, "send GameOver showGameOver\nwait 5\nclick Button_Home\nwait 0.5");
		Assert.NotNull(Active("Loading"));
		Run("wait 1");
		Assert.Null(Active("Loading"));
		Assert.True(Tappable("Button_Start"));

		StartLevel();
		// Continuing from planet 3, zone index 9 is expected to open world and level selection
		// instead of home and reset the selection to planet 1, zone 0, hardness 1.
		GameManager.selectedPlanet = 3;
		GameManager.selectedZone = 9;
		Run("send GoodJob showGoodJob\nwait 3\nclick Button_Continue\nwait 2");
		Assert.Null(Active("Home"));
		Assert.NotNull(Active("WorldSelect"));
		Assert.NotNull(Active("LevelSelect"));
		Assert.Equal((1, 0, 1), (GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness));
	}

	[Fact]
	public void PrefManagerKeepsTheBestAndSumsAPlanetsTenZones()
	{
		// A lower score or star count never replaces a higher one: 100 then 50 keeps 100, and 3
		// then 1 keeps 3.
		PrefManager.setZoneScore(100, 1, 0, 0);
		PrefManager.setZoneScore(50, 1, 0, 0);
		Assert.Equal(100, PrefManager.getZoneScore(1, 0, 0));
		PrefManager.setZoneStars(3, 1, 0, 0);
		PrefManager.setZoneStars(1, 1, 0, 0);
		PrefManager.setZoneStars(2, 1, 9, 0);
		PrefManager.setZoneStars(3, 2, 0, 0);
		PrefManager.setZoneStars(3, 1, 1, 1);
		// Planet 1 on hardness 0 sums zone 0's 3 stars and zone 9's 2 to 5; planet 2 and hardness
		// 1 are left out.
		Assert.Equal(5, PrefManager.getTotalPlanetStar(1, 0));
	}

	[Fact]
	public void NextZoneAfterAPlanetsLastIsTheNextPlanetsFirst()
	{
		Launch("load Game");
		// The assertions expect planet 1 here; after zone index 9 comes zone 0 of the next planet,
		// so a planet has zones 0 to 9.
		GameManager.selectedZone = 8;
		GameManager.Instance.nextZone();
		Assert.Equal((1, 9), (GameManager.selectedPlanet, GameManager.selectedZone));
		GameManager.Instance.nextZone();
		Assert.Equal((2, 0), (GameManager.selectedPlanet, GameManager.selectedZone));
	}

	[Fact]
	public void ForcedPressHoldsUntilClearedOrWithReleaseUpUntilTheNextRelease()
	{
		Launch("load Game");
		PlayerInputs inputs = PlayerInputs.Instance;
		// A forced press holds MouseDown through a key Mouse0 step; only forceMouseUp followed by
		// a key Mouse0 step clears it.
		inputs.forceMouseDown();
		Run("key Mouse0\nwait 0.1");
		Assert.True(inputs.MouseDown);
		inputs.forceMouseUp();
		Run("key Mouse0");
		Assert.False(inputs.MouseDown);
		Run("wait 0.1");
		// forceMouseDown(true) sets MouseDown with no key and lasts only until the next key Mouse0
		// step.
		inputs.forceMouseDown(true);
		Run("wait 0.1");
		Assert.True(inputs.MouseDown);
		Run("key Mouse0\nwait 0.1");
		Assert.False(inputs.MouseDown);
	}
}
