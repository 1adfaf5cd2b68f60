// Stand-in for the Unity engine's animation (it can't run here): the clips are missing, so every clip is blank and lasts 0.5 s.
using System.Collections.Generic;

namespace UnityEngine;

public class AnimationClip : Object
{
    internal const float LENGTH = 0.5f;

    public float length => LENGTH;
}

public class AnimationState
{
    public float time { get; set; }
    public float length => AnimationClip.LENGTH;

    public float normalizedTime { get => time / length; set => time = value * length; }
}

public class Animation : Behaviour
{
    private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
    private string m_current;
    private float m_start;
    private bool m_stopped = true;

    public AnimationState this[string name]
    {
        get
        {
            if (!m_states.TryGetValue(name, out AnimationState state))
            {
                state = new AnimationState();
                m_states[name] = state;
            }
            return state;
        }
    }

    public bool isPlaying => !m_stopped && Time.time - m_start < AnimationClip.LENGTH;

    public AnimationClip GetClip(string name) => new AnimationClip { name = name };

    public void Play() => Play("default");

    public void Play(string animation)
    {
        m_current = animation;
        this[animation].time = 0;
        m_start = Time.time;
        m_stopped = false;
    }

    // Stopping also rewinds, as in Unity.
    public void Stop()
    {
        m_stopped = true;
        Rewind();
    }

    public void Rewind()
    {
        foreach (AnimationState state in m_states.Values)
        {
            state.time = 0;
        }
    }

    // Applies the current clip's state: playback goes on from the state's time.
    public void Sample()
    {
        if (m_current != null)
        {
            m_start = Time.time - this[m_current].time;
        }
    }

    public override string ToString() => gameObject + ", " + (isPlaying ? "playing " + m_current : "stopped");
}
