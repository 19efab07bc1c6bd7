/*
 * Drives the home menu as a MenuStage. On start it either opens the menu or, when returning for
 * level selection, jumps every element to its finished state and shows world and level select
 * instead. Buttons arrive and leave with staggered delays, and clicks are accepted only while the
 * stage is activated, which happens when the menu's transition finishes forward. External actions
 * run through a coroutine that plays the click sound, blocks input for half a second, runs the
 * action and reopens input.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeUI : MenuStage {
	
	#region Singleton pattern
	private static HomeUI _instance = null;
	public static HomeUI Instance {
		get { return _instance; }
	}
	#endregion
	
	public GameObject title;
	public SocialPopup popup;
	
	[Header("Boutons")]
	public MenuButton buttonStart;
	public MenuButton buttonMoreGames;
	public MenuButton buttonSettings;
	public MenuButton buttonAOTD;
	public MenuButton buttonSocial;
	public MenuButton buttonFB;
	public MenuButton buttonShare;
	public MenuButton buttonNewsLetter;
	
	public GameObject socialIcon;
	public AppOfTheDay aotd;
	
	private TweenAlpha _alpha;
	
	
	/* Méthodes parentales */
	public override void Awake() {
		_instance = this;
		base.Awake();
		
		_alpha = title.GetComponent<TweenAlpha>();
		title.GetComponent<UISprite>().alpha = 0.0f;
	}
	
	void Start () {
		SoundManager.Instance.PlayMusic("music_menu");
		
		// A Home return only needs the loading overlay cleared before the normal show below; a
		// Level return shows the selection screens and returns early, skipping show, sign-in and
		// promo.
		if(LoadingUI.nextScene == LoadingUI.NextScene.Home) backFromGame();
		else if (LoadingUI.nextScene == LoadingUI.NextScene.Level){
			setToEndOut();
			gameObject.SetActive(false);
			LoadingMenuUI.Instance.hide();
			
			WorldSelectUI.Instance.showForLevels();
			LevelSelectUI.Instance.showForLevels();
			return;
		}
		
		show();
		
		// Both flags are cleared before their action, so the sign-in and the promo each run once.
		if(PrefManager.isFirstSignIn){
			PrefManager.isFirstSignIn = false;
			PluginScript.Instance.GPGSLogin();
		}
		if(GameManager.runOnce){
			GameManager.runOnce = false;
			PluginScript.Instance.track("gamestart");
			PluginScript.Instance.showPromo();
		}
	}
	
	
	/* Méthodes relatives aux animations */
	public override void show(){
		// Delays step by 0.05 s from 0.5 s, so the buttons arrive one after another.
		_alpha.delay = 0.0f;
		_alpha.duration = 1.0f;
		title.GetComponent<TransitionWidget>().ComeIn();
		buttonStart.show(0.5f);
		buttonMoreGames.show(0.55f);
		buttonSettings.show(0.6f);
		buttonAOTD.show(0.65f);
		buttonSocial.show(0.7f);
		buttonFB.show(0.75f);
		buttonShare.show(0.8f);
		buttonNewsLetter.show(0.85f);
		PluginScript.Instance.hidePub(0);
		PluginScript.Instance.hidePub(1);
		refreshSocial(PluginScript.Instance.isSignedIn());
	}
	
	public override void hide(){
		// Input is closed first so no click lands while the menu leaves.
		deactivate();
		_alpha.delay = 0.3f;
		_alpha.duration = 0.5f;
		title.GetComponent<TransitionWidget>().Leave();
		buttonStart.hide(0.0f);
		buttonMoreGames.hide(0.05f);
		buttonSettings.hide(0.1f);
		buttonAOTD.hide(0.15f);
		buttonSocial.hide(0.2f);
		buttonFB.hide(0.25f);
		buttonShare.hide(0.3f);
		buttonNewsLetter.hide(0.1f);
	}
	
	public override void nextStage(bool back, bool moveBG) {
		base.nextStage(back, moveBG);
		// The newsletter button leaves along with the stage move.
		buttonNewsLetter.hide();
	}
	public override void previousStage(bool back, bool moveBG) {
		buttonStart.EndPositionAtStart = true;
		buttonMoreGames.EndPositionAtStart = true;
		base.previousStage(back, moveBG);
		// The newsletter button follows 0.3 s after the stage's own position delay.
		buttonNewsLetter.show(_position.delay + 0.3f);
	}
	
	
	public void backFromGame(){
		LoadingMenuUI.Instance.setToEnd();
		LoadingMenuUI.Instance.hide();
	}
	
	/// <summary>
	/// Places the menu in its end state without animation and advances to the next difficulty at
	/// planet 1, zone 0; GoodJobUI leads here after planet 3 zone 9 at a lower difficulty.
	/// </summary>
	public void setToEndOut(){
		GameManager.selectedHardness ++;
		GameManager.selectedPlanet = 1;
		GameManager.selectedZone = 0;
		
		_transition.SetToEnd();
		title.GetComponent<UISprite>().alpha = 1.0f;
		title.GetComponent<TransitionWidget>().SetToEnd();
		buttonStart.forceToEnd();
		buttonMoreGames.forceToEnd();
		buttonSettings.forceToEnd();
		buttonAOTD.forceToEnd();
		buttonSocial.forceToEnd();
		buttonFB.forceToEnd();
		buttonShare.forceToEnd();
		
		PluginScript.Instance.hidePub(0);
		PluginScript.Instance.hidePub(1);
		refreshSocial(PluginScript.Instance.isSignedIn());
	}
	
	
	/* Méthodes relatives aux contrôles */
	protected override void setActivated(bool active){
		base.setActivated(active);
		buttonStart.setActive(active);
		buttonMoreGames.setActive(active);
		buttonSettings.setActive(active);
		buttonSocial.setActive(active);
		buttonFB.setActive(active);
		buttonShare.setActive(active);
		
		aotd.GetComponent<BoxCollider2D>().enabled = active;
	}
	
	/// <summary>
	/// Each branch closes input or hides the menu, so a second tap before the stage reopens is
	/// ignored.
	/// </summary>
	public override void clickHandler(MenuButton button){
		if(!_activated) return;
		switch(button.type){
			case MenuButton.ButtonType.HOME_START:
				PluginScript.Instance.track("home/start");
				deactivate();
				SoundManager.Instance.PlaySound("sfx_menu_click");
				
				// Counts as unlocked when planet 1, zone 0 has a score above 0 at any of the four
				// difficulties.
				bool isUnlocked = PrefManager.getZoneScore(1, 0, 0) > 0 || PrefManager.getZoneScore(1, 0, 1) > 0 || PrefManager.getZoneScore(1, 0, 2) > 0 || PrefManager.getZoneScore(1, 0, 3) > 0;
				// A first game with nothing scored skips the selection screens and loads planet 1,
				// zone 0 at difficulty 0 directly.
				if(PrefManager.isFirstGame && !isUnlocked){
					GameManager.selectedPlanet = 1;
					GameManager.selectedZone = 0;
					GameManager.selectedHardness = 0;
					LoadingMenuUI.Instance.show(LoadingUI.NextScene.Game);
					SoundManager.Instance.StopSoundFadeOut("music_menu", 0.5f);
					PrefManager.isFirstGame = false;
				}
				else {
					nextStage();
					WorldSelectUI.Instance.previousStage(true, false);
				}
				break;
			case MenuButton.ButtonType.HOME_MOREGAMES:
				PluginScript.Instance.track("home/moregames");
				AchievementManager.submitAchievement("com.renrivan.game.Squadron.MoreGames");
				StartCoroutine(playand("sfx_menu_click", delegate(){
					PluginScript.Instance.showMoreGames();
				}));
				break;
			case MenuButton.ButtonType.HOME_SETTINGS:
				PluginScript.Instance.track("home/settings");
				hide();
				SoundManager.Instance.PlaySound("sfx_menu_click");
				SettingsUI.Instance.show();
				break;
			case MenuButton.ButtonType.HOME_SOCIAL:
				PluginScript.Instance.track("home/social");
				deactivate();
				SoundManager.Instance.PlaySound("sfx_menu_click");
				popup.show();
				break;
			case MenuButton.ButtonType.HOME_FACEBOOK:
				PluginScript.Instance.track("home/facebook");
				AchievementManager.submitAchievement("com.renrivan.game.Squadron.Social");
				StartCoroutine(playand("sfx_menu_click", delegate(){
					PluginScript.Instance.showFacebook("YOUR_FACEBOOK_PAGE_ID");
				}));
				break;
			case MenuButton.ButtonType.HOME_SHARE:
				string appName = TextManager.translate["app_name"];
				PluginScript.Instance.track("home/share");
				AchievementManager.submitAchievement("com.renrivan.game.Squadron.Share");
				StartCoroutine(playand("sfx_menu_click", delegate(){
					PluginScript.Instance.share(TextManager.translate["res_share"].Replace("%1s", appName).Replace("%2s", "http://goo.gl/fjjdCY"), TextManager.translate["share_subject"].Replace("%1s", appName), TextManager.translate["share_title"].Replace("%1s", appName), PluginScript.Instance.minipage);
				}));
				break;
			case MenuButton.ButtonType.HOME_NEWSLETTER:
				AchievementManager.submitAchievement("com.renrivan.game.Squadron.Newsletter");
				PluginScript.Instance.track("home/newsletter");
				StartCoroutine(playand("sfx_menu_click", delegate(){
					Application.OpenURL("http://news.example/redir.aspx?quid=nl&os=Android&source=Squadron");
				}));
				break;
		}
	}
	
	/// <summary>
	/// Plays the sound and closes input, waits 0.5 s of scaled game time, then runs the action and
	/// reopens input.
	/// </summary>
	private System.Collections.IEnumerator playand(string sound, System.Action act){
		SoundManager.Instance.PlaySound(sound);
		deactivate();
		yield return new WaitForSeconds(0.5f);
		act();
		activate();
	}
	
	public override void back(){
		base.back();
		PluginScript.Instance.track("home/back");
		// Back hands off to the quit screen: this stage moves out as a back move with the
		// background, and the quit stage comes in.
		nextStage(true, true);
		QuitUI.Instance.previousStage(false, false);
	}
	
	public override void onFinish(){
		base.onFinish();
	}
	public void onMenuFinish(TransitionWidget transition){
		// Only a forward finish opens input; the rating prompt is checked once per run through the
		// static ask4RateOnce flag.
		if(transition.IsPlayed){
			activate();
			if(GameManager.ask4RateOnce){
				if(PrefManager.showAsk4RateAtLaunch()){
					deactivate();
					Ask4RatePopup.Instance.show();
					// When isDirtyLang is true, the popup is activated here at once.
					if(TranslatedLabel.isDirtyLang()){
						Ask4RatePopup.Instance.setActivated(true);
					}
				}
				GameManager.ask4RateOnce = false;
			}
		}
	}
	
	public void refreshSocial(){
		refreshSocial(PluginScript.Instance.isSignedIn());
	}
	public void refreshSocial(bool active){
		// The signed-in state picks the on or off icon.
		buttonSocial.icon.spriteName = active ? "Icon_Gamecenter" : "Icon_Gamecenter_off";
	}
}
