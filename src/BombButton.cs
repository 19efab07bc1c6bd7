/*
 * Shows a bomb button in two states, available and used, swapping its sprite and a rotating
 * widget. It starts as used because Awake calls useBomb while the flag is still true. addBomb and
 * useBomb each return early when the flag already matches, and Update spins the widget's shader
 * angle only while the bomb is available.
 */
using UnityEngine;

public class BombButton : MonoBehaviour {
	
	public UIWidget rotationWidget;
	[Range(1, 6)] public float rotationSpeed;
	public TransitionWidget fader;
	
	private UISprite _sprite;
	private UIButton _button;
	private BoxCollider _collider;
	private TransitionWidget _transition;
	
	private bool _available = true;
	
	
	
	void Awake () {
		_sprite = GetComponent<UISprite>();
		_button = GetComponent<UIButton>();
		_collider = GetComponent<BoxCollider>();
		_transition = GetComponent<TransitionWidget>();
		
		useBomb();
	}
	
	void Update(){
		// Uses unscaled time so the spin continues when the time scale is 0; at 2 s with speed 3
		// the angle is -6.
		if(_available && rotationWidget.drawCall)
			rotationWidget.drawCall.dynamicMaterial.SetFloat("_Angle", -Time.unscaledTime * rotationSpeed);
	}
	
	public bool available{
		get { return _available; }
	}
	
	public void setEnabled(bool enabled){
		_collider.enabled = enabled;
		if(enabled) _transition.ComeIn();
		else _transition.Leave();
	}
	
	public void addBomb(){
		addBomb(false);
	}
	public void addBomb(bool anim){
		if(_available) return;
		_available = true;
		
		_sprite.spriteName = "Bomb_Button";
		_button.normalSprite = "Bomb_Button";
		rotationWidget.gameObject.SetActive(true);
		if(anim) fader.ComeIn();
	}
	
	public void useBomb(){
		if(!_available) return;
		_available = false;
		
		_sprite.spriteName = "Bomb_Button_Indisponible";
		_button.normalSprite = "Bomb_Button_Indisponible";
		rotationWidget.gameObject.SetActive(false);
	}
	
	public void setActive(bool b){
		_collider.enabled = b;
	
	
	}
}
