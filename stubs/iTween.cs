// Stands in for the iTween tweening library (MoveTo along a path, Hash, EaseType) and its path component.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeInOutSine
    }

    /// <summary>Builds a Hashtable from key, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            throw new System.ArgumentException("iTween.Hash needs key, value pairs");
        }
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves target along "path" (Vector3[], world points) from its first point to its last at
    /// "speed" units per second, eased by "easetype" (default linear), facing the way it travels
    /// when "orienttopath" is true. Replaces a move already running on target. Does nothing
    /// without a path; with no positive speed or a zero-length path it ends at once.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3[] path = args["path"] as Vector3[];
        if (target == null || path == null || path.Length == 0)
        {
            return;
        }
        float speed = args["speed"] == null ? 0f : System.Convert.ToSingle(args["speed"]);
        EaseType ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
        bool orient = args["orienttopath"] is bool && (bool)args["orienttopath"];

        iTweenMotion motion = target.GetComponent<iTweenMotion>();
        if (motion == null || motion.Finished)
        {
            motion = target.AddComponent<iTweenMotion>();
        }
        motion.Begin((Vector3[])path.Clone(), speed, ease, orient);
    }
}

/// <summary>One running iTween.MoveTo; removes itself when it reaches the end.</summary>
public class iTweenMotion : MonoBehaviour
{
    private Vector3[] points;
    private float length;
    private float duration;
    private float elapsed;
    private iTween.EaseType ease;
    private bool orient;

    public bool Finished { get; private set; }

    public void Begin(Vector3[] path, float speed, iTween.EaseType easeType, bool orientToPath)
    {
        points = path;
        length = 0f;
        for (int i = 0; i + 1 < points.Length; i++)
        {
            length += Vector3.Distance(points[i], points[i + 1]);
        }
        duration = speed > 0f ? length / speed : 0f;
        elapsed = 0f;
        ease = easeType;
        orient = orientToPath;
        Finished = false;
    }

    void Update()
    {
        if (Finished || points == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        if (ease == iTween.EaseType.easeInOutSine)
        {
            t = 0.5f * (1f - Mathf.Cos(Mathf.PI * t));
        }
        if (elapsed >= duration)
        {
            t = 1f;
        }
        PlaceAt(t * length);
        if (t >= 1f)
        {
            transform.position = points[points.Length - 1];
            Finished = true;
            Destroy(this);
        }
    }

    // Puts the object distance units along the path and, if asked, faces it along that segment.
    private void PlaceAt(float distance)
    {
        Vector3 position = points[points.Length - 1];
        Vector3 direction = Vector3.zero;
        for (int i = 0; i + 1 < points.Length; i++)
        {
            Vector3 segment = points[i + 1] - points[i];
            float segmentLength = segment.magnitude;
            if (segmentLength <= 0f)
            {
                continue;
            }
            direction = segment;
            if (distance <= segmentLength)
            {
                position = Vector3.Lerp(points[i], points[i + 1], distance / segmentLength);
                break;
            }
            distance -= segmentLength;
        }
        transform.position = position;
        if (orient && direction.sqrMagnitude > 0f)
        {
            transform.forward = direction.normalized;
        }
    }
}

/// <summary>A named list of world points; iTweenPath.GetPath(name) hands out a copy.</summary>
public class iTweenPath : MonoBehaviour
{
    private static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        if (pathName != null)
        {
            paths[pathName] = this;
        }
    }

    void OnDisable()
    {
        iTweenPath registered;
        if (pathName != null && paths.TryGetValue(pathName, out registered) && registered == this)
        {
            paths.Remove(pathName);
        }
    }

    /// <summary>A copy of the named path's points, or null when no enabled path has that name.</summary>
    public static Vector3[] GetPath(string name)
    {
        iTweenPath path;
        if (name == null || !paths.TryGetValue(name, out path))
        {
            return null;
        }
        return path.nodes.ToArray();
    }
}
