/*
 * Wires the withdraw button to the app's coin tap, without the guide flag. Init and OnQuit must be
 * paired, since each Init adds another listener.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 提现入口: opens withdrawal like the coin
///</summary>
public class GetMoneyOptimizeRoot : MonoBehaviour
{
    public Button GetMoney_btn;

    public void Init()
    {
        GetMoney_btn.onClick.AddListener(OnClickGetMoney);
    }

    public void OnQuit()
    {
        GetMoney_btn.onClick.RemoveListener(OnClickGetMoney);
    }

    private void OnClickGetMoney()
    {
        AndroidManager.ClickCoinValue(false);
    }
}
