/*
 * Runs the level-complete screen with a transition chain. The title comes in after 1 s, its finish
 * brings in the background, and the background's finish fills in zone, difficulty, stars and
 * score, pauses time and shows the buttons. Input opens when the home button or the stars finish
 * arriving, and the exits first stop the jingle and end music. Continue either moves to the next
 * stage in place or, after planet 3 zone 9, hands off to the loading menu for level selection or
 * home.
 */
using UnityEngine;

public class GoodJobUI : MonoBehaviour {
	#region HARDNESS keys
	/// <summary>
	/// Indexed by GameManager.selectedHardness, so that value must stay within 0 to 3.
	/// </summary>
	public static readonly string[] HARDNESS = new string[] {"res_easy", "res_medium", "res_hard", "res_extreme"};
	#endregion
	
	#region Singleton pattern
	private static GoodJobUI _instance = null;
	public static GoodJobUI Instance {
		get { return _instance; }
	}
	#endregion
	
	public GameObject background;
	public GameObject title;
	
	public TranslatedLabel level;
	public TranslatedLabel hardness;
	public GoodjobStars stars;
	public UILabel score;
	public UILabel best;
	
	public MenuButton buttonContinue;
	public MenuButton buttonHome;
	
	private bool _activated = false;
	private TweenPosition _titlePos;
	private TweenAlpha _titleAlpha;
	private TransitionWidget _titleTransition;
	private TransitionWidget _bgTransition;
	
	
	/* Méthodes parentales */
	void Awake() {
		_instance = this;
		
		_titlePos = title.GetComponent<TweenPosition>();
		_titleAlpha = title.GetComponent<TweenAlpha>();
		_titleTransition = title.GetComponent<TransitionWidget>();
		_bgTransition = background.GetComponent<TransitionWidget>();
		
		gameObject.SetActive(false);
		background.gameObject.SetActive(false);
		
		title.GetComponent<UILabel>().alpha = 0.0f;
	}
	
	void Update(){
		if (Input.GetKey(KeyCode.Escape) && _activated){
			PluginScript.Instance.track("goodjob/back");
			SoundManager.Instance.PlaySound("sfx_menu_back");
			back();
		}
	}
	
	public void setActivated(bool active){
		_activated = active;
		buttonContinue.setActive(active);
		buttonHome.setActive(active);
	}
	
	/* Méthodes relatives à animations */
	public void showGoodJob(){
		gameObject.SetActive(true);
		
		_titlePos.delay = 1.0f;
		_titleAlpha.delay = 1.0f;
		_titleTransition.ComeIn();
		
		Director.Instance.isGameEnded = true;
		
		if(!SoundManager.Instance.noMusic) SoundManager.Instance.PlaySound("jingle_goodjob", 0.5f);
		SoundManager.Instance.PlayMusic("music_endjob", 3.5f);
	}
	public void showBackground(){
		background.gameObject.SetActive(true);
		_bgTransition.ComeIn();
	}
	public void showMenus(){
		// The planet fills {0} and the zone is shown one-based: planet 2, zone 0 shows 2 and 1.
		level.setLabel(TextManager.translate["res_zone"].Replace("{0}", GameManager.selectedPlanet.ToString()).Replace("{1}", (GameManager.selectedZone + 1).ToString()));
		hardness.setLabel("- " + TextManager.translate[HARDNESS[GameManager.selectedHardness]] + " -");
		
		stars.value = GameManager.Instance.collectedStars;
		stars.show();
		
		// Pads to ten digits: 1234 becomes 0000001234.
		score.text = Score.Instance.score.ToString("D10");
		
		buttonContinue.show();
		buttonHome.show(0.1f);
		
		int bestScore = PrefManager.getZoneScore(GameManager.selectedPlanet, GameManager.selectedZone, GameManager.selectedHardness);
		// The comparison is strict: a score equal to the stored best leaves the badge hidden.
		best.gameObject.SetActive(Score.Instance.score > bestScore);
	}
	
	/// <summary>
	/// Unlike hideMenus, this also sends the background out; the home and selection exits use
	/// hideMenus only, which leaves the background up behind the loading menu.
	/// </summary>
	public void hide(){
		_bgTransition.Leave();
		hideMenus();
	}
	public void hideMenus(){
		_titlePos.delay = 0.0f;
		_titleAlpha.delay = 0.0f;
		_titleTransition.Leave();
		
		stars.hide();
		buttonContinue.hide();
		buttonHome.hide();
		
		PluginScript.Instance.hidePub(0);
	}
	
	
	public void onFinish(GameObject target){
		switch(target.name){
			case "Title":
				// A backward finish means hideMenus has finished, so the screen switches itself
				// off.
				if(_titleTransition.IsPlayed) showBackground();
				else {
					gameObject.SetActive(false);
					PlayerInputs.Instance.forceMouseDown(true);
				}
				break;
			case "Background":
				if(_bgTransition.IsPlayed){
					showMenus();
					TimeHelper.Instance.Pause();
					PluginScript.Instance.showPub(0);
				}
				break;
			case "Button_Home":
				if(target.GetComponent<TransitionWidget>().IsPlayed){
					setActivated(true);
				}
				break;
		}
	}
	
	public void clickHandler(MenuButton button){
		if(!_activated) return;
		switch(button.type){
			case MenuButton.ButtonType.GOODJOB_CONTINUE:
				setActivated(false);
				Squadron.Instance.MainShipController.Shield.deactivate();
				PluginScript.Instance.track("goodjob/continue");
				SoundManager.Instance.PlaySound("sfx_menu_click");
				clearSounds();
				
				// Planet 3, zone 9 ends the in-place chain. Below difficulty 3 the player goes to
				// level selection, where HomeUI.setToEndOut raises the difficulty and resets to
				// planet 1 zone 0. At difficulty 3 the player goes home.
				if(GameManager.selectedPlanet == 3 && GameManager.selectedZone == 9){
					if(GameManager.selectedHardness < 3) returnToSelection();
					else returnToHome();
				} else {
					Director.Instance.NextStage();
					PlayerInputs.Instance.forceMouseDown();
					hide();
				}
				
				break;
			case MenuButton.ButtonType.GOODJOB_HOME:
				setActivated(false);
				PluginScript.Instance.track("goodjob/home");
				SoundManager.Instance.PlaySound("sfx_menu_click");
				returnToHome();
				break;
		}
	}
	public void back(){
		setActivated(false);
		returnToHome();
	}
	
	/// <summary>
	/// Opens input once the stars have arrived, then closes it again if the rating popup is due, so
	/// only the popup takes clicks.
	/// </summary>
	public void testAsk4Rate(){
		if(stars.GetComponent<TransitionWidget>().IsPlayed){
			setActivated(true);
			
			if(PrefManager.showAsk4RateAtGoodJob()){
				setActivated(false);
				Ask4RatePopup.Instance.show();
			}
		}
	}
	
	public void clearSounds(){
		SoundManager.Instance.StopAllCoroutines();
		SoundManager.Instance.StopSoundFadeOut("jingle_goodjob", 0.5f);
		SoundManager.Instance.StopSoundFadeOut("music_endjob", 0.5f);
	}
	private void returnToHome(){
		clearSounds();
		hideMenus();
		PluginScript.Instance.hidePub(0);
		LoadingMenuUI.Instance.show(LoadingUI.NextScene.Home);
	}
	private void returnToSelection(){
		clearSounds();
		hideMenus();
		PluginScript.Instance.hidePub(0);
		LoadingMenuUI.Instance.show(LoadingUI.NextScene.Level);
	}
}
