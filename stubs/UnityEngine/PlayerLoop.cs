// Stand-in for the Unity engine (it can't run here): the player's frame loop, time, input, screen and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum KeyCode
{
    None,
    Escape
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float fixedDeltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Input
{
    // Keys pressed for the current frame, cleared when it ends.
    internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
}

public static class Screen
{
    public static int width { get; set; } = 1080;
    public static int height { get; set; } = 1920;
}

public sealed class Camera
{
    public static Camera main { get; } = new Camera();

    // No projection here: a world point is its own screen point.
    public Vector3 WorldToScreenPoint(Vector3 position) => position;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class AsyncOperation
{
    public bool isDone { get; internal set; }
}

public sealed class Coroutine
{
    internal readonly MonoBehaviour m_owner;
    internal readonly IEnumerator m_routine;
    internal int m_frame;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        m_owner = owner;
        m_routine = routine;
    }
}

// Host hooks (not Unity API): the host drives frames and key presses.
public static class PlayerLoop
{
    private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
    private static int s_frame;

    // The key counts as down for the next frame only.
    public static void PressKey(KeyCode key) => Input.s_down.Add(key);

    public static void RunFrame(float deltaTime)
    {
        s_frame++;
        Time.deltaTime = deltaTime;
        Time.fixedDeltaTime = deltaTime;
        Time.time += deltaTime;

        // A snapshot: scripts may create or destroy objects while they run.
        List<MonoBehaviour> scripts = GameObject.s_scene.SelectMany(go => go.m_components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour mb in scripts)
        {
            if (!mb.m_started && Runs(mb))
            {
                mb.m_started = true;
                mb.Message("Start", null);
            }
        }
        foreach (MonoBehaviour mb in scripts)
        {
            if (mb.m_started && Runs(mb))
            {
                mb.Message("Update", null);
            }
        }
        foreach (Coroutine co in s_coroutines.ToArray())
        {
            Step(co);
        }
        Input.s_down.Clear();
    }

    private static bool Runs(MonoBehaviour mb) => mb.alive && mb.enabled && mb.gameObject.activeInHierarchy;

    // The first step runs at once, as in Unity; the rest one a frame from the next frame on.
    internal static void Begin(Coroutine co)
    {
        co.m_frame = s_frame;
        if (co.m_routine.MoveNext())
        {
            s_coroutines.Add(co);
        }
    }

    private static void Step(Coroutine co)
    {
        if (!co.m_owner.alive)
        {
            s_coroutines.Remove(co);
            return;
        }
        if (co.m_frame == s_frame || co.m_routine.Current is AsyncOperation op && !op.isDone)
        {
            return;
        }
        // An exception ends the coroutine and goes on to the host.
        bool done = true;
        try
        {
            done = !co.m_routine.MoveNext();
        }
        finally
        {
            if (done)
            {
                s_coroutines.Remove(co);
            }
        }
    }
}
