/*
 * Shows the sign-in popup over the home menu. show refreshes the buttons, then slides the popup
 * and a fader in, and input opens only when the popup's transition finishes forward. Closing
 * reverses both, and the backward finish reactivates the home menu and turns the popup off. The
 * leaderboard and achievement buttons follow the sign-in state, grayed and disabled when signed
 * out.
 */
using UnityEngine;

public class SocialPopup : MonoBehaviour {
	
	public TransitionWidget fader;
	
	public MenuButton buttonClose;
	public MenuButton buttonConnect;
	public MenuButton buttonLeaderboard;
	public MenuButton buttonAchievement;
	
	private bool _activated = false;
	private TransitionWidget _transition;
	
	/// <summary>
	/// Label tints for the leaderboard and achievement buttons in each state.
	/// </summary>
	private readonly Color ENABLED_COLOR = Color.white;
	private readonly Color DISABLED_COLOR = Color.gray;
	
	void Awake () {
		_transition = GetComponent<TransitionWidget>();
		_transition.ResetToBeginning();
		gameObject.SetActive(false);
	}
	
	void Update(){
		if(Input.GetKey(KeyCode.Escape) && _activated){
			SoundManager.Instance.PlaySound("sfx_menu_back");
			back();
		}
	}
	
	void setActivated(bool active){
		_activated = active;
		buttonConnect.setActive(active);
		buttonLeaderboard.setActive(active && PluginScript.Instance.isSignedIn());
		buttonAchievement.setActive(active && PluginScript.Instance.isSignedIn());
		buttonClose.setActive(active);
	}
	
	public void show(){
		gameObject.SetActive(true);
		refresh();
		_transition.ComeIn();
		fader.ComeIn();
	}
	public void hide(){
		_transition.Leave();
		fader.Leave();
	}
	
	public void clickHandler(MenuButton button){
		// Clicks are dropped while the popup is arriving or leaving.
		if(!_activated) return;
		switch(button.type){
			case MenuButton.ButtonType.SOCIAL_CLOSE:
				SoundManager.Instance.PlaySound("sfx_menu_back");
				back();
				break;
			case MenuButton.ButtonType.SOCIAL_CONNECT:
				SoundManager.Instance.PlaySound("sfx_menu_click");
				// Toggles the session: sign-out refreshes as signed out at once, while sign-in
				// refreshes from whatever isSignedIn reports right after the login call.
				if(AndroidPlugin.GameServices.isSignedIn()){
					PluginScript.Instance.GPGSLogout();
					refresh(false);
				} else {
					PluginScript.Instance.GPGSLogin();
					refresh();
				}
				break;
			case MenuButton.ButtonType.SOCIAL_LEADERBOARD:
				SoundManager.Instance.PlaySound("sfx_menu_click");
				PluginScript.Instance.track("home/leaderboard");
				PluginScript.Instance.showLeaderboards();
				break;
			case MenuButton.ButtonType.SOCIAL_ACHIEVEMENTS:
				SoundManager.Instance.PlaySound("sfx_menu_click");
				PluginScript.Instance.track("home/achievements");
				PluginScript.Instance.showAchievements();
				break;
		}
	}
	
	public void onFinish(){
		if(_transition.IsPlayed) setActivated(true);
		else {
			HomeUI.Instance.activate();
			gameObject.SetActive(false);
		}
	}
	
	public void refresh(){
		refresh(PluginScript.Instance.isSignedIn());
	}
	
	/// <summary>
	/// Relabels the connect button and mirrors the state onto the home menu's icon, so both screens
	/// agree.
	/// </summary>
	public void refresh(bool active){
		if(active){
			buttonConnect.GetComponentInChildren<TranslatedLabel>().setLabelRes("res_google_disconnect");
			buttonLeaderboard.label.color = ENABLED_COLOR;
			buttonLeaderboard.setActive(true);
			buttonAchievement.label.color = ENABLED_COLOR;
			buttonAchievement.setActive(true);
		} else {
			buttonConnect.GetComponentInChildren<TranslatedLabel>().setLabelRes("res_google_connect");
			buttonLeaderboard.label.color = DISABLED_COLOR;
			buttonLeaderboard.setActive(false);
			buttonAchievement.label.color = DISABLED_COLOR;
			buttonAchievement.setActive(false);
		}
		HomeUI.Instance.refreshSocial(active);
	}
	
	public void back(){
		// Closing input first keeps a held Escape from calling back again during the leave.
		setActivated(false);
		hide();
	}
}
