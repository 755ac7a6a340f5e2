/*
 * The popups LobbyManager shows after a run, one a call of PopupEvent, in this order.
 */
namespace CommonValue
{
    public enum LobbyEvent
    {
        MileageItem,
        LevelUp_Dragon,
        LevelUp_Me,
        Unlock_Stage02,
        Unlock_TimeAttack01,
        Unlock_TimeAttack02
    }
}
