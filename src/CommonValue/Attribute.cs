/*
 * The kind of a hit on the dragon; DragonControl.Damage and MeControl.Damage react to each.
 */
namespace CommonValue
{
    public enum Attribute
    {
        Normal,
        Wind,
        Wind2,
        StrongAttack,
        Ink,
        Ice
    }
}
