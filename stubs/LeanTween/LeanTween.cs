// Stand-in for the LeanTween tween library: tweens of local position, scale, z rotation, UI alpha and values,
// and delayed calls. They advance linearly in PlayerLoop's tween step from the frame after they were made in,
// set the exact end value, then call onComplete. Tweens of destroyed GameObjects are dropped silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    private static readonly List<LTDescr> s_tweens = new List<LTDescr>();

    /// <summary>
    /// Tweens advance only when PlayerLoop raises its tween step, and all of them are cancelled on
    /// its reset, whereas LeanTween drives its tweens from its own per-frame update.
    /// </summary>
    static LeanTween()
    {
        PlayerLoop.onTweenStep += Step;
        PlayerLoop.onReset += cancelAll;
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.x;
        return Add(gameObject, time, k => { Vector3 p = t.localPosition; p.x = LTDescr.Lerp(from, to, k); t.localPosition = p; });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localPosition.y;
        return Add(gameObject, time, k => { Vector3 p = t.localPosition; p.y = LTDescr.Lerp(from, to, k); t.localPosition = p; });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localPosition;
        return Add(gameObject, time, k => t.localPosition = LTDescr.Lerp(from, to, k));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localScale;
        return Add(gameObject, time, k => t.localScale = LTDescr.Lerp(from, to, k));
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localEulerAngles.z;
        return Add(gameObject, time, k => { Vector3 e = t.localEulerAngles; e.z = LTDescr.Lerp(from, to, k); t.localEulerAngles = e; });
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        return Fade(rectTransform, rectTransform.gameObject.GetComponent<Graphic>(), to, time);
    }

    public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
    {
        return Fade(rectTransform, rectTransform.gameObject.GetComponent<Text>(), to, time);
    }

    private static LTDescr Fade(RectTransform rectTransform, Graphic graphic, float to, float time)
    {
        if (graphic == null)
        {
            // Nothing to fade: the tween still runs its time and completes.
            return Add(rectTransform.gameObject, time, k => { });
        }
        float from = graphic.color.a;
        return Add(rectTransform.gameObject, time, k =>
        {
            if (graphic == null) return;
            Color c = graphic.color;
            c.a = LTDescr.Lerp(from, to, k);
            graphic.color = c;
        });
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, k => callOnUpdate(LTDescr.Lerp(from, to, k)));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time)
    {
        return Add(gameObject, time, k => callOnUpdate(LTDescr.Lerp(from, to, k)));
    }

    public static LTDescr delayedCall(float delay, Action callback)
    {
        LTDescr tween = Add(null, delay, null);
        tween.setOnComplete(callback);
        return tween;
    }

    // Drops the tweens without calling their onComplete.
    public static void cancel(GameObject gameObject)
    {
        if (ReferenceEquals(gameObject, null)) return;
        for (int i = s_tweens.Count - 1; i >= 0; i--)
        {
            if (ReferenceEquals(s_tweens[i].target, gameObject))
            {
                s_tweens[i].cancelled = true;
                s_tweens.RemoveAt(i);
            }
        }
    }

    public static void cancelAll()
    {
        foreach (LTDescr tween in s_tweens) tween.cancelled = true;
        s_tweens.Clear();
    }

    private static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        LTDescr tween = new LTDescr(target, time, apply, Time.frameCount);
        s_tweens.Add(tween);
        return tween;
    }

    internal static void Step()
    {
        float dt = Time.deltaTime;
        int frame = Time.frameCount;
        // onComplete callbacks may start or cancel tweens: walk a snapshot.
        LTDescr[] snapshot = s_tweens.ToArray();
        foreach (LTDescr tween in snapshot)
        {
            if (tween.cancelled) continue;
            if (tween.createdFrame >= frame) continue; // made during this frame: starts next frame
            if (tween.hasTarget && !tween.target)
            {
                // Its GameObject was destroyed: dropped silently.
                tween.cancelled = true;
                s_tweens.Remove(tween);
                continue;
            }
            bool finished;
            try
            {
                finished = tween.Advance(dt);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                finished = false;
            }
            if (!finished) continue;
            tween.cancelled = true;
            s_tweens.Remove(tween);
            try
            {
                tween.CallOnComplete();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}
