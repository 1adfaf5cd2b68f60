using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 地图上方的提现气泡
///</summary>
public class BubbleRoot : MonoBehaviour
{
    [Serializable]
    public class BubbleItem
    {
        public Button Bubble_btn;
        public Text Bubble_txt;
    }

    public List<BubbleItem> Bubble_list;
    // The layer above the guide's dark background that the bubbles are lifted to.
    public RectTransform GuideLayer_rect;

    private int[] m_values;
    private Transform[] m_oriParents;
    private bool m_isLifted;

    private void Awake()
    {
        m_values = new int[Bubble_list.Count];
        m_oriParents = new Transform[Bubble_list.Count];
        for (int i = 0; i < Bubble_list.Count; i++)
        {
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
            if (!Bubble_list[i].Bubble_btn.gameObject.activeSelf)
            {
                m_values[i] = value;
                Bubble_list[i].Bubble_txt.text = txt;
                Bubble_list[i].Bubble_btn.gameObject.SetActive(true);
                return;
            }
        }
    }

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
        if (m_isLifted)
        {
            return;
        }
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            m_oriParents[i] = Bubble_list[i].Bubble_btn.transform.parent;
            Bubble_list[i].Bubble_btn.transform.SetParent(GuideLayer_rect);
        }
        m_isLifted = true;
    }

    public void ResetAllSorting()
    {
        if (!m_isLifted)
        {
            return;
        }
        for (int i = 0; i < Bubble_list.Count; i++)
        {
            Bubble_list[i].Bubble_btn.transform.SetParent(m_oriParents[i]);
        }
        m_isLifted = false;
    }

    private void OnClickBubble(int index)
    {
        Bubble_list[index].Bubble_btn.gameObject.SetActive(false);
        AndroidManager.ClickBubble(m_values[index]);
    }
}
