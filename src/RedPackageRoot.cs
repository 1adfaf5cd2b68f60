/*
 * Shows the level-up red packet entry from User's UpgradeRedPacketData each time events arrive,
 * and forwards clicks to AndroidManager. Init and Quit pair the button listener.
 */
using UnityEngine;
using UnityEngine.UI;
using CfgData;

///<summary>
/// 升级红包入口: value and progress
///</summary>
public class RedPackageRoot : MonoBehaviour
{
    public Button Entry_btn;
    public Text Value_txt;
    public Image Progress_img;

    public void Init()
    {
        Entry_btn.onClick.AddListener(OnClickEntry);
    }

    public void Quit()
    {
        Entry_btn.onClick.RemoveListener(OnClickEntry);
    }

    public void OnReceiveEvents()
    {
        UpgradeRedPacketData data = User.Instance.UpgradeRedPacketData;
        Entry_btn.gameObject.SetActive(data.is_show);
        // f2 keeps two decimals, so 3.5 shows as 3.50. It uses the current culture, so the decimal
        // mark may be a comma.
        Value_txt.text = data.value.ToString("f2");
        Progress_img.fillAmount = data.progress;
    }

    private void OnClickEntry()
    {
        AndroidManager.ClickRedPackage();
    }
}
