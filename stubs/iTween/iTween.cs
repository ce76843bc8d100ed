// Stand-in for the iTween tween library: RotateTo with "rotation" or any of "x" "y" "z", "time",
// "easetype" and "oncomplete", which is sent to the object by name when the tween ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear, easeInCubic, easeInQuint
    }

    private Vector3 from, change;
    private float time = 1, elapsed;
    private string ease = nameof(EaseType.linear), oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>Turns the object's Euler angles the shortest way round to the target ones.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.eulerAngles;
        Vector3 to = args.ContainsKey("rotation") ? (Vector3)args["rotation"] :
            new Vector3(Angle(args, "x", from.x), Angle(args, "y", from.y), Angle(args, "z", from.z));
        iTween tween = target.AddComponent<iTween>();
        tween.from = from;
        tween.change = new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : tween.time;
        tween.ease = (string)args["easetype"] ?? tween.ease;
        tween.oncomplete = (string)args["oncomplete"];
    }

    private static float Angle(Hashtable args, string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;

    private static float Shortest(float degrees) => ((degrees % 360) + 540) % 360 - 180;

    protected void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / time);
        transform.eulerAngles = from + change * LeanTween.Ease(ease, t);
        if (t >= 1)
        {
            Destroy(this);
            if (oncomplete != null)
            {
                gameObject.SendMessage(oncomplete);
            }
        }
    }
}
