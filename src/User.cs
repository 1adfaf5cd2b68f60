/*
 * Holds one lazily created player record, shared through User.Instance. It keeps plain fields for
 * level progress, score and guide state, plus one CfgData object for each kind of app data. Those
 * objects start non-null, so the HUD roots can read them before any data arrives.
 */
using CfgData;

/// <summary>
/// The player's state and the latest data from the Android app.
/// </summary>
public class User
{
    private static User m_instance;
    public static User Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new User();
            }
            return m_instance;
        }
    }

    public float TopOffset;
    public int MaxLevel;
    public int AllCore;
    /// <summary>
    /// Starts at enNone, so no guide is active until something sets one.
    /// </summary>
    public ENGuideType GuideType = ENGuideType.enNone;
    public bool GetBubbleGuideSymbol;

    /// <summary>
    /// Created up front so a handler such as RedPackageRoot.OnReceiveEvents can read its object
    /// even before the first message; it then sees that object's default values.
    /// </summary>
    public GameStatusData GameStatusData = new GameStatusData();
    public CashRedPacketData CashRedPacketData = new CashRedPacketData();
    public NewUserWelfareData NewUserWelfarData = new NewUserWelfareData();
    public LoadNextLevelData LoadNextLevelData = new LoadNextLevelData();
    public BubbleGuideInfoData BubbleGuideInfoData = new BubbleGuideInfoData();
    public LuckyBagData LuckyBagData = new LuckyBagData();
    /// <summary>
    /// GetSoundConfigData and GetMultipleEnterData are fields despite the Get prefix, read and
    /// assigned like the others.
    /// </summary>
    public SoundConfigData GetSoundConfigData = new SoundConfigData();
    public MultipleEnterData GetMultipleEnterData = new MultipleEnterData();
    public RankSystemData RankSystemData = new RankSystemData();
    public RefreshDailyChestData RefreshDailyChestData = new RefreshDailyChestData();
    public LimitTimeActivityData LimitTimeActivityData = new LimitTimeActivityData();
    public UpgradeRedPacketData UpgradeRedPacketData = new UpgradeRedPacketData();
    public StorageCoinBubbleData StorageCoinBubbleData = new StorageCoinBubbleData();
    public CollectStorageCoinAnimData CollectStorageCoinAnimData = new CollectStorageCoinAnimData();
}
