// Stand-in for LeanTween's LTDescr: one tween and its settings.
using System;
using UnityEngine;

public class LTDescr
{
    private readonly GameObject m_target;
    private readonly Func<Vector3> m_get;
    private readonly Action<Vector3> m_set;
    private readonly Vector3 m_to;
    private readonly float m_time;
    private Vector3 m_from;
    private float m_delay;
    private float m_elapsed;
    private bool m_started;
    private bool m_back;
    private bool m_ignoreTimeScale;
    private int m_legs = 1;
    private Func<float, float> m_ease = t => t;
    private Action m_onComplete;

    /// <summary>
    /// Each tween gets its own object here, whereas LeanTween reuses LTDescr objects from a pool it
    /// allocates up front.
    /// </summary>
    internal LTDescr(GameObject target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        m_target = target;
        m_get = get;
        m_set = set;
        m_to = to;
        m_time = time;
    }

    public LTDescr setDelay(float delay) { m_delay = delay; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { m_ignoreTimeScale = useUnScaledTime; return this; }
    // Each loop goes to the target and back; 0 or -1 loops forever.
    public LTDescr setLoopPingPong(int loops) { m_legs = loops > 0 ? loops * 2 : -1; return this; }
    public LTDescr setOnComplete(Action onComplete) { m_onComplete = onComplete; return this; }

    public LTDescr setEaseInSine() { return Ease(t => 1 - MathF.Cos(t * MathF.PI / 2)); }
    public LTDescr setEaseOutSine() { return Ease(t => MathF.Sin(t * MathF.PI / 2)); }
    public LTDescr setEaseInOutSine() { return Ease(t => (1 - MathF.Cos(t * MathF.PI)) / 2); }
    public LTDescr setEaseInOutQuad() { return Ease(t => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t)); }
    public LTDescr setEaseOutCubic() { return Ease(t => 1 - (1 - t) * (1 - t) * (1 - t)); }
    public LTDescr setEaseInCirc() { return Ease(t => 1 - MathF.Sqrt(1 - t * t)); }
    public LTDescr setEaseOutBounce() { return Ease(OutBounce); }
    public LTDescr setEaseInBounce() { return Ease(t => 1 - OutBounce(1 - t)); }

    private LTDescr Ease(Func<float, float> ease)
    {
        m_ease = ease;
        return this;
    }

    private static float OutBounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d) return n * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    // Advances one frame; false once the tween has ended or its object is gone.
    internal bool Step()
    {
        if (!m_target)
            return false;
        m_elapsed += m_ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (m_elapsed < m_delay)
            return true;
        if (!m_started)
        {
            m_started = true;
            m_from = m_get();
        }
        float passed = m_elapsed - m_delay;
        bool legEnd = passed >= m_time;
        float k = legEnd ? (m_back ? 0 : 1) : m_ease(m_back ? 1 - passed / m_time : passed / m_time);
        m_set(new Vector3(m_from.x + (m_to.x - m_from.x) * k, m_from.y + (m_to.y - m_from.y) * k,
            m_from.z + (m_to.z - m_from.z) * k));
        if (!legEnd)
            return true;
        if (m_legs != 1)
        {
            m_legs--;
            m_back = !m_back;
            m_delay += m_time;
            return true;
        }
        m_onComplete?.Invoke();
        return false;
    }
}
