namespace CommonValue
{
    /// <summary>
    /// The kind of a hit on the dragon; DragonControl.Damage and MeControl.Damage react to each.
    /// </summary>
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
