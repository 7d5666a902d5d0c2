// The add-on's jobs, with the plug-in booted once in a new folder as the host example boots it.
using System;
using System.IO;
using CloverPitAllInOne;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.UI;
using Steamworks;
using UnityEngine;
using Xunit;
using static CloverPitAllInOne.UI.JapaneseFontHelper;
using static Xunit.Assert;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test shares the single boot done in the static constructor and the static settings, font
/// cache and menu state it leaves behind, so each test sets the values it depends on.
/// </summary>
public class AddOnTests
{
    /// <summary>
    /// The stub's BaseUnityPlugin builds this relative path from the plug-in's GUID.
    /// </summary>
    const string Cfg = "BepInEx/config/com.cloverpit.allinone.cfg";
    static readonly string Awake;

    static AddOnTests()
    {
        // Because the config path is relative, this puts each run's config file in an empty
        // folder.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Directory.CreateDirectory("BepInEx/config");
        // Only MenuToggleKey is seeded, so LanguageMode is missing and Bind has to append its
        // default.
        File.WriteAllText(Cfg, "[General]\nMenuToggleKey = F5\n");
        Awake = Run(KeyCode.None, () => new GameObject("BepInEx_Manager").AddComponent<Plugin>());
    }

    // Runs act, then a frame with key pressed; returns what was printed.
    static string Run(KeyCode key, Action act = null)
    {
        var was = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        // The finally block restores the console even when an assertion inside act throws.
        try { act?.Invoke(); Application.RunFrame(key); } finally { Console.SetOut(was); }
        return text.ToString();
    }

    [Fact]
    public void LoadsOnceAndBlocksUploads()
    {
        Contains("awake (Toggle: F5", Awake);
        // A second plug-in's Awake printing nothing shows that it loads nothing again, and the
        // menu is still closed, so OnGUI prints nothing.
        Equal("", Run(KeyCode.None, () => new GameObject("Second").AddComponent<Plugin>()));
        // The stub upload would print a line and return true, so empty output plus false shows the
        // patch skipped it.
        Equal("", Run(KeyCode.None, () => False(SteamUserStats.UploadLeaderboardScore(100))));
    }

    [Fact]
    public void SettingsComeFromFileAndMissingKeysAreWritten()
    {
        Equal(KeyCode.F5, ModConfig.MenuToggleKey.Value);
        Contains("LanguageMode = Auto", File.ReadAllText(Cfg));
    }

    [Fact]
    public void LanguageFollowsTheOsUnlessSet()
    {
        ModConfig.LanguageMode.Value = LanguageMode.Auto;
        Application.systemLanguage = SystemLanguage.Japanese;
        True(Localization.IsJapanese);
        Application.systemLanguage = SystemLanguage.English;
        False(Localization.IsJapanese);
        ModConfig.LanguageMode.Value = LanguageMode.Japanese;
        True(Localization.IsJapanese);
    }

    [Fact]
    public void ToggleKeyOpensAndClosesTheMenu()
    {
        ModConfig.LanguageMode.Value = LanguageMode.English;
        // F1 is the default, but the file sets F5, so F1 leaves the menu closed.
        Equal("", Run(KeyCode.F1));
        var open = Run(KeyCode.F5);
        StartsWith("[Window 472910] CloverPit All-In-One Mod", open);
        Contains("Font: Unity Default", open);
        // Any other key leaves the menu open, so the frame prints the same window again.
        Equal(open, Run(KeyCode.F2));
        // Update runs before OnGUI within a frame, so the closing frame already draws nothing.
        Equal("", Run(KeyCode.F5));
    }

    [Fact]
    public void FontTakesInstalledPreferredNamesAndIsKeptPerSize()
    {
        Font.OSFontLookup = () => new[] { "Arial", "noto sans jp", "Meiryo" };
        var font = EnsureFont(14, true);
        // Matching ignores case ("noto sans jp" yields "Noto Sans JP"), Arial is dropped, and the
        // expected order differs from the order of the lookup.
        Equal(new[] { "Meiryo", "Noto Sans JP" }, font.fontNames);
        Equal("Meiryo", LoadedFontSummary);
        // The same size gives back the cached font, while size 16 destroys it and creates a new
        // one.
        Same(font, EnsureFont(14, true));
        var bigger = EnsureFont(16, true);
        True(font.Destroyed);
        Equal(16, bigger.fontSize);
        JapaneseFontHelper.Dispose();
        True(bigger.Destroyed);
        Null(LoadedFont);
    }

    [Fact]
    public void FontFallsBackToUnityDefault()
    {
        Font.OSFontLookup = () => new[] { "Arial" };
        Null(EnsureFont(14, true));
        Equal("Fallback (Unity Default)", LoadedFontSummary);
        // A lookup that throws is expected to give null and the "Fallback (Error)" summary instead
        // of propagating.
        Font.OSFontLookup = () => throw new InvalidOperationException();
        Null(EnsureFont(14, true));
        Equal("Fallback (Error)", LoadedFontSummary);
        Null(EnsureFont(14, false));
        Equal("Unity Default", LoadedFontSummary);
    }
}
