// Stand-in for the tween plug-in: MoveTo, RotateTo and ShakePosition add a tween component to the object that runs in
// the engine's frame loop; MoveUpdate and RotateUpdate step the object toward a target at each call.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        linear
    }

    private enum Kind
    {
        Move,
        Rotate,
        Shake
    }

    private const float DefaultTime = 1f;
    private const EaseType DefaultEase = EaseType.easeOutExpo;
    // MoveUpdate and RotateUpdate ease toward the goal: a call covers 1 - e^(-deltaTime / (time * UpdateShare)) of
    // the remaining way, so it never lands on the goal within one frame and the goal is near after about "time".
    private const float UpdateShare = 0.1f;
    // Closer than this, an update step lands on the target exactly.
    private const float ArriveDistance = 0.001f;

    private static long launched;

    private long order;
    private Kind kind;
    private Hashtable args;
    private bool stopped;
    private bool started;
    private float duration;
    private float elapsed;
    private EaseType ease;
    private bool isLocal;
    private Vector3 from;
    private Vector3 to;

    // ---- building the arguments ----

    // Pairs of name and value; names are lower-cased, so "easeType" and "easetype" are the same.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[Key(args[i])] = args[i + 1];
        }
        return table;
    }

    private static object Key(object key)
    {
        string text = key as string;
        return text != null ? text.ToLowerInvariant() : key;
    }

    private static Hashtable Clean(Hashtable args)
    {
        Hashtable table = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            table[Key(entry.Key)] = entry.Value;
        }
        return table;
    }

    // ---- moving ----

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        MoveUpdate(target, Hash("position", position, "time", time));
    }

    // One step toward the target; meant to be called every frame.
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        UpdateStep(target, Kind.Move, args);
    }

    // ---- rotating ----

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("rotation", rotation, "time", time));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, args);
    }

    public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
    {
        RotateUpdate(target, Hash("rotation", rotation, "time", time));
    }

    // One step toward the target angles; meant to be called every frame.
    public static void RotateUpdate(GameObject target, Hashtable args)
    {
        UpdateStep(target, Kind.Rotate, args);
    }

    // ---- shaking ----

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        ShakePosition(target, Hash("amount", amount, "time", time));
    }

    // Shakes the object around its local position by up to "amount" (or "x", "y", "z"), less and less over
    // "time", and puts it back where it was.
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Shake, args);
    }

    // ---- stopping ----

    // Ends every tween running on the object: a move or turn stays where it is now, a shake puts the object back.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.End();
        }
    }

    // ---- the tween component ----

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        args = Clean(args);
        iTween tween = target.AddComponent<iTween>();
        tween.order = ++launched;
        tween.kind = kind;
        tween.args = args;
        tween.ease = GetEase(args);
        tween.isLocal = kind == Kind.Shake || GetBool(args, "islocal");
    }

    private void End()
    {
        if (stopped)
        {
            return;
        }
        stopped = true;
        if (kind == Kind.Shake && started)
        {
            transform.localPosition = from;
        }
        enabled = false;
        Destroy(this);
    }

    private void Update()
    {
        if (stopped || args == null)
        {
            return;
        }
        if (!started)
        {
            Begin();
        }
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            Complete();
        }
    }

    private void Begin()
    {
        started = true;
        // A tween replaces the ones of the same kind launched before it, once it starts (so a
        // move launched every frame still moves).
        foreach (iTween older in GetComponents<iTween>())
        {
            if (older.kind == kind && older.order < order)
            {
                older.End();
            }
        }
        duration = GetFloat(args, "time", DefaultTime);
        switch (kind)
        {
            case Kind.Move:
            case Kind.Rotate:
                from = Current(transform, kind, isLocal);
                to = Goal(args, kind, from);
                break;
            case Kind.Shake:
                from = transform.localPosition;
                to = args["amount"] is Vector3 ? (Vector3)args["amount"] : Vector3.zero;
                to = new Vector3(GetFloat(args, "x", to.x), GetFloat(args, "y", to.y), GetFloat(args, "z", to.z));
                break;
        }
        if (args.ContainsKey("speed") && kind != Kind.Shake)
        {
            float speed = GetFloat(args, "speed", 0f);
            duration = speed > 0f ? Distance(from, to) / speed : 0f;
        }
    }

    private void Apply(float t)
    {
        switch (kind)
        {
            case Kind.Move:
            case Kind.Rotate:
                Put(transform, kind, isLocal, Blend(from, to, Ease(ease, t)), args);
                break;
            case Kind.Shake:
                if (t >= 1f)
                {
                    transform.localPosition = from;
                }
                else
                {
                    float left = 1f - t;
                    transform.localPosition = new Vector3(
                        from.x + to.x * left * UnityEngine.Random.Range(-1f, 1f),
                        from.y + to.y * left * UnityEngine.Random.Range(-1f, 1f),
                        from.z + to.z * left * UnityEngine.Random.Range(-1f, 1f));
                }
                break;
        }
    }

    private void Complete()
    {
        End();
        string method = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        gameObject.SendMessage(method);
    }

    // ---- helpers ----

    // An update call of a move or turn: one step from where the object is toward the goal.
    private static void UpdateStep(GameObject target, Kind kind, Hashtable args)
    {
        args = Clean(args);
        Transform transform = target.transform;
        bool local = GetBool(args, "islocal");
        Vector3 current = Current(transform, kind, local);
        Vector3 goal = Goal(args, kind, current);
        Put(transform, kind, local, Step(current, goal, GetFloat(args, "time", DefaultTime)), args);
    }

    // Where the object is: its position for a move, its angles for a turn.
    private static Vector3 Current(Transform transform, Kind kind, bool local)
    {
        if (kind == Kind.Move)
        {
            return local ? transform.localPosition : transform.position;
        }
        return local ? transform.localEulerAngles : transform.eulerAngles;
    }

    // "position" for a move or "rotation" for a turn (else where the object is), with "x", "y" and "z" put in its
    // place where given; a turn's goal angles are taken within half a turn of the current angles.
    private static Vector3 Goal(Hashtable args, Kind kind, Vector3 current)
    {
        Vector3 goal = current;
        object target = args[kind == Kind.Move ? "position" : "rotation"];
        if (target is Vector3)
        {
            goal = (Vector3)target;
        }
        goal = new Vector3(GetFloat(args, "x", goal.x), GetFloat(args, "y", goal.y), GetFloat(args, "z", goal.z));
        return kind == Kind.Move ? goal : NearAngles(current, goal);
    }

    // Puts the object at the position (then turns it toward "looktarget") for a move, at the angles for a turn.
    private static void Put(Transform transform, Kind kind, bool local, Vector3 value, Hashtable args)
    {
        if (kind == Kind.Move)
        {
            if (local)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
            Look(transform, args);
        }
        else if (local)
        {
            transform.localEulerAngles = value;
        }
        else
        {
            transform.eulerAngles = value;
        }
    }

    // Turns the object toward "looktarget" (a point), if given.
    private static void Look(Transform transform, Hashtable args)
    {
        object lookTarget = args["looktarget"];
        if (lookTarget is Vector3)
        {
            transform.LookAt((Vector3)lookTarget);
        }
    }

    // A step of an update call: a share of the remaining way that grows with the frame time and shrinks with "time".
    private static Vector3 Step(Vector3 current, Vector3 goal, float time)
    {
        float share = time > 0f ? 1f - (float)Math.Exp(-Time.deltaTime / (time * UpdateShare)) : 1f;
        Vector3 next = Blend(current, goal, share);
        if (Distance(next, goal) < ArriveDistance)
        {
            return goal;
        }
        return next;
    }

    // The goal angles moved by whole turns so that each lies within half a turn of the current angles.
    private static Vector3 NearAngles(Vector3 current, Vector3 goal)
    {
        return new Vector3(
            current.x + DeltaAngle(current.x, goal.x),
            current.y + DeltaAngle(current.y, goal.y),
            current.z + DeltaAngle(current.z, goal.z));
    }

    private static float DeltaAngle(float current, float target)
    {
        float delta = (target - current) % 360f;
        if (delta > 180f)
        {
            delta -= 360f;
        }
        else if (delta < -180f)
        {
            delta += 360f;
        }
        return delta;
    }

    private static Vector3 Blend(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    private static float Distance(Vector3 a, Vector3 b)
    {
        float x = b.x - a.x;
        float y = b.y - a.y;
        float z = b.z - a.z;
        return (float)Math.Sqrt(x * x + y * y + z * z);
    }

    private static float GetFloat(Hashtable args, string key, float fallback)
    {
        object value = args[key];
        if (value == null)
        {
            return fallback;
        }
        return Convert.ToSingle(value);
    }

    private static bool GetBool(Hashtable args, string key)
    {
        object value = args[key];
        return value is bool && (bool)value;
    }

    private static EaseType GetEase(Hashtable args)
    {
        object value = args["easetype"];
        if (value is EaseType)
        {
            return (EaseType)value;
        }
        EaseType parsed;
        string name = value as string;
        if (name != null && Enum.TryParse(name, true, out parsed))
        {
            return parsed;
        }
        return DefaultEase;
    }

    // The eased share (0 at the start, 1 at the end) for the time share t.
    private static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        }
        return t;
    }
}
