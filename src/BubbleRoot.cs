/*
 * Manages a fixed set of bubble buttons. Each starts hidden; AddBubbles fills the first hidden one
 * with a text and an int value, and a tap hides it and sends that value to the app. The values
 * live in an array parallel to Bubble_list, sized once in Awake, so the list must not change size
 * afterwards. ChangeSorting lifts every bubble's canvas above the guide's background, and
 * ResetAllSorting drops it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 地图上方的提现气泡
///</summary>
public class BubbleRoot : MonoBehaviour
{
    // Above the guide's dark background.
    const int GUIDE_SORTING_ORDER = 10;

    [Serializable]
    public class BubbleItem
    {
        public Button Bubble_btn;
        public Text Bubble_txt;
        public Canvas Bubble_canvas;
    }

    public List<BubbleItem> Bubble_list;

    private int[] m_values;

    private void Awake()
    {
        m_values = new int[Bubble_list.Count];
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            // Copied on each pass so every listener keeps its own slot. Capturing i would give
            // every button the final count.
            int index = i;
            Bubble_list[i].Bubble_btn.gameObject.SetActive(false);
            Bubble_list[i].Bubble_btn.onClick.AddListener(() => OnClickBubble(index));
        }
    }

    public void InitBubbleRoot(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    public void AddBubbles(string txt, int value)
    {
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            // When every slot is already shown, the new bubble is dropped.
            if (!Bubble_list[i].Bubble_btn.gameObject.activeSelf)
            {
                m_values[i] = value;
                Bubble_list[i].Bubble_txt.text = txt;
                Bubble_list[i].Bubble_btn.gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Returns the first shown bubble, or null when none is shown.
    /// </summary>
    public Transform GetGuideBubbleTrans()
    {
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            if (Bubble_list[i].Bubble_btn.gameObject.activeSelf)
            {
                return Bubble_list[i].Bubble_btn.transform;
            }
        }
        return null;
    }

    public void ChangeSorting()
    {
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            Bubble_list[i].Bubble_canvas.overrideSorting = true;
            Bubble_list[i].Bubble_canvas.sortingOrder = GUIDE_SORTING_ORDER;
        }
    }

    public void ResetAllSorting()
    {
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            Bubble_list[i].Bubble_canvas.overrideSorting = false;
        }
    }

    private void OnClickBubble(int index)
    {
        Bubble_list[index].Bubble_btn.gameObject.SetActive(false);
        AndroidManager.ClickBubble(m_values[index]);
    }
}
