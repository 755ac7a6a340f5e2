/*
 * The five parts of a boss; BossBase indexes parts and partsMaterial with it.
 */
namespace CommonValue
{
    public enum BossPart
    {
        Head = 0,
        Body = 1,
        Tail = 2,
        LeftWing = 3,
        RightWing = 4
    }
}
