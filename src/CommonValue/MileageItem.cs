/*
 * Mileage rewards in the order of TextTable.mileagePopup_Desc_*; LobbyManager rolls 0 to 6.
 */
namespace CommonValue
{
    public enum MileageItem
    {
        Gem50 = 0,
        Gem100 = 1,
        Gem200 = 2,
        Item01 = 3,
        Item02 = 4,
        Item03 = 5,
        Item04 = 6
    }
}
