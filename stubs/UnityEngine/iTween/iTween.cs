// Stand-in for the iTween plugin: ScaleTo adds an iTween component to the target that moves its
// localScale to the hash's "x"/"y"/"z" (or "scale") over "time" seconds after "delay", on scaled
// time in Update, then removes itself. Every ease type runs linearly.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Vector3 from;
    float? toX, toY, toZ;
    float time = 1f, delay, elapsed;
    bool running;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>()) Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        if (args["scale"] is Vector3 s) { tween.toX = s.x; tween.toY = s.y; tween.toZ = s.z; }
        if (args.Contains("x")) tween.toX = Number(args["x"]);
        if (args.Contains("y")) tween.toY = Number(args["y"]);
        if (args.Contains("z")) tween.toZ = Number(args["z"]);
        if (args.Contains("time")) tween.time = Number(args["time"]);
        if (args.Contains("delay")) tween.delay = Number(args["delay"]);
    }
    static float Number(object value) { return System.Convert.ToSingle(value); }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            running = true;
            from = transform.localScale;
        }
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Vector3 to = new Vector3(toX ?? from.x, toY ?? from.y, toZ ?? from.z);
        transform.localScale = Vector3.Lerp(from, to, t);
        if (t >= 1f) Destroy(this);
    }
}
