/*
 * Chooses the menu font. When Japanese is wanted, it builds one dynamic font from installed OS
 * fonts taken from a fixed preference list; otherwise it returns null so the caller keeps Unity's
 * default. The built font is held statically with the size and mode it was made for, rebuilt when
 * either changes, and freed by Dispose. The summary string records which path was taken.
 */
using System.Collections.Generic;
using BepInEx.Logging;
using UnityEngine;

namespace CloverPitAllInOne.UI
{
    public static class JapaneseFontHelper
    {
        /// <summary>
        /// Names are kept in this order, so the first installed one becomes the summary and the
        /// rest follow it in the list passed to the font.
        /// </summary>
        private static readonly string[] PreferredJapaneseFontNames =
        {
            "Meiryo UI", "Meiryo", "Yu Gothic UI", "Yu Gothic",
            "Noto Sans CJK JP", "Noto Sans JP", "BIZ UDGothic",
            "MS PGothic", "MS Gothic"
        };

        public static Font LoadedFont { get; private set; }
        public static string LoadedFontSummary { get; private set; } = "Default";
        /// <summary>
        /// -1 means no size has been loaded yet, so no cached font can match it.
        /// </summary>
        private static int _loadedFontSize = -1;

        private static bool _loadedForJapanese;

        public static Font EnsureFont(int fontSize, ManualLogSource logger = null)
        {
            // Takes the Japanese choice from the current localization language.
            return EnsureFont(fontSize, Localization.IsJapanese, logger);
        }

        public static Font EnsureFont(int fontSize, bool useJapaneseFont, ManualLogSource logger = null)
        {
            if (!useJapaneseFont)
            {
                // Leaving Japanese mode destroys the built font, and the null return tells the
                // caller to use the default font.
                if (LoadedFont != null)
                {
                    Object.Destroy(LoadedFont);
                    LoadedFont = null;
                }

                _loadedFontSize = fontSize;
                _loadedForJapanese = false;
                LoadedFontSummary = "Unity Default";
                return null;
            }

            // This is a cache hit. For example, two calls with size 14 return the same font, while
            // a later call with 16 destroys it and rebuilds. The fallback paths leave LoadedFont
            // null, so they never hit here, and the OS lookup runs again on every call.
            if (LoadedFont != null && _loadedForJapanese && _loadedFontSize == fontSize)
                return LoadedFont;

            if (LoadedFont != null)
            {
                Object.Destroy(LoadedFont);
                LoadedFont = null;
            }

            try
            {
                // The set ignores case, so OS names that differ only in letter case still match
                // the preferred names.
                var installedFonts = new HashSet<string>(
                    Font.GetOSInstalledFontNames(),
                    System.StringComparer.OrdinalIgnoreCase);

                var availableFonts = new List<string>();
                foreach (var preferred in PreferredJapaneseFontNames)
                {
                    if (installedFonts.Contains(preferred))
                        availableFonts.Add(preferred);
                }

                if (availableFonts.Count == 0)
                {
                    _loadedFontSize = fontSize;
                    _loadedForJapanese = true;
                    LoadedFontSummary = "Fallback (Unity Default)";
                    logger?.LogWarning("No Japanese OS font found; falling back to Unity default font.");
                    return null;
                }

                // Every installed preferred name is passed in preference order, not just the first
                // one.
                LoadedFont = Font.CreateDynamicFontFromOSFont(availableFonts.ToArray(), fontSize);

                if (LoadedFont != null)
                {
                    LoadedFont.hideFlags = HideFlags.HideAndDontSave;
                    _loadedFontSize = fontSize;
                    _loadedForJapanese = true;
                    LoadedFontSummary = availableFonts[0];
                    logger?.LogInfo($"Loaded Japanese OS font: {LoadedFontSummary} (size: {fontSize})");
                }
                else
                {
                    _loadedFontSize = fontSize;
                    _loadedForJapanese = true;
                    LoadedFontSummary = "Fallback (Unity Default)";
                    logger?.LogWarning("OS font creation returned null; using Unity default font.");
                }
            }
            catch (System.Exception ex)
            {
                _loadedFontSize = fontSize;
                _loadedForJapanese = true;
                LoadedFontSummary = "Fallback (Error)";
                logger?.LogWarning("Exception while loading OS font: " + ex.Message);
            }

            // This is null after the no-font, null-creation and exception paths.
            return LoadedFont;
        }

        public static void Dispose()
        {
            if (LoadedFont != null)
            {
                // Reset only happens when a font exists, and LoadedFontSummary keeps its last
                // text.
                Object.Destroy(LoadedFont);
                LoadedFont = null;
                _loadedFontSize = -1;
                _loadedForJapanese = false;
            }
        }
    }
}
