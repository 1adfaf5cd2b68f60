/*
 * Keeps at most one live instance per screen type. OpenUI builds the screen from the prefab named
 * after the class on the first call and reuses it afterwards, calling ShowUI with the new
 * arguments each time.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Opens each screen once from its prefab and keeps it until it is closed.
/// </summary>
public class UIManager
{
    private static UIManager m_instance;
    public static UIManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UIManager();
            }
            return m_instance;
        }
    }

    private Dictionary<Type, UICtrlBase> m_openUIs = new Dictionary<Type, UICtrlBase>();

    public T OpenUI<T>(params object[] args) where T : UICtrlBase
    {
        UICtrlBase ui;
        if (!m_openUIs.TryGetValue(typeof(T), out ui))
        {
            // For example, OpenUI<UIShop>() loads Prefabs/UI/UIShop; the prefab must carry a T
            // component, or ui is null here.
            ui = ResourcePool.Instance.Pop(GlobalResPath.UIPath + typeof(T).Name).GetComponent<T>();
            m_openUIs[typeof(T)] = ui;
        }
        ui.ShowUI(args);
        return (T)ui;
    }

    public void CloseUI<T>() where T : UICtrlBase
    {
        UICtrlBase ui;
        if (m_openUIs.TryGetValue(typeof(T), out ui))
        {
            // The entry is removed before the screen destroys itself, so the next OpenUI of this
            // type builds a fresh instance instead of reusing the destroyed one.
            m_openUIs.Remove(typeof(T));
            ui.CloseUI();
        }
    }
}
