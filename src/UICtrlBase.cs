using UnityEngine;

/// <summary>
/// Base of every screen: events are added on Awake and removed on close, Update runs Tick.
/// </summary>
public class UICtrlBase : MonoBehaviour
{
    protected virtual void Awake()
    {
        AddEvents();
    }

    protected virtual void Update()
    {
        Tick();
    }

    public virtual void ShowUI(object[] args)
    {
        gameObject.SetActive(true);
    }

    public virtual void CloseUI()
    {
        RemoveEvents();
        Object.Destroy(gameObject);
    }

    protected virtual void AddEvents()
    {
    }

    protected virtual void RemoveEvents()
    {
    }

    protected virtual void Tick()
    {
    }
}
