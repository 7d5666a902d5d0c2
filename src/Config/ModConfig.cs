/*
 * The add-on's settings, bound once from the BepInEx config file in section General.
 */
using BepInEx.Configuration;
using UnityEngine;

namespace CloverPitAllInOne.Config
{
    public enum LanguageMode { Auto, English, Japanese }

    public static class ModConfig
    {
        public static ConfigEntry<KeyCode> MenuToggleKey { get; private set; }
        public static ConfigEntry<LanguageMode> LanguageMode { get; private set; }

        /// <summary>
        /// Must run before anything reads MenuToggleKey or LanguageMode, since both properties stay
        /// null until then and the toggle controller and Localization call .Value on them.
        /// </summary>
        public static void Init(ConfigFile config)
        {
            MenuToggleKey = config.Bind("General", "MenuToggleKey", KeyCode.F1, "Key that opens and closes the menu.");
            // Config.LanguageMode names the enum here because, inside this class, plain
            // LanguageMode means the property.
            LanguageMode = config.Bind("General", "LanguageMode", Config.LanguageMode.Auto,
                "Menu language: Auto follows the OS, or English or Japanese.");
        }
    }
}
