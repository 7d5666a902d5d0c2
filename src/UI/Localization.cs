/*
 * Resolves the menu language from the LanguageMode setting; Auto follows the OS language.
 */
using CloverPitAllInOne.Config;
using UnityEngine;

namespace CloverPitAllInOne.UI
{
    public static class Localization
    {
        public static LanguageMode CurrentLanguage =>
            ModConfig.LanguageMode.Value != LanguageMode.Auto ? ModConfig.LanguageMode.Value
            : Application.systemLanguage == SystemLanguage.Japanese ? LanguageMode.Japanese : LanguageMode.English;

        public static bool IsJapanese => CurrentLanguage == LanguageMode.Japanese;

        public static string Text(string english, string japanese) => IsJapanese ? japanese : english;
    }
}
