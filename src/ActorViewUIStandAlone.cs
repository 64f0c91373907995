using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animated UI actor: its Image plays the sprite set of the current state, or of an action played
/// over it.
/// </summary>
public class ActorViewUIStandAlone : MonoBehaviour
{
    public float FrameDuration = 0.1f;
    public int FrameCount = 4;

    public string CurrentState { get; private set; } = "Idle";
    public string CurrentAction { get; private set; }

    private readonly Dictionary<string, Sprite[]> m_sets = new Dictionary<string, Sprite[]>();
    private Sprite[] m_frames;
    private float m_time;
    private bool m_loop;

    public void SetState(string state)
    {
        CurrentState = state;
        if (CurrentAction == null)
        {
            Play(state);
        }
    }

    /// <summary>
    /// A non-looping action plays once, then the current state takes over again.
    /// </summary>
    public void PlayAction(string action, bool loop = false)
    {
        CurrentAction = action;
        m_loop = loop;
        Play(action);
    }

    private void Play(string setName)
    {
        if (!m_sets.TryGetValue(setName, out m_frames))
        {
            // Blank placeholder art, one named sprite per frame.
            m_frames = new Sprite[FrameCount];
            for (int i = 0; i < FrameCount; i++)
            {
                m_frames[i] = new Sprite { name = setName + "_" + i };
            }
            m_sets[setName] = m_frames;
        }

        m_time = 0f;
        GetComponent<Image>().sprite = m_frames[0];
    }

    private void Update()
    {
        if (m_frames == null)
        {
            return;
        }

        m_time += Time.deltaTime;
        int frame = (int)(m_time / FrameDuration);
        if (frame >= m_frames.Length && CurrentAction != null && !m_loop)
        {
            CurrentAction = null;
            Play(CurrentState);
            return;
        }

        GetComponent<Image>().sprite = m_frames[frame % m_frames.Length];
    }
}
