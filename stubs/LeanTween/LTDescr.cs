// Stand-in for the LeanTween tween library: LTDescr, one running tween (its settings are chained:
// setEase, setOnComplete, setLoopPingPong), and LeanTweenType, the ease names (every ease runs linearly here).
using System;
using UnityEngine;

public enum LeanTweenType
{
    easeOutQuint,
    easeInOutQuint,
    easeInSine,
    easeOutSine,
    easeInBack,
    easeOutBack,
    easeOutElastic,
}

public class LTDescr
{
    internal readonly GameObject target;
    internal readonly bool hasTarget;
    internal readonly int createdFrame;
    internal bool cancelled;

    private readonly float m_time;
    private readonly Action<float> m_apply;
    private double m_passed;
    // Sums of float frame lengths may fall a hair short of the time (3 * 0.1f < 0.3f): forgive that much.
    private const double Tolerance = 1e-4;
    private int m_loopPingPong; // 0: no loop, -1: for ever, n: n there-and-back cycles
    private Action m_onComplete;

    internal LTDescr(GameObject target, float time, Action<float> apply, int createdFrame)
    {
        this.target = target;
        hasTarget = !ReferenceEquals(target, null);
        m_time = time;
        m_apply = apply;
        this.createdFrame = createdFrame;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        // The ease is ignored here, so every tween runs linearly; LeanTween shapes the tween by
        // it.
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_onComplete = onComplete;
        return this;
    }

    // There and back: -1 for ever (never completes), n: n cycles, ending on the start value.
    public LTDescr setLoopPingPong(int loops)
    {
        m_loopPingPong = loops < 0 ? -1 : loops;
        return this;
    }

    // Moves on by dt seconds; true when it has reached its end (end value set).
    internal bool Advance(float dt)
    {
        m_passed += dt;
        if (m_loopPingPong == 0)
        {
            if (m_passed >= m_time - Tolerance)
            {
                Apply(1f);
                return true;
            }
            Apply((float)(m_passed / m_time));
            return false;
        }

        if (m_time <= 0f)
        {
            Apply(0f);
            return m_loopPingPong > 0;
        }
        if (m_loopPingPong > 0 && m_passed >= 2.0 * m_time * m_loopPingPong - Tolerance)
        {
            Apply(0f);
            return true;
        }
        if (m_loopPingPong < 0)
        {
            m_passed %= 2.0 * m_time; // for ever: keep the clock within one cycle
        }
        long leg = (long)Math.Floor(m_passed / m_time);
        float k = (float)((m_passed - leg * (double)m_time) / m_time);
        Apply(leg % 2 == 0 ? k : 1f - k);
        return false;
    }

    internal void CallOnComplete()
    {
        if (m_onComplete != null) m_onComplete();
    }

    private void Apply(float k)
    {
        if (m_apply != null) m_apply(k);
    }

    // Linear steps that land exactly on the end values.
    internal static float Lerp(float from, float to, float k)
    {
        if (k >= 1f) return to;
        if (k <= 0f) return from;
        return from + (to - from) * k;
    }

    internal static Vector3 Lerp(Vector3 from, Vector3 to, float k)
    {
        return new Vector3(Lerp(from.x, to.x, k), Lerp(from.y, to.y, k), Lerp(from.z, to.z, k));
    }

    internal static Vector2 Lerp(Vector2 from, Vector2 to, float k)
    {
        return new Vector2(Lerp(from.x, to.x, k), Lerp(from.y, to.y, k));
    }
}
