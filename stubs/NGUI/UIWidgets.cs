// Stand-in for the NGUI UI kit (widgets and layout parts): nothing is drawn. Each component keeps
// the state the game sets on it (alpha, depth, text, texture, sprite, clip range, root height,
// button state), UIAnchor keeps its object at its anchor point plus pixelOffset, a UIButton runs
// its onClick list when clicked, and EventDelegate is the scene-wired call those lists hold.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of everything NGUI lays out: has an alpha and knows its parent rect.</summary>
public class UIRect : MonoBehaviour
{
    /// <summary>Opacity, 0 (hidden) to 1 (opaque).</summary>
    public float alpha = 1f;

    /// <summary>The nearest UIRect on an ancestor object (not this one), or null.</summary>
    public UIRect parent
    {
        get
        {
            Transform t = transform.parent;
            while (t != null)
            {
                UIRect rect = t.GetComponent<UIRect>();
                if (rect != null)
                    return rect;
                t = t.parent;
            }
            return null;
        }
    }
}

/// <summary>A drawn element; higher depth draws on top. Hiding it is Behaviour.enabled.</summary>
public class UIWidget : UIRect
{
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
    /// <summary>The sprite shown; setting it swaps the picture.</summary>
    public Sprite nextSprite;
}

/// <summary>A group of widgets; only the part inside clipRange (center x, y, size x, y) shows.</summary>
public class UIPanel : UIRect
{
    public Vector4 clipRange;
}

/// <summary>Top of a UI tree: the screen is manualHeight virtual pixels high.</summary>
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

/// <summary>
/// Holds its object at an anchor point plus pixelOffset (in the UI's local units). The anchor
/// point is where the object stood when the component woke, less the offset it had then.
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;

    private Vector3 _anchorPoint;

    private void Awake()
    {
        Vector3 p = transform.localPosition;
        _anchorPoint = new Vector3(p.x - pixelOffset.x, p.y - pixelOffset.y, p.z);
    }

    private void LateUpdate()
    {
        transform.localPosition = new Vector3(_anchorPoint.x + pixelOffset.x, _anchorPoint.y + pixelOffset.y,
            transform.localPosition.z);
    }
}

/// <summary>
/// A clickable button; isEnabled false marks it as not usable (greyed out), and then a click does
/// nothing. A click runs the calls in onClick, as the scene wired them.
/// </summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}

/// <summary>
/// A call of a public method with no parameters on a script, as a scene holds it in an onClick or
/// onFinished list: the script and the method's name. A destroyed script is not called. A call
/// on no script (an object the scene activates) is kept as it is.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    private readonly Callback _plain;

    public EventDelegate(Callback call)
    {
        target = call.Target as MonoBehaviour;
        methodName = call.Method.Name;
        if (target == null) _plain = call;
    }

    public void Execute()
    {
        if (target != null)
            ((Callback)Delegate.CreateDelegate(typeof(Callback), target, methodName))();
        else if (_plain != null)
            _plain();
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate call in list.ToArray())
            call.Execute();
    }

    /// <summary>Appends a call to a list (how a scene builder wires a button or a tween).</summary>
    public static void Add(List<EventDelegate> list, Callback call)
    {
        list.Add(new EventDelegate(call));
    }
}
