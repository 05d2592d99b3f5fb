using System;
using System.Globalization;

/// <summary>
/// Times of the game's clock (Beijing time, UTC+8) and their text form.
/// </summary>
public static class DateTimeTool
{
    public static DateTime GetBeijingTime()
    {
        return DateTime.UtcNow.AddHours(8);
    }

    public static DateTime StringToDateTime(string text)
    {
        return DateTime.Parse(text, CultureInfo.InvariantCulture);
    }
}
