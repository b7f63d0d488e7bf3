/// <summary>
/// Kinds of drop an enemy can leave: none, coins or cash.
/// </summary>
public class Bonus
{
	public enum BonusType
	{
		NONE,
		COINS,
		CASH
	}
}
