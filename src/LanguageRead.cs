/*
 * Looks up localized text by ID in a string-keyed config table and takes the column for the game's
 * current language. It then post-processes the text and optionally formats it. A second method
 * maps the current language to a short two-letter code.
 */
using System;

public class LanguageRead
{
    #region
    public static string TextById(string TextID, params object[] param)
    {
        // Stays empty when the language matches no case, so an unlisted language yields empty text
        // that still goes through the processing below.
        string result = string.Empty;
        OBRANOR.Config.R2CfgLanText r2CfgLanText;
        // An unknown ID returns an empty string at once, skipping color handling and formatting.
        if (OBRANOR.Config.R2ConfigBase<string, OBRANOR.Config.R2CfgLanText>.dataMap.TryGetValue(TextID, out r2CfgLanText))
        {
            if (GameManager.Instance != null)
            {
                switch (GameManager.Instance.languageType)
                {
                    case LanguageType.LanguageType_zh:
                        result = r2CfgLanText.lan_zh;
                        break;
                    case LanguageType.LanguageType_en:
                        result = r2CfgLanText.lan_en;
                        break;
                    case LanguageType.LanguageType_ge:
                        result = r2CfgLanText.lan_ge;
                        break;
                    case LanguageType.LanguageType_fr:
                        result = r2CfgLanText.lan_fr;
                        break;
                    case LanguageType.LanguageType_sp:
                        result = r2CfgLanText.lan_sp;
                        break;
                    case LanguageType.LanguageType_al:
                        result = r2CfgLanText.lan_al;
                        break;
                    case LanguageType.LanguageType_po:
                        result = r2CfgLanText.lan_po;
                        break;
                    case LanguageType.LanguageType_ru:
                        result = r2CfgLanText.lan_ru;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // With no GameManager instance, the zh column is the fallback.
                result = r2CfgLanText.lan_zh;
            }

            result = ColorUtil.DealWithLanguageText(result);
            // Turns the two-character sequence backslash-n stored in config text into a real
            // newline, so "A\\nB" shows on two lines.
            result = result.Replace("\\n", "\n");
            // Formatting runs only when arguments are given, so braces in plain text are not
            // parsed; with 5 as the argument, "{0} gold" becomes "5 gold".
            if (param.Length > 0)
            {
                return string.Format(result, param);
            }
            return result;
        }
        return string.Empty;
    }

    public static string lanType()
    {
        string result = string.Empty;
        // This needs GameManager.Instance to exist, since there is no fallback here as there is in
        // TextById.
        switch (GameManager.Instance.languageType)
        {
            case LanguageType.LanguageType_zh:
                result ="zh";
                break;
            case LanguageType.LanguageType_en:
                result ="en";
                break;
            case LanguageType.LanguageType_ge:
                result ="ge";
                break;
            case LanguageType.LanguageType_fr:
                result ="fr";
                break;
            case LanguageType.LanguageType_sp:
                result ="sp";
                break;
            case LanguageType.LanguageType_al:
                result ="al";
                break;
            case LanguageType.LanguageType_po:
                result ="po";
                break;
            case LanguageType.LanguageType_ru:
                result ="ru";
                break;
            default:
                // Unlisted languages return an empty code.
                break;
        }
        return result;
    }
    #endregion

}
