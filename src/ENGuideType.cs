/// <summary>
/// Guide types: strong guides from 0, weak hand guides at 100 + the host's id.
/// </summary>
public enum ENGuideType
{
    enNone = -1,
    enNewuerWelfare = 0,
    enDailyMission,
    enGetMoney,
    enRedPacket,
    enLevel,

    enWeak_Destory = 101,
    enWeak_TreasureBox,
    enWeak_PropCoin,
    enWeak_PropRedPacket,
    enWeak_GetMoneyBox,
    enWeak_DailyBox,
    enWeak_Lottery,
    en_GetMoneyBtn,
    en_Bubble,
}
