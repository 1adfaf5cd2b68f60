/*
 * Sets an image's fill amount either at once or by a linear tween over ANI_TIME seconds, which
 * Update drives. It then runs an optional callback once the value is reached. Only one tween runs
 * at a time, and a new call replaces the start, end and callback of the running one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 图片填充进度条
///</summary>
public class GUIProgress : MonoBehaviour
{
    const float ANI_TIME = 0.3f;

    public Image Fill_img;

    private bool m_isAni;
    private float m_timer;
    private float m_startValue;
    private float m_endValue;
    private Action m_callback;

    public void SliderShow(float value, bool isAni, Action callback = null, float startValue = 0f)
    {
        if (!isAni)
        {
            // A set at once also stops a running animation.
            m_isAni = false;
            m_callback = null;
            Fill_img.fillAmount = value;
            if (callback != null)
            {
                callback();
            }
            return;
        }
        m_startValue = startValue;
        m_endValue = value;
        m_callback = callback;
        m_timer = 0f;
        m_isAni = true;
        Fill_img.fillAmount = startValue;
    }

    private void Update()
    {
        if (!m_isAni)
        {
            return;
        }
        m_timer += Time.deltaTime;
        // Tweening from 0.2 to 0.8, after 0.15 s t is 0.5 and the fill is 0.5. The clamp keeps a
        // long frame from overshooting.
        float t = Mathf.Clamp01(m_timer / ANI_TIME);
        Fill_img.fillAmount = Mathf.Lerp(m_startValue, m_endValue, t);
        if (t >= 1f)
        {
            m_isAni = false;
            // Cleared before the call so the callback may start a new animation.
            Action callback = m_callback;
            m_callback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
