// Stand-in for the LeanTween tween library (no package serves it): a plain replacement with value
// tweens of one float, ease-out-expo, an update callback and pause by id. The player loop steps
// the tweens each frame in real time, so a tween of Time.timeScale isn't slowed by itself.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    public int id;
    internal float from;
    internal float to;
    internal float time;
    internal float elapsed;
    internal bool easeOutExpo;
    internal bool paused;
    internal Action<float> onUpdate;

    public LTDescr setEaseOutExpo()
    {
        easeOutExpo = true;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }
}

public static class LeanTween
{
    internal static List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = new LTDescr { id = ++lastId, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void pause(int id)
    {
        tweens.ForEach(t => t.paused |= t.id == id);
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tween.paused)
            {
                tween.elapsed = Math.Min(tween.elapsed + deltaTime, tween.time);
                float t = tween.elapsed / tween.time;
                if (tween.easeOutExpo && t < 1)
                {
                    t = 1 - (float)Math.Pow(2, -10 * t);
                }
                tween.onUpdate?.Invoke(tween.from + (tween.to - tween.from) * t);
                if (tween.elapsed >= tween.time)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
