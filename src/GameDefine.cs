/// <summary>
/// 游戏常量
/// </summary>
public static class GameDefine
{
    // 复活花费的钻石: the price of the first, second, third... revive of a run; later ones cost the last.
    public static int[] ResrrectionCost = { 5, 10, 20 };
}
