// Replacement for the LeanTween add-on (tweens), not the add-on itself: the calls the scripts make,
// moving, scaling and turning GameObjects frame by frame to exactly their end values.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInOutCubic
}

public class LTDescr
{
    internal GameObject gameObject;
    internal float time;
    internal float passed;
    internal Action<float> update;
    internal Action onComplete;
    internal LeanTweenType ease;
    /// <summary>
    /// Advances on unscaled time, whatever Time.timeScale is.
    /// </summary>
    public bool useEstimatedTime;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }
}

/// <summary>
/// Lives on a GameObject of its own, made at the first tween, whose Update advances every tween.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static LeanTween instance;
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return add(gameObject, time, t => gameObject.transform.localScale = lerp(from, to, t));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.position;
        return add(gameObject, time, t => gameObject.transform.position = lerp(from, to, t));
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        float from = gameObject.transform.position.y;
        return add(gameObject, time, t =>
        {
            Vector3 position = gameObject.transform.position;
            gameObject.transform.position = new Vector3(position.x, lerp(from, to, t), position.z);
        });
    }

    /// <summary>
    /// Turns about the world y axis through every degree to the given angle, full turns included.
    /// </summary>
    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        Vector3 from = gameObject.transform.eulerAngles;
        return add(gameObject, time, t => gameObject.transform.eulerAngles = new Vector3(from.x, lerp(from.y, to, t), from.z));
    }

    /// <summary>
    /// Turns the local angles the short way round to the given ones.
    /// </summary>
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localEulerAngles;
        Vector3 turn = new Vector3(shortest(to.x - from.x), shortest(to.y - from.y), shortest(to.z - from.z));
        return add(gameObject, time, t => gameObject.transform.localEulerAngles = lerp(from, from + turn, t));
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(tween => tween.gameObject == gameObject);
    }

    /// <summary>
    /// The end value exactly once the tween is done.
    /// </summary>
    private static float lerp(float from, float to, float t)
    {
        return t >= 1 ? to : from + (to - from) * t;
    }

    private static Vector3 lerp(Vector3 from, Vector3 to, float t)
    {
        return t >= 1 ? to : from + (to - from) * t;
    }

    private static float shortest(float degrees)
    {
        degrees %= 360;
        return degrees > 180 ? degrees - 360 : degrees < -180 ? degrees + 360 : degrees;
    }

    private static LTDescr add(GameObject gameObject, float time, Action<float> update)
    {
        if (!instance)
        {
            tweens.Clear();
            instance = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { gameObject = gameObject, time = time, update = update };
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
                continue;
            if (!tween.gameObject)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.passed += tween.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = tween.time <= 0 ? 1 : Math.Min(1, tween.passed / tween.time);
            if (tween.ease == LeanTweenType.easeInOutCubic)
                tween.update(t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2);
            else
                tween.update(t);
            if (t >= 1)
            {
                tweens.Remove(tween);
                if (tween.onComplete != null)
                    tween.onComplete();
            }
        }
    }
}
