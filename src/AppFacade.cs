using UnityEngine;

/// <summary>
/// The scene's one script: starts the bridge to the Android app and opens the first screens.
/// </summary>
public class AppFacade : MonoBehaviour
{
    public static AppFacade Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        new GameObject("AndroidManager").AddComponent<AndroidManager>();
        UIManager.Instance.OpenUI<UICtrlLoading>();
        UIManager.Instance.OpenUI<UICtrlGame>();
    }
}
