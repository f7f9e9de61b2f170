/// <summary>
/// moneyType values of prices.
/// </summary>
public enum MoneyType
{
	Gold = 1,     //金币
	Diamonds = 2, //钻石
}
