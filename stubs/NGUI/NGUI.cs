// Stand-in for the NGUI library: widgets, buttons, event delegates and tweens. Nothing is drawn;
// a widget only keeps what it would show.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
	public Color color = Color.white;
	public virtual int width { get; set; } = 100;
	// Null until the widget has been through a frame, as if rendered.
	public UIDrawCall drawCall;

	void Update() { if (drawCall == null) drawCall = new UIDrawCall(); }
}

public class UIDrawCall : UnityEngine.Object
{
	public readonly Material dynamicMaterial = new Material();
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
	// The width follows the text, 10 units a character.
	public override int width { get { return text.Length * 10; } }
}

// A tap sends the OnClick message, which runs the onClick list.
public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick); }
}

public class EventDelegate
{
	private readonly System.Action _callback;
	public EventDelegate(System.Action callback) { _callback = callback; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d._callback();
	}
}

// Plays forwards or backwards after its delay, on unscaled time, then runs onFinished.
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float _factor, _wait;
	private int _direction;
	private bool _playing;

	// Where the tween stands, from its beginning (0) to its end (1).
	public float tweenFactor
	{
		get { return _factor; }
		set { _factor = Mathf.Clamp01(value); OnUpdate(_factor); }
	}

	public void Play(bool forward)
	{
		_direction = forward ? 1 : -1;
		_wait = delay;
		_playing = true;
	}

	void Update()
	{
		if (!_playing || (_wait -= Time.unscaledDeltaTime) > 0) return;
		tweenFactor += duration > 0 ? _direction * Time.unscaledDeltaTime / duration : _direction;
		if (_factor != (_direction > 0 ? 1 : 0)) return;
		_playing = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from, to = 1;
	protected override void OnUpdate(float factor) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor); }
}
