// Stand-in for the LeanTween library: a small replacement whose tweens run on the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unlike LeanTween, this has no cancel or pause, so a tween ends only when it finishes or its
/// object is destroyed.
/// </summary>
public class LeanTween : MonoBehaviour
{
    private static LeanTween s_runner;

    private readonly List<LTDescr> m_tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.position, v => t.position = v, to, time);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), to, time);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), to, time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.localPosition.x,
            x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), to, time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.localPosition.y,
            y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), to, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.localScale, v => t.localScale = v, to, time);
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        Graphic g = gameObject.GetComponentInChildren<Graphic>();
        return Add(gameObject, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), to, time);
    }

    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        return alpha(rectTrans.gameObject, to, time);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(canvasGroup.gameObject, () => canvasGroup.alpha, a => canvasGroup.alpha = a, to, time);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, () => from, callOnUpdate, to, time);
    }

    private static LTDescr Add(GameObject target, Func<float> get, Action<float> set, float to, float time)
    {
        return Add(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(to, 0, 0), time);
    }

    private static LTDescr Add(GameObject target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        if (!s_runner)
        {
            GameObject runner = new GameObject("~LeanTween");
            DontDestroyOnLoad(runner);
            s_runner = runner.AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr(target, get, set, to, time);
        s_runner.m_tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        foreach (LTDescr tween in m_tweens.ToArray())
        {
            if (!tween.Step())
                m_tweens.Remove(tween);
        }
    }
}
