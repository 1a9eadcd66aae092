// Stand-in for the NGUI interface library (global namespace), written from the game's callers:
// widgets, labels and sprites hold what the game sets; UIEventListener turns the host's taps
// (OnPress/OnClick/OnDoubleClick/OnHover messages) into its delegates; progress bars, the popup
// list with onChange, and tweens that run over their duration. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline
    }

    public string text = "";
    public UIFont font;
    public int spacingX;
    public int fontSize = 16;
    public Effect effectStyle;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnDoubleClick()
    {
        if (onDoubleClick != null) onDoubleClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    void OnHover(bool isOver)
    {
        if (onHover != null) onHover(gameObject, isOver);
    }
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
            del.callback();
    }
}

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    private float _value = 1f;

    public float value
    {
        get { return _value; }
        set
        {
            _value = Mathf.Clamp01(value);
            if (foregroundWidget is UISprite sprite) sprite.fillAmount = _value;
        }
    }
}

public class UIScrollBar : UIProgressBar
{
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string _value = "";

    /// <summary>Setting a new value fires onChange with current set to this list.</summary>
    public string value
    {
        get { return _value; }
        set
        {
            if (_value == value) return;
            _value = value;
            UIPopupList previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }

    /// <summary>A tap opens the list and picks the item after the current one (nothing is drawn).</summary>
    void OnClick()
    {
        if (items.Count > 0) value = items[(items.IndexOf(value) + 1) % items.Count];
    }
}

/// <summary>Runs from its start to its end value over duration, then stops.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    private float factor;
    private bool forward = true;

    public float tweenFactor
    {
        get { return factor; }
    }

    public void Play(bool playForward)
    {
        forward = playForward;
        enabled = true;
    }

    public void Play()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    void Update()
    {
        float step = (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / Math.Max(duration, 0.0001f);
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        Sample(factor);
        // The tween always plays once and then stops, whereas NGUI's UITweener also offers a start
        // delay, loop and ping-pong styles, an easing curve and onFinished callbacks.
        if (forward ? factor >= 1f : factor <= 0f) enabled = false;
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void Sample(float f)
    {
        // Only the world position follows the two transforms, whereas NGUI's TweenTransform also
        // blends rotation and scale.
        if (from != null && to != null) transform.position = Vector3.Lerp(from.position, to.position, f);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color color
    {
        // Only a UIWidget on the same object is tinted, and here a missing widget throws, whereas
        // NGUI's TweenColor can also tint a light, a material or a sprite renderer.
        get { return GetComponent<UIWidget>().color; }
        set { GetComponent<UIWidget>().color = value; }
    }

    protected override void Sample(float f)
    {
        color = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f), Mathf.Lerp(from.b, to.b, f), Mathf.Lerp(from.a, to.a, f));
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { return GetComponent<UIWidget>().alpha; }
        set { GetComponent<UIWidget>().alpha = value; }
    }

    protected override void Sample(float f)
    {
        value = Mathf.Lerp(from, to, f);
    }
}

public static class NGUITools
{
    /// <summary>Both bounds included.</summary>
    public static int RandomRange(int min, int max)
    {
        return min == max ? min : UnityEngine.Random.Range(min, max + 1);
    }
}
