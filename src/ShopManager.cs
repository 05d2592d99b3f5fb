using UnityEngine;
using LocalModels.Bean;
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

    // Grants a paid product: remove-ads (reward type 0) or its currency. An empty or unknown id grants nothing.
    public void ToHandlePurchase(string productId)
    {
        foreach (ShopConfig_Table product in shopTable.GetAllElements())
        {
            if (product.productId != productId)
            {
                continue;
            }
            if (product.RewardType == 0)
            {
                PlayerPrefs.SetInt(Prefs_RemoveAD, 1);
            }
            else
            {
                ViewTools.DoConsumption(product.RewardValue, (CurrencyType)product.RewardType);
            }
        }
    }
}
