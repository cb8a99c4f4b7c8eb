// Stand-in for the iTween animation library: each call adds an iTween component to the target that
// moves or turns it in its Update on scaled time (Time.deltaTime), eased, ends exactly on the end
// value, sends `oncomplete` to the target and removes itself. Keys read: x, y, z, amount, time,
// speed, easetype, islocal, looptype ("pingPong"), oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeInCubic,
        easeInOutCubic,
        easeInOutQuart,
        easeOutExpo,
        easeOutBounce
    }

    private enum Kind { Move, Rotate, Shake }

    // iTween's own default curve when no easetype is given.
    private const EaseType DefaultEase = EaseType.easeOutExpo;
    // Used when neither time nor speed is given.
    private const float DefaultTime = 1f;

    private bool _ready;       // set up by a static call (a copied component is not)
    private bool _stopped;     // finished or replaced; waiting for Destroy
    private bool _paused;
    private Kind _kind;
    private bool _isLocal;
    private Vector3 _from;     // position or euler angles at the start (shake: start rotation)
    private Vector3 _to;       // end value (shake: the amount in degrees)
    private float _time;
    private float _elapsed;
    private EaseType _ease;
    private bool _pingPong;
    private bool _backward;    // ping-pong leg heading back to _from
    private string _onComplete;

    // ---- public calls ----

    /// <summary>Builds a Hashtable from key, value, key, value, ...</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        if (args.Length % 2 != 0)
            Debug.Log("iTween.Hash: odd number of arguments, the last one is ignored");
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves to the given x, y, z (axes not given keep their value).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null)
            return;
        bool isLocal = GetBool(args, "islocal");
        Vector3 from = GetPosition(target.transform, isLocal);
        Vector3 to = ReadAxes(args, from);
        Launch(target, args, Kind.Move, isLocal, from, to, Vector3.Distance(from, to));
    }

    /// <summary>Moves by the given x, y, z from where the object stands.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        if (target == null)
            return;
        bool isLocal = GetBool(args, "islocal");
        Vector3 from = GetPosition(target.transform, isLocal);
        Vector3 by = ReadAxes(args, Vector3.zero);
        Launch(target, args, Kind.Move, isLocal, from, from + by, by.magnitude);
    }

    /// <summary>Turns to the given angles in degrees, the shortest way round on each axis.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        if (target == null)
            return;
        bool isLocal = GetBool(args, "islocal");
        Vector3 from = GetAngles(target.transform, isLocal);
        Vector3 goal = ReadAxes(args, from);
        Vector3 delta = new Vector3(Mathf.DeltaAngle(from.x, goal.x), Mathf.DeltaAngle(from.y, goal.y),
            Mathf.DeltaAngle(from.z, goal.z));
        Launch(target, args, Kind.Rotate, isLocal, from, from + delta, delta.magnitude);
    }

    /// <summary>Turns by the given amounts in whole turns (1 = 360 degrees).</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        if (target == null)
            return;
        bool isLocal = GetBool(args, "islocal");
        Vector3 from = GetAngles(target.transform, isLocal);
        Vector3 delta = ReadAxes(args, Vector3.zero) * 360f;
        Launch(target, args, Kind.Rotate, isLocal, from, from + delta, delta.magnitude);
    }

    /// <summary>Shakes the rotation by random offsets up to `amount` degrees, fading out over `time`.</summary>
    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        if (target == null)
            return;
        bool isLocal = GetBool(args, "islocal");
        object value;
        Vector3 amount = TryGet(args, "amount", out value) && value is Vector3 ? (Vector3)value : ReadAxes(args, Vector3.zero);
        // A shake already running puts the object back first, so the new one starts from rest.
        StopKind(target, Kind.Shake);
        Launch(target, args, Kind.Shake, isLocal, GetAngles(target.transform, isLocal), amount, amount.magnitude);
    }

    /// <summary>Holds every tween on the object where it is.</summary>
    public static void Pause(GameObject target)
    {
        SetPaused(target, true);
    }

    /// <summary>Lets every held tween on the object go on.</summary>
    public static void Resume(GameObject target)
    {
        SetPaused(target, false);
    }

    // ---- the running tween ----

    private void Update()
    {
        if (!_ready)
        {
            // A copy made by Instantiate carries none of the tween's setup: drop it.
            Stop();
            return;
        }
        if (_stopped || _paused)
            return;

        _elapsed += Time.deltaTime;
        if (_elapsed < _time)
        {
            Apply(_elapsed / _time);
            return;
        }

        if (_pingPong && _time > 0f)
        {
            // End of a leg: land on its end exactly and head the other way.
            Apply(1f);
            _elapsed -= _time;
            _backward = !_backward;
            return;
        }

        // Stopped before the message, so a tween started by the handler does not meet this one.
        GameObject target = gameObject;
        Apply(1f);
        Stop();
        if (!string.IsNullOrEmpty(_onComplete))
            target.SendMessage(_onComplete);
    }

    // Progress p of the current leg, 0 to 1.
    private void Apply(float p)
    {
        Transform t = transform;
        if (_kind == Kind.Shake)
        {
            Vector3 angles = _from;
            if (p < 1f)
            {
                float fade = 1f - p;
                angles += new Vector3(UnityEngine.Random.Range(-_to.x, _to.x), UnityEngine.Random.Range(-_to.y, _to.y),
                    UnityEngine.Random.Range(-_to.z, _to.z)) * fade;
            }
            SetAngles(t, angles);
            return;
        }

        float e = Ease(_ease, _backward ? 1f - p : p);
        Vector3 value = p >= 1f ? (_backward ? _from : _to) : Vector3.LerpUnclamped(_from, _to, e);
        if (_kind == Kind.Move)
        {
            if (_isLocal)
                t.localPosition = value;
            else
                t.position = value;
        }
        else
        {
            SetAngles(t, value);
        }
    }

    private void Stop()
    {
        if (_stopped)
            return;
        _stopped = true;
        Destroy(this);
    }

    private void SetAngles(Transform t, Vector3 angles)
    {
        if (_isLocal)
            t.localEulerAngles = angles;
        else
            t.eulerAngles = angles;
    }

    // ---- helpers ----

    private static void Launch(GameObject target, Hashtable args, Kind kind, bool isLocal, Vector3 from, Vector3 to,
        float distance)
    {
        StopKind(target, kind);

        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._isLocal = isLocal;
        tween._from = from;
        tween._to = to;
        tween._ease = ReadEase(args);

        object value;
        if (TryGet(args, "time", out value))
            tween._time = Convert.ToSingle(value);
        else if (kind != Kind.Shake && TryGet(args, "speed", out value) && Convert.ToSingle(value) > 0f)
            tween._time = distance / Convert.ToSingle(value);
        else
            tween._time = DefaultTime;

        tween._pingPong = kind != Kind.Shake && TryGet(args, "looptype", out value) && value != null
            && string.Equals(value.ToString(), "pingPong", StringComparison.OrdinalIgnoreCase);
        tween._onComplete = TryGet(args, "oncomplete", out value) && value != null ? value.ToString() : null;
        tween._ready = true;
    }

    // A new tween replaces the object's running ones of the same kind.
    private static void StopKind(GameObject target, Kind kind)
    {
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other == null || !other._ready || other._stopped || other._kind != kind)
                continue;
            if (kind == Kind.Shake)
                other.SetAngles(other.transform, other._from);
            other.Stop();
        }
    }

    private static void SetPaused(GameObject target, bool paused)
    {
        if (target == null)
            return;
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween != null)
                tween._paused = paused;
        }
    }

    private static Vector3 GetPosition(Transform t, bool isLocal)
    {
        return isLocal ? t.localPosition : t.position;
    }

    private static Vector3 GetAngles(Transform t, bool isLocal)
    {
        return isLocal ? t.localEulerAngles : t.eulerAngles;
    }

    // x, y, z from the args; an axis not given keeps its value in `start`.
    private static Vector3 ReadAxes(Hashtable args, Vector3 start)
    {
        object value;
        if (TryGet(args, "x", out value))
            start.x = Convert.ToSingle(value);
        if (TryGet(args, "y", out value))
            start.y = Convert.ToSingle(value);
        if (TryGet(args, "z", out value))
            start.z = Convert.ToSingle(value);
        return start;
    }

    private static bool GetBool(Hashtable args, string key)
    {
        object value;
        return TryGet(args, key, out value) && value != null && Convert.ToBoolean(value);
    }

    // "easetype" or "easeType": an EaseType or its name.
    private static EaseType ReadEase(Hashtable args)
    {
        object value;
        if (!TryGet(args, "easetype", out value) || value == null)
            return DefaultEase;
        if (value is EaseType)
            return (EaseType)value;
        EaseType ease;
        if (Enum.TryParse(value.ToString(), true, out ease))
            return ease;
        Debug.Log("iTween: unknown easetype " + value + ", using " + DefaultEase);
        return DefaultEase;
    }

    // Looks a key up ignoring case, as the callers spell "easetype" both ways.
    private static bool TryGet(Hashtable args, string key, out object value)
    {
        value = null;
        if (args == null)
            return false;
        foreach (DictionaryEntry entry in args)
        {
            string name = entry.Key as string;
            if (name != null && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
            {
                value = entry.Value;
                return true;
            }
        }
        return false;
    }

    // Eased progress for t in 0..1.
    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
            case EaseType.easeInOutQuart:
                return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeOutBounce:
                return Bounce(t);
            default:
                return t;
        }
    }

    // Falls to 1 and bounces three times, each bounce smaller.
    private static float Bounce(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f)
            return k * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return k * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return k * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }
}
