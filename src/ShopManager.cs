using UnityEngine;
using LocalModels.Model;

/// <summary>
/// The shop's products: their store ids from the shop table, and what the player has bought.
/// </summary>
public class ShopManager
{
    public static ShopManager Instance = new ShopManager();

    // Set once the remove-ads product is bought; nothing else grants it.
    private const string Prefs_RemoveAD = "Prefs_RemoveAD";

    private ShopConfig_TableModel shopTable = new ShopConfig_TableModel();

    public bool HasRemovedID()
    {
        return PlayerPrefs.GetInt(Prefs_RemoveAD, 0) == 1;
    }

    public string GetProductId(int id)
    {
        return shopTable.GetElementById(id).productId;
    }
}
