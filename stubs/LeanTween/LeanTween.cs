// Stand-in for the LeanTween tween library: moveLocalY, value, scale and cancel, with the options
// "delay" and "ease", advanced each frame on the simulated clock by a hidden driver object.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear, easeInQuad, easeOutQuad, easeInCubic, easeOutCubic, easeOutQuart, easeOutQuint
}

public static class LeanTween
{
    private class Tween
    {
        public GameObject target;
        public float delay, time, elapsed;
        public string ease = nameof(LeanTweenType.linear);
        public Action begin;
        public Action<float> apply;
    }

    private class Driver : MonoBehaviour
    {
        protected void Update() => Step();
    }

    private static readonly List<Tween> tweens = new List<Tween>();
    private static Driver driver;

    public static void moveLocalY(GameObject gameObject, float to, float time, object[] options)
    {
        float from = 0;
        Add(gameObject, time, options, () => from = gameObject.transform.localPosition.y, e =>
        {
            Vector3 p = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(p.x, from + (to - from) * e, p.z);
        });
    }

    public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time, object[] options) =>
        Add(gameObject, time, options, null, e => callOnUpdate(from + (to - from) * e));

    public static void scale(GameObject gameObject, Vector3 to, float time, object[] options)
    {
        Vector3 from = Vector3.zero;
        Add(gameObject, time, options, () => from = gameObject.transform.localScale, e => gameObject.transform.localScale = from + (to - from) * e);
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => (object)t.target == gameObject);

    /// <summary>Eases named easeIn/easeOut with Quad, Cubic, Quart or Quint; anything else is linear.</summary>
    internal static float Ease(string name, float t)
    {
        // A name such as easeInOutQuad gets the ease-in curve here, unlike LeanTween, which eases
        // both ends.
        int power = Array.FindIndex(new[] { "Quad", "Cubic", "Quart", "Quint" }, name.EndsWith) + 2;
        return power < 2 ? t : name.StartsWith("easeOut") ? 1 - Mathf.Pow(1 - t, power) : Mathf.Pow(t, power);
    }

    private static void Add(GameObject gameObject, float time, object[] options, Action begin, Action<float> apply)
    {
        var tween = new Tween { target = gameObject, time = time, begin = begin, apply = apply };
        // Options other than delay and ease, such as onComplete, are ignored here, unlike
        // LeanTween, which calls an onComplete callback.
        for (int i = 0; i + 1 < options.Length; i += 2)
        {
            if ((string)options[i] == "delay")
            {
                tween.delay = Convert.ToSingle(options[i + 1]);
            }
            else if ((string)options[i] == "ease")
            {
                tween.ease = options[i + 1].ToString();
            }
        }
        tweens.Add(tween);
        if (driver == null)
        {
            driver = new GameObject("~LeanTween").AddComponent<Driver>();
        }
    }

    private static void Step()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            tween.elapsed += Time.deltaTime;
            if (tween.target == null)
            {
                tweens.Remove(tween);
            }
            else if (tween.elapsed >= tween.delay)
            {
                tween.begin?.Invoke();
                tween.begin = null;
                float t = tween.time <= 0 ? 1 : Math.Min(1, (tween.elapsed - tween.delay) / tween.time);
                tween.apply(Ease(tween.ease, t));
                if (t >= 1)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
