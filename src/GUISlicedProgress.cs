using UnityEngine;

///<summary>
/// 九宫格进度条: the fill rect's width is the share of the full width
///</summary>
public class GUISlicedProgress : MonoBehaviour
{
    const float FULL_WIDTH = 200f;

    public RectTransform Fill_rect;

    public void ShowProgress(float value)
    {
        Fill_rect.sizeDelta = new Vector2(FULL_WIDTH * Mathf.Clamp01(value), Fill_rect.sizeDelta.y);
    }
}
