/*
 * Drives the piggy bank entry. Init adds the button listener and OnQuit must remove that same one.
 * The two event handlers copy the latest bubble text and stored coin count from User into the
 * dialog and the coin label.
 */
using UnityEngine;
using UnityEngine.UI;
using CfgData;

///<summary>
/// 存钱罐入口: dialog and coin fly
///</summary>
public class PiggyRoot : MonoBehaviour
{
    const string COIN_FLY_CLIP_NAME = "Anim_piggyCoinFly";

    public RectTransform PiggyRoot_rect;
    public Button Piggy_btn;
    public GameObject Dialog_obj;
    public Text Dialog_txt;
    public Animation CoinFly_ani;
    public Text Coin_txt;

    public void Init()
    {
        Piggy_btn.onClick.AddListener(OnClickPiggy);
    }

    public void OnQuit()
    {
        Piggy_btn.onClick.RemoveListener(OnClickPiggy);
    }

    public void OnReceiveDialogEvent()
    {
        Dialog_txt.text = User.Instance.StorageCoinBubbleData.text;
        Dialog_obj.SetActive(true);
    }

    public void OnReceiveFlyCoinEvent()
    {
        CoinFly_ani.Play(COIN_FLY_CLIP_NAME);
        // The count is read from User when the event arrives, so CollectStorageCoinAnimData must
        // be filled before this handler runs.
        Coin_txt.text = User.Instance.CollectStorageCoinAnimData.storage_coin.ToString();
    }

    private void OnClickPiggy()
    {
        AndroidManager.ClickPiggy();
    }
}
