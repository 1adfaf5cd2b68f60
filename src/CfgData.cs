/// <summary>
/// Payloads of the Android app's messages; the field names are the JSON keys.
/// </summary>
namespace CfgData
{
    /// <summary>
    /// Stored on User.Instance.GameStatusData by AndroidManager.GameStatus just before
    /// Events_Receive_GameStatus is raised.
    /// </summary>
    public class GameStatusData
    {
        public string head_image_url;
        public int highest_level;
        public int coin_value;
        public bool is_new_ui;
    }

    public class CashRedPacketData
    {
        public bool enabled;
        /// <summary>
        /// A double, like the amount RefreshRedPacketValue sends on its own.
        /// </summary>
        public double total;
    }

    public class NewUserWelfareData
    {
        public float new_user_welfare_target;
        public bool is_need_guide;
        public bool is_start_take_task;
        public string tip_msg = "";
        public int could_take_tasks_count;
        public bool is_new_ui;
        public double new_ui_cash_count;
    }

    public class LoadNextLevelData
    {
        /// <summary>
        /// The only field of the next-level message, stored by AndroidManager.OnLoadNextLevel.
        /// </summary>
        public int highest_level;
    }

    public class BubbleGuideInfoData
    {
        /// <summary>
        /// The initializers give a new instance 15 and 20 for the two timings, and true and 1 for
        /// the tip settings.
        /// </summary>
        public float tip_show_delay = 15f;
        public float show_during = 20f;
        public bool tip_text_switch = true;
        public int guide_tip_text_type = 1;
    }

    public class LuckyBagData
    {
        public bool isShow;
        public bool isShowProgress;
        public int currentLevel;
        public int targetLevel;
    }

    public class SoundConfigData
    {
        public bool sound_config_ui_switch;
        public bool background_sound_status;
        public bool game_sound_status;
        public bool shock_status;
        public bool prompt_sound_ui_switch;
        public bool prompt_sound_status;
    }

    public class MultipleEnterData
    {
        /// <summary>
        /// Passed to DoubleCardRoot.OnRefreshTime. is_show shows or hides the entry, and
        /// remain_seconds starts its countdown, which hides the entry at 0.
        /// </summary>
        public bool is_show;
        public double remain_seconds;
    }

    public class RankSystemData
    {
        public bool have_rank_system;
        public string rank_name;
        public int color_id;
        public bool progress_bar_visitable;
        public int current_star_count;
        public int target_star_count;
    }

    public class RefreshDailyChestData
    {
        public bool enable;
        public int lastCount;
    }

    public class LimitTimeActivityData
    {
        public bool is_show;
        /// <summary>
        /// Same shape as MultipleEnterData: a flag and a remaining time in seconds as a double.
        /// </summary>
        public double remain_seconds;
    }

    public class UpgradeRedPacketData
    {
        public bool is_show;
        public double value;
        public float progress;
    }

    public class StorageCoinBubbleData
    {
        public string text;
    }

    public class CollectStorageCoinAnimData
    {
        public int storage_coin;
    }

    public class AddBubbleData
    {
        /// <summary>
        /// Not kept after parsing. AndroidManager.OnAddBubbleEvent sends txt and value as the two
        /// arguments of its event.
        /// </summary>
        public string txt;
        public int value;
    }
}
