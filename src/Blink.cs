using System.Collections;
using UnityEngine;

// Shows a colour on an element for a while, then gives it back its own.
public class Blink
{
	private readonly IColoredElement _element;
	private readonly float _duration;
	private readonly Color _color;

	private Color _own_color;
	private float _end_time;
	private bool _blinking;

	public Blink(IColoredElement p_element, float p_duration, Color p_color)
	{
		_element = p_element;
		_duration = p_duration;
		_color = p_color;
	}

	public void PerformBlink()
	{
		// A blink during a blink lasts longer and keeps the colour from before the first.
		_end_time = Time.time + _duration;
		if (_blinking) return;
		_blinking = true;
		_own_color = _element.GetColor();
		_element.SetColor(_color);
		((MonoBehaviour)_element).StartCoroutine(waitEnd());
	}

	private IEnumerator waitEnd()
	{
		while (_blinking && Time.time < _end_time) yield return null;
		Dispose();
	}

	public void Dispose()
	{
		if (_blinking) _element.SetColor(_own_color);
		_blinking = false;
	}
}
