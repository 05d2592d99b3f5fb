/// <summary>
/// The currencies. The training reward table gives its type as 1 (gold) or 2 (diamond).
/// </summary>
public enum CurrencyType
{
    gold = 1,
    diamond = 2,
    fatiguePoint = 3,
    partner = 4,
}
