/*
 * Shows one star of a level as lit or unlit by swapping its sprite.
 */
using UnityEngine;

public class LevelStar : MonoBehaviour
{
	public void setActive(bool active) { GetComponent<UISprite>().spriteName = active ? "Star_On" : "Star_Off"; }
}
