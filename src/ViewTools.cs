using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Helpers of the views: children by name, buttons, spending and granting currency, tips,
/// the resume countdown and numbers drawn as sprites.
/// </summary>
public static class ViewTools
{
    // Every object under root (root too, inactive ones as well) by its name; the first of a name counts.
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject root)
    {
        Dictionary<string, GameObject> dic = new Dictionary<string, GameObject>();
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (!dic.ContainsKey(t.name))
            {
                dic.Add(t.name, t.gameObject);
            }
        }
        return dic;
    }

    public static void subscribeButtonEvent(GameObject go, EventDelegate del)
    {
        go.GetComponent<UIButton>().onClick.Add(del);
    }

    // Adds delta (negative to spend) to the currency through GameDataModule, which keeps and
    // announces it. A spend larger than the balance is refused with a tip.
    public static void DoConsumption(int delta, CurrencyType type, Action<bool> onDone = null)
    {
        GameDataModule gameData = DataModuleManager.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        if (gameData.GetCurrency(type) + delta < 0)
        {
            ShowTips("the " + type + " is not enough", Color.red);
            if (onDone != null)
            {
                onDone(false);
            }
            return;
        }
        gameData.SetCurrency(type, delta);
        if (onDone != null)
        {
            onDone(true);
        }
    }

    public static void ShowTips(string text, Color color)
    {
        WarningTips(LabelTipsType.Floating, text, color);
    }

    // A tip over the views, shown by the warning view.
    public static void WarningTips(LabelTipsType type, string text, Color color)
    {
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<WarningViewModule>(ViewNames.WARNING_VIEW).SpawnLabelTips(type, text, color);
    }

    // The resume countdown of the warning view, count seconds, then the callback.
    public static void Countdown(int count, EventDelegate.Callback onEnd)
    {
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<WarningViewModule>(ViewNames.WARNING_VIEW).Countdown(count, onEnd);
    }

    // Draws value under parent as one sprite a digit (spritePrefix + digit), size apart, lined up
    // by anchor and moved by (x, y); layer -1 keeps the parent's layer. The sprites come from the
    // atlas at atlasPath (the stand-in sprites keep only their names).
    public static void GenerateImgNum(int value, int size, string spritePrefix, Transform parent, string atlasPath, LabelAnchor anchor, int x, int y, int layer)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Object.DestroyImmediate(parent.GetChild(i).gameObject);
        }
        string digits = value.ToString();
        float start = 0f;
        if (anchor == LabelAnchor.LabelAnchor_Center)
        {
            start = -(digits.Length - 1) * size / 2f;
        }
        else if (anchor == LabelAnchor.LabelAnchor_Right)
        {
            start = -(digits.Length - 1) * size;
        }
        for (int i = 0; i < digits.Length; i++)
        {
            GameObject go = new GameObject(digits[i].ToString());
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x + start + i * size, y, 0f);
            go.layer = layer == -1 ? parent.gameObject.layer : layer;
            UISprite sprite = go.AddComponent<UISprite>();
            sprite.spriteName = spritePrefix + digits[i];
            sprite.width = size;
            sprite.height = size;
        }
    }

    // The local rotation as the inspector shows it, each angle in (-180, 180].
    public static Vector3 GetEulerAngles(this Transform t)
    {
        Vector3 angles = t.localEulerAngles;
        return new Vector3(Signed(angles.x), Signed(angles.y), Signed(angles.z));
    }

    private static float Signed(float angle)
    {
        angle = angle % 360f;
        return angle > 180f ? angle - 360f : (angle <= -180f ? angle + 360f : angle);
    }
}
