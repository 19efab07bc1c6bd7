/*
 * Lets Blink read an element's colour, show another, then restore it.
 */
using UnityEngine;

public interface IColoredElement
{
	void SetColor(Color p_color);
	Color GetColor();
}
