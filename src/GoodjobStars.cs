/*
 * Lights the first value stars in order and slides the row in or out; it starts reset to the
 * beginning of its transition, and value 2 lights stars 0 and 1.
 */
using UnityEngine;

public class GoodjobStars : MonoBehaviour {
	
	public LevelStar[] stars;
	
	private int _value;
	private TransitionWidget _transition;
	
	void Awake(){
		_transition = GetComponent<TransitionWidget>();
		_transition.ResetToBeginning();
	}
	
	public int value{
		get { return _value; }
		set {
			_value = value;
			for(int i = 0; i < stars.Length; i++){
				// Lights as many stars as the assigned value.
				stars[i].setActive( i < _value);
			}
		}
	}
	
	
	public void show(){
		_transition.ComeIn();
	}
	public void hide(){
		_transition.Leave();
	}
}
