/*
 * Drives one level run: it loads the selected level's ship-spawn timeline from a build file,
 * advances a beat clock each frame from the music delta time, and spawns each scheduled ship once
 * the clock passes its beat. StartGame resets the clock and spawn cursor and, after an ended run,
 * also restores player, UI, squadron and score state. endGame saves stars and score, unlocks the
 * next zone and submits achievements and the leaderboard score. Pausing stops TimeHelper, freezing
 * holds only the spawn timeline and input, and ProgressPaused holds the spawn clock while
 * musicTime keeps running.
 */
using System;
using UnityEngine;

public class Director : MonoBehaviour
{
	/// <summary>
	/// Beat position of the level timeline that spawn events are compared against; inside this
	/// class the name hides UnityEngine.Time. It stops advancing while ProgressPaused is set.
	/// </summary>
	public float Time { get; private set; }
	/// <summary>
	/// Advances by the music delta time every frame whatever ProgressPaused says, so it runs ahead
	/// of Time by however long the timeline was held.
	/// </summary>
	public float musicTime { get; private set; }

	public bool isGameEnded { get; set; }
	public bool gamePaused { get; set; }
	/// <summary>
	/// Set only by FreezeGame, and cleared by UnfreezeGame or by a restart after an ended game.
	/// </summary>
	public bool gameFreezed { get; private set; }
	
	public bool hasShield { get; set; }

	public bool ProgressPaused { get; set; }

	/// <summary>
	/// Stays true until looseShip is called during the run; checkAchievements reads it for the
	/// no-loss achievement.
	/// </summary>
	private bool _noShipLoosed;
	/// <summary>
	/// Set by shipChanged; if it is still false when the run ends, the single-ship achievement is
	/// submitted.
	/// </summary>
	private bool _shipChanged;

	/// <summary>
	/// Each %1d is replaced by the planet number and %2d by the one-based zone, both as two digits;
	/// for example, planet 2 with zone index 4 gives Levels/Planet02/P02_Level05.
	/// </summary>
	private const string FILE_NAME = "Levels/Planet%1d/P%1d_Level%2d";
	private LevelContainer _level_container;

	private EventTimer _timer;

	/// <summary>
	/// Index of the next event to spawn. CommitShipSpawn clamps it to the last index, so
	/// _remaining_ships_events is what actually ends spawning.
	/// </summary>
	private int _current_ship_index;
	/// <summary>
	/// Events not yet spawned or skipped; both spawn loops stop at zero.
	/// </summary>
	private int _remaining_ships_events;

	private static Director _instance = null;
	public static Director Instance { get { return _instance; } }

	/// <summary>
	/// Registers the instance and starts the level at once. A nonzero editor time skip then
	/// fast-forwards past earlier events without spawning them.
	/// </summary>
	void Awake() {
		_instance = this;

		StartGame();
		if(EditorTimeSkip.Instance.TimeSkip != 0){
			ReachPoint(EditorTimeSkip.Instance.TimeSkip);
		}
	}

	/// <summary>
	/// Start runs after Awake, so the singletons reached here are registered. It hides the in-game
	/// UI and applies the saved sound and music preferences.
	/// </summary>
	void Start() {
		InGameUIEventHandler.Instance.setActive(false);
		MusicSource.Instance.SoundEnabled = PrefManager.soundEnabled;
		SoundManager.Instance.noMusic = !PrefManager.musicEnabled;
		SoundManager.Instance.noSound = !PrefManager.soundEnabled;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Both clocks advance by the music delta time, but the timeline clock is held while
		// ProgressPaused is set. The loop then spawns every event whose beat is already behind the
		// clock, so a long frame can spawn several ships at once.
		Time += ProgressPaused ? 0 : TimeHelper.Instance.MusicDeltaTime;
		musicTime += TimeHelper.Instance.MusicDeltaTime;
		while (_remaining_ships_events > 0	&& _level_container.Events[_current_ship_index].Beats < Time) SpawnShip();
	}
	
	/// <summary>
	/// Forces the pointer up before stopping time so that no press stays held through the pause.
	/// Once the game has ended, the pause menu and the music pause are skipped, which leaves the
	/// end screen in place.
	/// </summary>
	public void PauseGame(){
		PlayerInputs.Instance.forceMouseUp();
		
		TimeHelper.Instance.Pause();
		InGameUIEventHandler.Instance.pause.hide();
		if(!isGameEnded) {
			PauseUI.Instance.show();
			MusicSource.Instance.PauseDefaultMusic();
		}
		gamePaused = true;
	}
	/// <summary>
	/// Releases the forced pointer state and restarts time. Only for a running game does it bring
	/// back the in-game UI, the pause button and the music.
	/// </summary>
	public void ResumeGame(){
		PlayerInputs.Instance.clearForceMouse();
		
		TimeHelper.Instance.Unpause();
		if(!isGameEnded) {
			InGameUIEventHandler.Instance.setActive(true);
			InGameUIEventHandler.Instance.pause.show();
			MusicSource.Instance.ResumeDefaultMusic();
		}
		gamePaused = false;
	}
	
	/// <summary>
	/// Returns to the first ship, drops its shield and stops the music before StartGame reloads the
	/// level. Sound stays disabled until GameBegin turns it back on.
	/// </summary>
	public void RestartGame(){
		Squadron.Instance.SetActiveShip(0);
		Squadron.Instance.MainShipController.Shield.deactivate();
		MusicSource.Instance.StopMusics();
		
		MusicSource.Instance.SoundEnabled = false;
		StartGame();
	}
	
	/// <summary>
	/// Resets the clocks and per-run flags, reloads the level file and points the spawn cursor at
	/// its first event.
	/// </summary>
	public void StartGame() {
		Time = 0;
		musicTime = 0;
		
		_noShipLoosed = true;
		_shipChanged = false;
		
		hasShield = false;

		// The container is loaded fresh from the build on each call, and Init runs before its
		// Events count is read.
		_level_container = FileSerializer.LoadFromBuild<LevelContainer>(GetCurrentLevelPath());
		_level_container.Init();
		_remaining_ships_events = _level_container.Events.Count;
		_current_ship_index = 0;
		
		GameManager.Instance.resetCollectedStars();
		clearStage();
		Scrolling.Instance.startLevel();
		
		// The full reset of score, time scale, input, UI, squadron and debug invincibility happens
		// only after a previous run has ended. The first call from Awake, with isGameEnded still
		// false, skips it.
		if(isGameEnded) {
			Score.Instance.resetScore();
			TimeHelper.Instance.Unpause();
			TimeHelper.Instance.Slow(false);
			TimeHelper.Instance.ResetTime();
			gamePaused = false;
			PlayerInputs.Instance.Activated = true;
			PlayerInputs.Instance.EnablePlayerMovement = true;
			InGameUIEventHandler.Instance.ShipSelectEnabled = true;
			InGameUIEventHandler.Instance.bomb.useBomb();
			Squadron.Instance.resetAllShips();
			Squadron.Instance.ExecuteFormation(new Squadron.Formation(Squadron.Instance.FormationDisperse), 0.01f);
			Squadron.Instance.MainShipController.Shield.deactivate();
			InGameUIEventHandler.Instance.BringShipSelectionPanel(false);
			isGameEnded = false;
			ProgressPaused = false;
			gamePaused = false;
			DebugMode.Instance.Invinciblity = false;
			Squadron.Instance.MainShip.DisableWeapons();
			gameFreezed = false;
		}
	}
	
	
	/// <summary>
	/// Shows the tutorial on zone index 0 of planet 1 when difficulty index 0 is selected or the
	/// first level was never finished. It then reports the level to tracking as
	/// planet-zone-difficulty, with the zone one-based and the difficulty name lowercased.
	/// </summary>
	public void GameStart(){
		// Show tutorial if necessary
		if(GameManager.selectedPlanet == 1 && GameManager.selectedZone == 0) {
			if(GameManager.selectedHardness == 0 || !PrefManager.firstLevelFinished){
				TutoUI.Instance.show();
			}
		}
		
		int z = GameManager.selectedZone+1;
		PluginScript.Instance.track("game/level"+GameManager.selectedPlanet+"-"+z+"-"+GameManager.HARDNESS[GameManager.selectedHardness].ToLower());
	}
	
	/// <summary>
	/// Turns sound back on after RestartGame muted it, hides the tutorial and grants a bomb.
	/// </summary>
	public void GameBegin(){
		MusicSource.Instance.SoundEnabled = true;
		TutoUI.Instance.hide();
		InGameUIEventHandler.Instance.bomb.addBomb(true);
	}
	
	public void endGame(){ 
		// Set first so that the pause logic and the next StartGame treat the run as over.
		isGameEnded = true;
		
		forceActiveState();
		
		// Banks any open score chain before the score is read and saved.
		Score.Instance.EndChain();
		
		// Unlock first level
		if(GameManager.selectedPlanet == 1 && GameManager.selectedZone == 0) {
			PrefManager.firstLevelFinished = true;
		}
		// Stars and score are stored per planet, zone and difficulty before the next zone is
		// unlocked and achievements are checked.
		PrefManager.setZoneStars(GameManager.Instance.collectedStars, GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness);
		PrefManager.setZoneScore(Score.Instance.score, GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness);
		
		GameManager.Instance.unlockNextZone();
		
		checkAchievements();
		LeaderboardManager.submitScore();
		CloudManager.Instance.commitCloud();
		CloudManager.Instance.commitCloudIOS();
	}
	
	/// <summary>
	/// Advances GameManager's selected zone; StartGame then rebuilds the level path from that new
	/// selection.
	/// </summary>
	public void NextStage() {
		GameManager.Instance.nextZone();
		StartGame();
	}
	
	/// <summary>
	/// Holds only the spawn timeline and player input. Unlike PauseGame, it leaves TimeHelper
	/// running.
	/// </summary>
	public void FreezeGame(){
		gameFreezed = true;
		pauseTimeline();
		PlayerInputs.Instance.Activated = false;
		InGameUIEventHandler.Instance.ShipSelectEnabled = false;
	}
	public void UnfreezeGame(){
		gameFreezed = false;
		resumeTimeline();
		PlayerInputs.Instance.Activated = true;
		InGameUIEventHandler.Instance.ShipSelectEnabled = true;
	}

	/// <summary>
	/// Spawns the event under the cursor. An event without a prefab is logged with its bar and beat
	/// and is still consumed, so the Update loop cannot stall on it.
	/// </summary>
	private void SpawnShip()
	{
		ShipEvent next_spawn_event = _level_container.Events[_current_ship_index];

		if (next_spawn_event.ShipPrefab == null)
		{
			Debug.LogError("Could not find ship "
				+ next_spawn_event.ShipName
				+ " at time "
				+ MusicalTime.GetBars(Time)
				+ " / "
				+ MusicalTime.GetBeats(Time));
			CommitShipSpawn();
			return;
		}

		// The pool is looked up by the prefab's name, so the prefab must be registered among
		// Pool's base objects.
		PooledGameobject instance = Pool.Instance.GetInstance(next_spawn_event.ShipPrefab.GetComponent<PooledGameobject>());
		Drifter drifter = instance.GetComponent<Drifter>();
		drifter.transform.position = next_spawn_event.StartPosition;
		drifter.ParentingAngleOffset = next_spawn_event.AngleOffset;
		drifter.InitializeParentData();

		CommitShipSpawn();
	}

	/// <summary>
	/// Skips every event whose beat is before p_time without spawning it, then moves the clock
	/// there. For example, a skip to 64 drops events at beats 0 through 63.9, and an event at
	/// exactly 64 spawns on the next frame once Time has passed it.
	/// </summary>
	private void ReachPoint(float p_time)
	{
		while (_remaining_ships_events > 0
			&& _level_container.Events[_current_ship_index].Beats < p_time)
		{
			CommitShipSpawn();
		}
		Time = p_time;
	}

	private void CommitShipSpawn()
	{
		// Clamped so that the index stays in range after the last event. For example, with 5
		// events, committing the last one leaves the index at 4 and the remaining count at 0.
		_current_ship_index = Mathf.Min(_current_ship_index + 1, _level_container.Events.Count - 1);
		_remaining_ships_events--;
	}

	private string GetCurrentLevelPath()
	{
		int z = GameManager.selectedZone+1;
		Debug.Log("Zone : "+GameManager.selectedPlanet+"-"+z+" => "+GameManager.HARDNESS[GameManager.selectedHardness]);
		// The difficulty is logged but is not part of the path, so every difficulty loads the same
		// file for a zone.
		string output = FILE_NAME.Replace("%1d", GameManager.selectedPlanet.ToString("D2")).Replace("%2d", z.ToString("D2"));
		Debug.Log("Loading level : "+output);
		return output;
	}

	public void forceActiveState(){ forceActiveState(false); }
	/// <summary>
	/// Forces the pointer down, disperses the squadron almost instantly and hides the ship
	/// selection panel; endGame calls this with releaseUp false.
	/// </summary>
	public void forceActiveState(bool releaseUp){
		PlayerInputs.Instance.forceMouseDown(releaseUp);
		
		Squadron.Instance.ExecuteFormation(new Squadron.Formation(Squadron.Instance.FormationDisperse), 0.01f);
		
		InGameUIEventHandler.Instance.BringShipSelectionPanel(false);
	}
	
	public void looseShip(){ _noShipLoosed = false; }
	public void shipChanged(){ _shipChanged = true; }
	
	/// <summary>
	/// Removes the squadron's on-screen objects and the scrolling blocks before a level starts.
	/// </summary>
	private void clearStage(){
		Squadron.Instance.clearScreen();
		Scrolling.Instance.cleanBlocks();
	}
	
	/// <summary>
	/// Holds only the Time clock used for spawning; musicTime keeps running.
	/// </summary>
	public void pauseTimeline() {
		ProgressPaused = true;
	}
	public void resumeTimeline() {
		ProgressPaused = false;
	}
	
	/// <summary>
	/// Submits achievements for the finished run: no ship lost for each difficulty, never changing
	/// ship, finishing zone index 9 for each planet and difficulty, at least 3 stars, at least 30
	/// stars on the planet, and at least 90 stars over planets 1 to 3. Difficulties outside 0 to 3
	/// and planets outside 1 to 3 match no case and submit nothing for those checks.
	/// </summary>
	private void checkAchievements(){
		// No ship lost
		if(_noShipLoosed){
			switch(GameManager.selectedHardness){
				case 0: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Immortaleasy");
					break;
				case 1: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Immortalmedium");
					break;
				case 2: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Immortalhard");
					break;
				case 3: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Immortalextreme");
					break;
			}
		}
		// Use only default ship
		if(!_shipChanged){
			AchievementManager.submitAchievement("com.renrivan.game.Squadron.Ilikethisone");
		}
		
		// Beat planet
		// easy
		if(GameManager.selectedZone == 9 && GameManager.selectedHardness==0){
			switch(GameManager.selectedPlanet){
				case 1 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Easyone"); break;
				case 2 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Easytwo"); break;
				case 3 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Easythree"); break;
			}
		}
		// medium
		else if(GameManager.selectedZone == 9 && GameManager.selectedHardness==1){
			switch(GameManager.selectedPlanet){
				case 1 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Mediumone"); break;
				case 2 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Mediumtwo"); break;
				case 3 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Mediumthree"); break;
			}
		}
		// hard
		else if(GameManager.selectedZone == 9 && GameManager.selectedHardness==2){
			switch(GameManager.selectedPlanet){
				case 1 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Hardone"); break;
				case 2 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Hardtwo"); break;
				case 3 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Hardthree"); break;
			}
		}
		// extreme
		else if(GameManager.selectedZone == 9 && GameManager.selectedHardness==3){
			switch(GameManager.selectedPlanet){
				case 1 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Extremeone"); break;
				case 2 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Extremetwo"); break;
				case 3 : AchievementManager.submitAchievement("com.renrivan.game.Squadron.Extremethree"); break;
			}
		}
		
		// Beat zone with 3 stars
		if(GameManager.Instance.collectedStars >= 3){
			AchievementManager.submitAchievement("com.renrivan.game.Squadron.3Stars");
		}
		
		// Collecting star planet
		int ts = PrefManager.getTotalPlanetStar(GameManager.selectedPlanet, GameManager.selectedHardness);
		if(ts >= 30 ){
			switch(GameManager.selectedHardness){
				case 0: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starscollectoreasy");
					break;
				case 1: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starscollectormedium");
					break;
				case 2: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starscollectorhard");
					break;
				case 3: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starscollectorextreme");
					break;
			}
		}
		
		ts = PrefManager.getTotalPlanetStar(1, GameManager.selectedHardness);
		ts += PrefManager.getTotalPlanetStar(2, GameManager.selectedHardness);
		ts += PrefManager.getTotalPlanetStar(3, GameManager.selectedHardness);
		// 10*3*3 is 90, the threshold for the star total summed over planets 1, 2 and 3 at the
		// selected difficulty.
		if(ts >= (10*3*3) ){
			switch(GameManager.selectedHardness){
				case 0: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starsystemeasy");
					break;
				case 1: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starsystemmedium");
					break;
				case 2: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starsystemhard");
					break;
				case 3: 
					AchievementManager.submitAchievement("com.renrivan.game.Squadron.Starsystemextreme");
					break;
			}
		}
	}
}
