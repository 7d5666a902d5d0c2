/*
 * Applies Harmony patches by category: CoreSafety from Awake, Features (none yet) from Start.
 */
using HarmonyLib;
using Steamworks;

namespace CloverPitAllInOne.Patches
{
    public static class PatchManager
    {
        public static void ApplyCoreSafetyPatches(Harmony harmony) =>
            harmony.PatchCategory(typeof(PatchManager).Assembly, "CoreSafety");

        public static void ApplyConditionalFeaturePatches(Harmony harmony) =>
            harmony.PatchCategory(typeof(PatchManager).Assembly, "Features");
    }

    // Keeps the add-on's runs off the online leaderboard: the upload is skipped and reports failure.
    [HarmonyPatch(typeof(SteamUserStats), nameof(SteamUserStats.UploadLeaderboardScore))]
    [HarmonyPatchCategory("CoreSafety")]
    internal static class LeaderboardUploadPatch
    {
        private static bool Prefix(ref bool __result)
        {
            __result = false;
            return false;
        }
    }
}
