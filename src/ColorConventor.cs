using System.Globalization;
using UnityEngine;

/// <summary>
/// Colours from hex strings such as "816D5E" or, with alpha, "B5F7D7FF".
/// </summary>
public static class ColorConventor
{
    public static Color HexToColor(string hex)
    {
        return new Color(Channel(hex, 0), Channel(hex, 1), Channel(hex, 2), 1f);
    }

    public static Color HexToColorA(string hex)
    {
        return new Color(Channel(hex, 0), Channel(hex, 1), Channel(hex, 2), hex.Length >= 8 ? Channel(hex, 3) : 1f);
    }

    private static float Channel(string hex, int index)
    {
        return int.Parse(hex.Substring(index * 2, 2), NumberStyles.HexNumber) / 255f;
    }
}
