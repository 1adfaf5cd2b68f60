// Stand-in for the Unity engine's UI module (it can't run here): plain values, no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI;

public abstract class Graphic : Behaviour
{
    public Color color { get; set; } = Color.white;
    public RectTransform rectTransform => transform as RectTransform;
}

public class Text : Graphic
{
    public string text { get; set; }

    public override string ToString() => text ?? "";
}

public class Image : Graphic
{
    private float m_fillAmount = 1f;

    public Sprite sprite { get; set; }

    public float fillAmount { get => m_fillAmount; set => m_fillAmount = Mathf.Clamp01(value); }

    public override string ToString()
    {
        return gameObject + ", fill " + Fmt.N(fillAmount) + ", color " + color
            + (sprite == null ? "" : ", sprite " + sprite.name);
    }
}

public class RawImage : Graphic
{
    public Texture texture { get; set; }

    public override string ToString() => (texture == null ? "no texture" : "texture " + texture) + ", color " + color;
}

public class Button : Behaviour
{
    public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    public bool interactable { get; set; } = true;

    public override string ToString() => gameObject + (interactable ? ", interactable" : ", not interactable");

    public class ButtonClickedEvent
    {
        private readonly List<Action> m_listeners = new List<Action>();

        public void AddListener(Action call)
        {
            m_listeners.Add(call);
        }

        public void RemoveListener(Action call)
        {
            m_listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }

        // A snapshot: a listener may add or remove listeners.
        public void Invoke()
        {
            foreach (Action call in m_listeners.ToArray())
            {
                call();
            }
        }
    }
}

public static class LayoutRebuilder
{
    public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
    {
        // No layout engine here: rect values are kept as set, so there is nothing to rebuild.
    }
}
