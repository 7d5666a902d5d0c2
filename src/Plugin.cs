/*
 * Boots the add-on once. Awake loads settings, applies the core safety patches through one Harmony
 * instance, and builds a hidden host object that carries the menu and the runtime controller
 * across scene loads. Start runs after Awake and reuses that Harmony instance to add the optional
 * feature patches, unless the auto-disable flag is set.
 */
using BepInEx;
using BepInEx.Logging;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.Features;
using CloverPitAllInOne.Patches;
using CloverPitAllInOne.UI;
using HarmonyLib;
using UnityEngine;

namespace CloverPitAllInOne
{
    [BepInPlugin(AllInOneGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string AllInOneGuid = "com.cloverpit.allinone";
        public const string PluginGuid = "com.cloverpit.allinone";
        public const string PluginName = "CloverPit All-In-One Mod";
        public const string PluginVersion = "2.0.0";
        public const string PackageEdition = "All-In-One";

        public const int UiWindowId = 472910;

        internal static ManualLogSource Log { get; private set; }
        public static bool IsAutoDisabledByAllInOne { get; private set; }
        private static bool _initialized;
        private static Harmony _harmony;
        private static GameObject _hostObject;
        private const string HostObjectName = "CloverPitAllInOne_Host";

        private void Awake()
        {
            // The flag is static, so a second plugin instance returns here and leaves the existing
            // host and patches untouched.
            if (_initialized) return;
            _initialized = true;
            Log = Logger;

            // Settings are bound before the host components are added, so the log line below can
            // read them.
            ModConfig.Init(Config);

            _harmony = new Harmony(AllInOneGuid);
            PatchManager.ApplyCoreSafetyPatches(_harmony);

            _hostObject = new GameObject(HostObjectName);
            // HideAndDontSave keeps the host out of the hierarchy and out of scene saves, and
            // DontDestroyOnLoad keeps it alive across scene changes.
            _hostObject.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(_hostObject);

            _hostObject.AddComponent<ModMenuUI>();
            _hostObject.AddComponent<Tab1RuntimeController>();

            Log.LogInfo(
                $"{PluginName} v{PluginVersion} [{PackageEdition}] awake " +
                $"(Toggle: {ModConfig.MenuToggleKey.Value}, Lang: {ModConfig.LanguageMode.Value} -> {Localization.CurrentLanguage}, " +
                $"Leaderboard: Disabled)");
        }

        private void Start()
        {
            if (IsAutoDisabledByAllInOne) return;
            PatchManager.ApplyConditionalFeaturePatches(_harmony);
        }
    }
}
