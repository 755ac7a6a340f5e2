/// <summary>
/// Holds one boss part's HP and a damage multiplier that changes once the part breaks. Damage
/// returns true only on the one call that first brings HP to zero or below; every later hit returns
/// false.
/// </summary>
public class BossParts
{
	public float healthPoint;
	private bool isBroken;
	public BossParts(float vHealthPoint, float multiBefore, float multiAfter)
	{
		healthPoint = vHealthPoint;
		multiplierBeforeBroken = multiBefore;
		multiplierAfterBroken = multiAfter;
	}

    private float multiplierBeforeBroken = 1f;
    private float multiplierAfterBroken = 1f;

	public bool Damage(float vDamageAmount)
	{
		healthPoint -= vDamageAmount;
		if (healthPoint <= 0 && isBroken == false)
		{
			isBroken = true;
			return true;
		}
		else
		{
			return false;
		}
	}
	public float GetMultiplier()
	{
		if (isBroken)
		{
			return multiplierAfterBroken;
		}
		else
		{
			return multiplierBeforeBroken;
		}
	}
	public bool IsBroken()
	{
		return isBroken;
	}
}
