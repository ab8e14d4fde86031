using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Colours text with NGUI's colour codes: "[rrggbb]text[-]".
/// </summary>
public static class ColorUtil
{
    public static string SetTextColor(string text, R2Color color)
    {
        return SetTextColor(text, ToHex(color));
    }

    /// <summary>
    /// hex is "rrggbb".
    /// </summary>
    public static string SetTextColor(string text, string hex)
    {
        return "[" + hex + "]" + text + "[-]";
    }

    /// <summary>
    /// Item quality colours, as in UIManager.qualityColor.
    /// </summary>
    public static string SetTextColorByQuality(string text, int quality)
    {
        Color32 c = UIManager.qualityColor[quality];
        return SetTextColor(text, c.r.ToString("x2") + c.g.ToString("x2") + c.b.ToString("x2"));
    }

    /// <summary>
    /// Turns the colour markup of language table texts, "&lt;color=#rrggbb&gt;text&lt;/color&gt;"
    /// (an alpha pair after the colour is dropped), into NGUI codes. Other text is left as it is.
    /// </summary>
    public static string DealWithLanguageText(string text)
    {
        text = Regex.Replace(text, "<color=#?([0-9a-fA-F]{6})(?:[0-9a-fA-F]{2})?>", "[$1]");
        return text.Replace("</color>", "[-]");
    }

    private static string ToHex(R2Color color)
    {
        switch (color)
        {
            case R2Color.red:
                return "ff0000";
            case R2Color.cRed:
                return "dd0000";
            case R2Color.PinkRed:
                return "ff4f7b";
            case R2Color.green:
                return "24d100";
            case R2Color.eGreen:
                return "00ff00";
            case R2Color.yellow:
                return "ffff00";
            case R2Color.eYellow:
                return "ffe400";
            case R2Color.Gold:
                return "ffd700";
            case R2Color.Orange:
                return "ff9b00";
            case R2Color.blue:
                return "3bceff";
            case R2Color.Aqua:
                return "00ffff";
            case R2Color.gray:
                return "808080";
            case R2Color.Argin:
                return "c0c0c0";
            case R2Color.third:
                return "e0d5b3";
            case R2Color.CS_TALE:
                return "ff6600";
            case R2Color.CS_TNT:
                return "ff3300";
            default:
                // WHITE, R2_White.
                return "ffffff";
        }
    }
}
