/*
 * Sets the label text before reading its width, then puts the dot left of the label: width 100
 * gives x -56.
 */
using UnityEngine;

public class DotLabel : MonoBehaviour {

	public UISprite dot;
	public TranslatedLabel label;
	public string labelRes;
	
	void Awake(){
		label.setLabelRes(labelRes);
		
		Vector3 pos = dot.transform.localPosition;
		pos.x = -(label.width / 2.0f) - 6.0f;
		dot.transform.localPosition = pos;
	}
}
