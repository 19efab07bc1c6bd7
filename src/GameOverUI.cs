/*
 * Runs the game-over screen as a chain of transitions. showGameOver fades the title in after 3 s,
 * the title's finish shows the background, and the background's finish freezes the game and shows
 * the buttons, which open input once their own transition ends. onFinish drives every step by
 * switching on the name of the finished object and on whether its transition ran forward or
 * backward. Retry and Home both close input first; Retry restarts only after the retry button has
 * finished leaving, while Home hands off to the loading menu.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {
	#region Singleton pattern
	private static GameOverUI _instance = null;
	public static GameOverUI Instance {
		get { return _instance; }
	}
	#endregion
	
	public GameObject background;
	public GameObject title;
	public GameObject particles;
	public MenuButton buttonRetry;
	public MenuButton buttonHome;
	public Material[] particlesMat;
	
	private bool _activated = false;
	/// <summary>
	/// While true, Update copies the background widget's alpha to every particle material so the
	/// particles fade with it.
	/// </summary>
	private bool _fading = false;
	/// <summary>
	/// Set to "retry" by the retry click and read when the retry button finishes leaving; it is
	/// cleared there so the restart runs once.
	/// </summary>
	private string _selected;
	
	private TweenPosition _titlePos;
	private TweenAlpha _titleAlpha;
	private TransitionWidget _titleTransition;
	private TransitionWidget _bgTransition;
	private UIWidget _bgWidget;
	
	
	/* Méthodes parentales */
	void Awake() {
		_instance = this;
		
		_titlePos = title.GetComponent<TweenPosition>();
		_titleAlpha = title.GetComponent<TweenAlpha>();
		_titleTransition = title.GetComponent<TransitionWidget>();
		_bgTransition = background.GetComponent<TransitionWidget>();
		_bgWidget = background.GetComponent<UIWidget>();
		
		gameObject.SetActive(false);
		background.gameObject.SetActive(false);
		
		title.GetComponent<UILabel>().alpha = 0.0f;
	}
	
	void Update(){
		if(_fading) setParticlesAlpha(_bgWidget.alpha);
		
		// GetKey fires every frame while held; back() deactivates the screen, so a held key acts
		// once.
		if(Input.GetKey(KeyCode.Escape) && _activated){
			PluginScript.Instance.track("badjob/back");
			SoundManager.Instance.PlaySound("sfx_menu_back");
			back();
		}
	}
	
	public void setActivated(bool active){
		_activated = active;
		buttonRetry.setActive(active);
		buttonHome.setActive(active);
	}
	
	/* Méthodes relatives à animations */
	public void showGameOver(){
		gameObject.SetActive(true);
		_titlePos.delay = 3.0f;
		_titleAlpha.delay = 3.0f;
		_titleTransition.ComeIn();
		Director.Instance.isGameEnded = true;
		SoundManager.Instance.PlayMusic("music_gameover");
	}
	public void showBackground(){
		// Zeroes particle alpha before the particles are enabled so they do not appear at full
		// strength ahead of the background fade.
		setParticlesAlpha(0.0f);
		
		background.gameObject.SetActive(true);
		_bgTransition.ComeIn();
		particles.SetActive(true);
		_fading = true;
	}
	public void showMenus(){
		buttonRetry.show();
		buttonHome.show(0.1f);
	}
	
	public void hide(){
		_titlePos.delay = 0.0f;
		_titleAlpha.delay = 0.0f;
		_titleTransition.Leave();
		
		buttonRetry.hide();
		buttonHome.hide();
	}
	
	private void back(){
		setActivated(false);
		PluginScript.Instance.hidePub(1);
		returnToHome();
	}
	
	public void onFinish(GameObject target){
		switch(target.name){
			case "Title":
				// A forward finish means the title has arrived; a backward finish means hide() has
				// finished, so the screen turns itself off.
				if(_titleTransition.IsPlayed) showBackground();
				else {
					gameObject.SetActive(false);
					PlayerInputs.Instance.forceMouseDown(true);
					particles.SetActive(false);
				}
				break;
			case "GameOverBG":
				if(_bgTransition.IsPlayed){
					_fading = false;
					MusicSource.Instance.StopMusics();
					Director.Instance.FreezeGame();
					Squadron.Instance.clearScreen();
					Game.Instance.visible = false;
					showMenus();
					PluginScript.Instance.showPub(1);
				}
				break;
			case "Button_Retry":
				// A backward finish is the button leaving after hide(); a forward finish means the
				// buttons are in place and input can open.
				if(!target.GetComponent<TransitionWidget>().IsPlayed){
					if(_selected == "retry")
					{
						_selected = null;
						_bgTransition.Leave();
						Game.Instance.visible = true;
						// Restarts particle fading so the particles follow the background as it
						// leaves.
						_fading = true;
						Director.Instance.UnfreezeGame();
						Director.Instance.RestartGame();
					}
				} else setActivated(true);
				break;
		}
	}
	
	public void clickHandler(MenuButton button){
		// Ignores clicks until the buttons have finished arriving, and each branch closes input
		// again so a second tap does nothing.
		if(!_activated) return;
		switch(button.type){
			case MenuButton.ButtonType.GAMEOVER_RETRY:
				setActivated(false);
				PluginScript.Instance.track("badjob/retry");
				SoundManager.Instance.PlaySound("sfx_menu_click");
				SoundManager.Instance.StopSoundFadeOut("music_gameover", 0.5f);
				hide();
				PlayerInputs.Instance.forceMouseDown();
				_selected = "retry";
				PluginScript.Instance.hidePub(1);
				break;
			case MenuButton.ButtonType.GAMEOVER_HOME:
				setActivated(false);
				PluginScript.Instance.track("badjob/home");
				SoundManager.Instance.PlaySound("sfx_menu_click");
				SoundManager.Instance.StopSoundFadeOut("music_gameover", 0.5f);
				PluginScript.Instance.hidePub(1);
				returnToHome();
				break;
		}
	}
	
	private void returnToHome(){
		hide();
		LoadingMenuUI.Instance.show(LoadingUI.NextScene.Home);
	}
	
	private void setParticlesAlpha(float alpha){
		for(int i = 0; i < particlesMat.Length; i++){
			particlesMat[i].SetFloat("_Alpha", alpha);
		}
	}
}
