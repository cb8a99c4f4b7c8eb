// Stand-in for NGUI's tweens (UITweener with TweenPosition, TweenScale, TweenRotation, TweenAlpha):
// while enabled, a tweener moves one value of its object linearly from `from` to `to` over
// `duration` seconds (after `delay`), then disables itself and runs the calls in onFinished;
// PlayReverse runs it back to `from`.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>Seconds from one end to the other.</summary>
    public float duration = 1f;
    /// <summary>Seconds to wait, once started, before the value moves.</summary>
    public float delay;
    /// <summary>Run on real time (Time.unscaledDeltaTime), so it also plays while the game is paused.</summary>
    public bool ignoreTimeScale = true;
    /// <summary>Calls run each time the tween reaches its end, as the scene wired them.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _factor;   // 0 at from, 1 at to
    private bool _reverse;   // heading back to from
    private bool _started;   // the delay of the current run has been counted in
    private float _delayLeft;

    /// <summary>Enables the tween and runs it toward `to` from where it stands.</summary>
    public void PlayForward()
    {
        Play(false);
    }

    /// <summary>Enables the tween and runs it back toward `from` from where it stands.</summary>
    public void PlayReverse()
    {
        Play(true);
    }

    /// <summary>Goes back to the start of the current direction and applies that value.</summary>
    public void ResetToBeginning()
    {
        _factor = _reverse ? 1f : 0f;
        _started = false;
        Apply(_factor);
    }

    /// <summary>Makes the object's current value the `from` end.</summary>
    public void SetStartToCurrentValue()
    {
        CaptureFrom();
    }

    private void Play(bool reverse)
    {
        _reverse = reverse;
        if (!enabled)
            _started = false;   // a fresh run waits its delay again
        enabled = true;
    }

    protected void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!_started)
        {
            _started = true;
            _delayLeft = delay;
        }
        if (_delayLeft > 0f)
        {
            _delayLeft -= dt;
            if (_delayLeft > 0f)
                return;
            dt = -_delayLeft;   // the part of this frame after the delay
            _delayLeft = 0f;
        }

        float step = duration > 0f ? dt / duration : 1f;
        _factor = Mathf.Clamp01(_factor + (_reverse ? -step : step));
        Apply(_factor);
        if (_reverse ? _factor <= 0f : _factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>Sets the object's value for a factor (0 = from, 1 = to).</summary>
    protected abstract void Apply(float factor);

    /// <summary>Copies the object's current value into `from`.</summary>
    protected abstract void CaptureFrom();
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor)
    {
        transform.localPosition = Vector3.LerpUnclamped(from, to, factor);
    }

    protected override void CaptureFrom()
    {
        from = transform.localPosition;
    }
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float factor)
    {
        transform.localScale = Vector3.LerpUnclamped(from, to, factor);
    }

    protected override void CaptureFrom()
    {
        from = transform.localScale;
    }
}

/// <summary>Tweens transform.localEulerAngles (each angle moves linearly, no wrapping).</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor)
    {
        transform.localEulerAngles = Vector3.LerpUnclamped(from, to, factor);
    }

    protected override void CaptureFrom()
    {
        from = transform.localEulerAngles;
    }
}

/// <summary>Tweens the alpha of the UIRect (widget or panel) on the same object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
            rect.alpha = Mathf.LerpUnclamped(from, to, factor);
    }

    protected override void CaptureFrom()
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
            from = rect.alpha;
    }
}
