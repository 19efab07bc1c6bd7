// The scenes "Home" and "Game" as their scene files would hold them: objects, components, field
// values and references, the pool's prefabs, and the onClick and onFinished lists.
using System;
using System.Collections.Generic;
using UnityEngine;
using ButtonType = MenuButton.ButtonType;

public static class Scenes
{
	/// <summary>
	/// Read only when the Game scene is built, where it is copied once into EditorTimeSkip, so it
	/// must be set before Build is called for that copy to carry the value.
	/// </summary>
	public static float TimeSkip;		// The editor's time skip, in beats: 0 in play.

	/// <summary>
	/// Builds the objects both scenes share: one Managers object with the core managers and a UI
	/// Root holding the Loading and Ask4Rate stages. Only the exact name "Home" builds the home
	/// menu; any other value, including null, builds Game, which receives the same Managers object
	/// and adds more components to it.
	/// </summary>
	public static void Build(string scene)
	{
		GameObject managers = Make("Managers");
		managers.AddComponent<TimeHelper>();
		managers.AddComponent<SoundManager>();
		managers.AddComponent<GameManager>();
		Transform ui = Make("UI Root").transform;
		Stage<LoadingMenuUI>("Loading", ui, "Loading...");
		Stage<Ask4RatePopup>("Ask4Rate", ui, "Do you like the game? Rate it!");
		if (scene == "Home") Home(ui);
		else Game(managers, ui);
	}

	private static void Home(Transform ui)
	{
		HomeUI home = Stage<HomeUI>("Home", ui, null);
		// Stage has already added this TweenPosition; its factor is set to 1 here, while every
		// other stage keeps the default.
		home.GetComponent<TweenPosition>().tweenFactor = 1;
		Transform h = home.transform;
		// The title rests at (0, 300) and the offset puts its start at (0, 400), so it slides down
		// 100 over one second while fading in, then reports to onMenuFinish.
		home.title = Sprite("Title", h, "Title", new Vector3(0, 300)).gameObject;
		Transition(home.title, new Vector3(0, 100), 1, true, home.onMenuFinish);
		// One handler serves every home button; the ButtonType given to each is what tells the
		// clicks apart.
		Action<MenuButton> click = home.clickHandler;
		// Buttons step down by 60 from y 150 to -270, and each slides in from 600 to the left of
		// its slot.
		home.buttonStart = Button("Button_Start", h, 150, ButtonType.HOME_START, "Play", click);
		home.buttonMoreGames = Button("Button_MoreGames", h, 90, ButtonType.HOME_MOREGAMES, "More games", click);
		home.buttonSettings = Button("Button_Settings", h, 30, ButtonType.HOME_SETTINGS, "Settings", click);
		// With no click handler, Button adds no UIButton, and the type stays at its default value.
		home.buttonAOTD = Button("Button_AOTD", h, -30, default, "App of the day", null);
		home.buttonSocial = Button("Button_Social", h, -90, ButtonType.HOME_SOCIAL, "Game center", click);
		// The icon gets a null sprite name; only the object is wired here.
		home.buttonSocial.icon = Sprite("Icon", home.buttonSocial.transform, null);
		home.socialIcon = home.buttonSocial.icon.gameObject;
		home.buttonFB = Button("Button_Facebook", h, -150, ButtonType.HOME_FACEBOOK, "Facebook", click);
		home.buttonShare = Button("Button_Share", h, -210, ButtonType.HOME_SHARE, "Share", click);
		home.buttonNewsLetter = Button("Button_Newsletter", h, -270, ButtonType.HOME_NEWSLETTER, "Newsletter", click);
		// At y -330 this sits one 60 step below the Newsletter button.
		home.aotd = Make("AppOfTheDay", h, new Vector3(0, -330)).AddComponent<AppOfTheDay>();
		home.aotd.gameObject.AddComponent<BoxCollider2D>();

		GameObject p = Make("SocialPopup", ui);
		SocialPopup popup = home.popup = p.AddComponent<SocialPopup>();
		// The popup rises from 800 below its resting point without fading; the finish callback
		// ignores the widget it is given.
		Transition(p, new Vector3(0, -800), 0.4f, false, tw => popup.onFinish());
		// A zero offset makes from equal to, so the fader's TransitionWidget only fades.
		popup.fader = Transition(Sprite("Fader", p.transform, "Fader").gameObject, Vector3.zero, 0.4f, true, null);
		popup.buttonConnect = Button("Button_Connect", p.transform, 60, ButtonType.SOCIAL_CONNECT, "", popup.clickHandler);
		popup.buttonLeaderboard = Button("Button_Leaderboard", p.transform, 0, ButtonType.SOCIAL_LEADERBOARD, "Leaderboards", popup.clickHandler);
		popup.buttonAchievement = Button("Button_Achievements", p.transform, -60, ButtonType.SOCIAL_ACHIEVEMENTS, "Achievements", popup.clickHandler);
		popup.buttonClose = Button("Button_Close", p.transform, -120, ButtonType.SOCIAL_CLOSE, "Close", popup.clickHandler);

		Stage<WorldSelectUI>("WorldSelect", ui, "Choose a planet");
		Stage<LevelSelectUI>("LevelSelect", ui, "Choose a zone");
		SettingsUI settings = Stage<SettingsUI>("Settings", ui, "Settings");
		DotLabel music = Make("Music", settings.transform, new Vector3(0, 100)).AddComponent<DotLabel>();
		music.labelRes = "res_music";
		music.label = Label("Label", music.transform, "");
		music.dot = Sprite("Dot", music.transform, "Dot");
		Stage<QuitUI>("Quit", ui, "Quit the game?");
	}

	private static void Game(GameObject managers, Transform ui)
	{
		// The parent is deactivated before any prefab is added, so every child below it starts
		// inactive in the hierarchy, and the pool's base list points at these inactive objects.
		Transform prefabs = Make("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		AudioSource levelMusic = managers.AddComponent<AudioSource>();
		levelMusic.clip = new AudioClip { name = "music_level" };
		managers.AddComponent<MusicSource>().DefaultMusic = levelMusic;
		managers.AddComponent<SoundMaestro>();
		// Copies TimeSkip's value at build time; later changes to the static field are not seen by
		// this component.
		managers.AddComponent<EditorTimeSkip>().TimeSkip = TimeSkip;
		managers.AddComponent<DebugMode>();
		managers.AddComponent<ShipSelector>();
		managers.AddComponent<PlayerInputs>();
		GameObject plane = Make("PlaneModel", prefabs);
		plane.AddComponent<Renderer>();
		plane.AddComponent<Lean>();
		managers.AddComponent<LevelPrefabs>().PrefabPlaneModel = plane;

		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		// An orthographic size of 8 makes the view 16 world units tall.
		camera.AddComponent<Camera>().orthographicSize = 8;
		camera.AddComponent<Game>();
		GameBounds bounds = Make("GameBounds", camera.transform).AddComponent<GameBounds>();
		bounds.BoundsThickness = 1;
		bounds.BoundsMargin = 0.5f;
		bounds.OffsetY = 0.1f;
		bounds.OffsetYCollider = 0.1f;
		// Four colliders are added to one object with default settings; nothing here sets their
		// size or offset.
		for (int i = 0; i < 4; i++) bounds.gameObject.AddComponent<BoxCollider2D>();

		Pool pool = Make("Pool").AddComponent<Pool>();
		pool.IncrementStep = 1;
		pool.AutomaticSortingLayers = new List<string> { "Effects" };
		// Time to live per entry: enemies 32, explosions 2, the power-up effect 16, bullets and
		// blades 8.
		pool._base_gameobjects = new List<PooledGameobject> {
			EnemyPrefab("Enemy", prefabs, false), EnemyPrefab("Enemy_Plane", prefabs, true),
			Effect("Explosion_1", prefabs, 2), Effect("Explosion_2", prefabs, 2), Effect("Explosion_3", prefabs, 2),
			Effect("PowerUp_Generic", prefabs, 16), Bullet("Bullet", prefabs, false), Bullet("Blade", prefabs, true) };

		Score score = Make("Score").AddComponent<Score>();
		score.ScoreChainPointsMultiplier = 0.5f;
		score.GrazePoints = 10;
		score.ChainDuration = 4;
		Make("Scrolling").AddComponent<Scrolling>().Speed = 0.25f;
		// The squadron stands 5 units below the origin, and its ships are its children.
		Squadron squadron = Make("Squadron", null, new Vector3(0, -5)).AddComponent<Squadron>();
		squadron.Ships = new List<Ship>();
		// Ships are named Ship_1 to Ship_3 and are added to Ships in that order, each with its own
		// Shield child handed to its controller.
		for (int i = 1; i <= 3; i++)
		{
			GameObject ship = Make("Ship_" + i, squadron.transform);
			squadron.Ships.Add(ship.AddComponent<Ship>());
			ship.AddComponent<ShipController>().Shield = Make("Shield", ship.transform).AddComponent<Shield>();
		}

		InGameUIEventHandler inGame = Make("InGameUI", ui).AddComponent<InGameUIEventHandler>();
		Transform g = inGame.transform;
		// A default type and no click mean the pause button gets no UIButton here.
		inGame.pause = Button("Button_Pause", g, 400, default, "Pause", null);
		inGame.ScoreLabel = Label("ScoreLabel", g, "");
		inGame.MultiplyLabel = Label("MultiplyLabel", g, "");
		inGame.shipSelectionPanel = Make("ShipSelection", g);
		// Positioned before Transition so that (200, -400) becomes the tween's end; with offset
		// (200, 0) it slides in from (400, -400).
		GameObject b = Make("BombButton", g, new Vector3(200, -400));
		b.AddComponent<UISprite>();
		b.AddComponent<UIButton>();
		b.AddComponent<BoxCollider>();
		Transition(b, new Vector3(200, 0), 0.3f, false, null);
		BombButton bomb = inGame.bomb = b.AddComponent<BombButton>();
		bomb.rotationSpeed = 2;
		bomb.rotationWidget = Sprite("BombRotation", b.transform, "Bomb_Rotation");
		bomb.fader = Transition(Sprite("BombGlow", b.transform, "Bomb_Glow").gameObject, Vector3.zero, 0.3f, true, null);
		Stage<PauseUI>("Pause", ui, "Paused");
		Stage<TutoUI>("Tutorial", ui, "Hold to fire, release to change ship");

		GameOverUI gameOver = Make("GameOver", ui).AddComponent<GameOverUI>();
		// The title, the background and the Retry button all share this callback, so onFinish can
		// run once for each of them, receiving that object.
		Action<TransitionWidget> overFinished = tw => gameOver.onFinish(tw.gameObject);
		Transform o = gameOver.transform;
		gameOver.title = Label("Title", o, "Game over").gameObject;
		Transition(gameOver.title, new Vector3(0, 300), 0.5f, true, overFinished);
		gameOver.background = Sprite("GameOverBG", o, "GameOver_BG").gameObject;
		Transition(gameOver.background, Vector3.zero, 0.5f, true, overFinished);
		gameOver.particles = Make("Particles", o);
		gameOver.particles.SetActive(false);
		gameOver.particlesMat = new Material[] { new Material() };
		// Of the two buttons, only Retry reports its slide's finish; Home passes none.
		gameOver.buttonRetry = Button("Button_Retry", o, 0, ButtonType.GAMEOVER_RETRY, "Retry", gameOver.clickHandler, overFinished);
		gameOver.buttonHome = Button("Button_Home", o, -60, ButtonType.GAMEOVER_HOME, "Home", gameOver.clickHandler);

		GoodJobUI goodJob = Make("GoodJob", ui).AddComponent<GoodJobUI>();
		Action<TransitionWidget> goodFinished = tw => goodJob.onFinish(tw.gameObject);
		Transform j = goodJob.transform;
		goodJob.title = Label("Title", j, "Good job!").gameObject;
		Transition(goodJob.title, new Vector3(0, 300), 0.5f, true, goodFinished);
		goodJob.background = Sprite("Background", j, "GoodJob_BG").gameObject;
		Transition(goodJob.background, Vector3.zero, 0.5f, true, goodFinished);
		goodJob.level = Label("Zone", j, "");
		goodJob.hardness = Label("Hardness", j, "");
		GoodjobStars stars = goodJob.stars = Make("Stars", j).AddComponent<GoodjobStars>();
		// The stars rise from 50 below their place; their finish triggers testAsk4Rate rather than
		// onFinish.
		Transition(stars.gameObject, new Vector3(0, -50), 0.6f, false, tw => goodJob.testAsk4Rate());
		stars.stars = new LevelStar[3];
		// Creates Star_1 to Star_3, all starting with the "Star_Off" sprite.
		for (int i = 0; i < 3; i++) stars.stars[i] = Sprite("Star_" + (i + 1), stars.transform, "Star_Off").gameObject.AddComponent<LevelStar>();
		goodJob.score = Label("ScoreValue", j, "");
		goodJob.best = Label("Best", j, "New best!");
		goodJob.buttonContinue = Button("Button_Continue", j, -150, ButtonType.GOODJOB_CONTINUE, "Continue", goodJob.clickHandler);
		// Here it is Home, not Continue, that reports its finish to onFinish.
		goodJob.buttonHome = Button("Button_Home", j, -210, ButtonType.GOODJOB_HOME, "Home", goodJob.clickHandler, goodFinished);

		Make("Director").AddComponent<Director>();
	}

	/// <summary>
	/// Without a parent the object stays at the scene root. The local position is set after
	/// parenting, so it is relative to the parent and defaults to zero.
	/// </summary>
	private static GameObject Make(string name, Transform parent = null, Vector3 position = default)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Creates a child object that carries a UISprite showing the named sprite; a null name is
	/// stored as given.
	/// </summary>
	private static UISprite Sprite(string name, Transform parent, string spriteName, Vector3 position = default)
	{
		UISprite sprite = Make(name, parent, position).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The text is stored on the TranslatedLabel as given, including an empty string.
	/// </summary>
	private static TranslatedLabel Label(string name, Transform parent, string text)
	{
		TranslatedLabel label = Make(name, parent).AddComponent<TranslatedLabel>();
		label.text = text;
		return label;
	}

	// A move from the offset to where the object stands, with a fade in if asked, played by a TransitionWidget.
	private static TransitionWidget Transition(GameObject go, Vector3 offset, float duration, bool fade, Action<TransitionWidget> finished)
	{
		TweenPosition move = go.AddComponent<TweenPosition>();
		// The target is the object's local position at the moment of the call, so callers must
		// place the object first. Example: a button made at y 150 gets to (0, 150, 0) and from
		// (-600, 150, 0).
		move.to = go.transform.localPosition;
		move.from = move.to + offset;
		move.duration = duration;
		// The fade shares the move's duration; its alpha values are left at the component's
		// defaults.
		if (fade) go.AddComponent<TweenAlpha>().duration = duration;
		TransitionWidget transition = go.AddComponent<TransitionWidget>();
		// The lambda captures the new widget, so the callback receives the very TransitionWidget
		// that finished.
		if (finished != null) transition.onFinished.Add(new EventDelegate(() => finished(transition)));
		return transition;
	}

	private static MenuButton Button(string name, Transform parent, float y, ButtonType type, string text, Action<MenuButton> click, Action<TransitionWidget> finished = null)
	{
		// The slot position is set in Make before Transition runs, which is what makes the slot
		// the slide's end point.
		GameObject go = Make(name, parent, new Vector3(0, y));
		go.AddComponent<UISprite>().spriteName = "Button";
		go.AddComponent<BoxCollider>();
		Transition(go, new Vector3(-600, 0), 0.3f, false, finished);
		MenuButton button = go.AddComponent<MenuButton>();
		button.type = type;
		button.label = Label("Label", go.transform, text);
		// The closure captures this MenuButton, so the shared handler learns which button was
		// clicked.
		if (click != null) go.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => click(button)));
		return button;
	}

	/// <summary>
	/// Every stage slides in from 800 to the right and calls its own onFinish; a null text adds no
	/// Text label.
	/// </summary>
	private static T Stage<T>(string name, Transform parent, string text) where T : MenuStage, new()
	{
		GameObject go = Make(name, parent);
		T stage = go.AddComponent<T>();
		Transition(go, new Vector3(800, 0), 0.4f, false, tw => stage.onFinish());
		if (text != null) Label("Text", go.transform, text);
		return stage;
	}

	/// <summary>
	/// Wraps an object as a pool entry with the given time to live.
	/// </summary>
	private static PooledGameobject Pooled(GameObject go, float timeToLive)
	{
		PooledGameobject pooled = go.AddComponent<PooledGameobject>();
		pooled.TimeToLive = timeToLive;
		return pooled;
	}

	/// <summary>
	/// The model flag separates the two enemy kinds: true gives a 3D model, a medium explosion, no
	/// power-up and a timed child spawner, while false gives a sprite enemy with a small explosion
	/// that spawns a power-up. Both have health 2 and drift at 0.5.
	/// </summary>
	private static PooledGameobject EnemyPrefab(string name, Transform prefabs, bool model)
	{
		GameObject go = Make(name, prefabs);
		go.tag = "Enemy";
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		// Each enemy gets a new 64 by 64 texture of its own.
		sprite.sprite = new Sprite { texture = new Texture2D(64, 64) };
		sprite.sortingLayerName = "Ships";
		go.AddComponent<Drifter>().Speed = 0.5f;
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.MaxHealth = 2;
		enemy.Use3dModel = model;
		enemy.SpawnPowerUp = !model;
		enemy.explosionSound = model ? Enemy.ExplosionSound.MEDIUM_EXPLOSION : Enemy.ExplosionSound.SMALL_EXPLOSION;
		if (model)
		{
			TimeChildSpawn spawn = go.AddComponent<TimeChildSpawn>();
			// The spawner starts with a cooldown of 4 and uses a cooldown curve with duration 16
			// and multiplier 0.5.
			spawn.BaseCooldown = 4;
			spawn.CooldownCurveDuration = 16;
			spawn.CooldownCurveMultiplier = 0.5f;
		}
		return Pooled(go, 32);
	}

	/// <summary>
	/// Effects render on the "Effects" layer, the same layer given to the pool's automatic sorting
	/// list.
	/// </summary>
	private static PooledGameobject Effect(string name, Transform prefabs, float timeToLive)
	{
		GameObject go = Make(name, prefabs);
		go.AddComponent<SpriteRenderer>().sortingLayerName = "Effects";
		return Pooled(go, timeToLive);
	}

	private static PooledGameobject Bullet(string name, Transform prefabs, bool blade)
	{
		GameObject go = Make(name, prefabs);
		go.tag = "FriendlyBullet";
		go.AddComponent<BoxCollider2D>();
		// A plain bullet is destroyed when it hits, while a blade is not and also gets a Blade
		// component.
		go.AddComponent<PlayerBullet>().DestroyUponImpact = !blade;
		if (blade) go.AddComponent<Blade>();
		return Pooled(go, 8);
	}
}
