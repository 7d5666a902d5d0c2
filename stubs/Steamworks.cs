// Stand-in for the game's Steamworks binding: the leaderboard upload (printed here).
using System;
using System.Runtime.CompilerServices;

namespace Steamworks
{
    public static class SteamUserStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UploadLeaderboardScore(int score)
        {
            Console.WriteLine($"Leaderboard upload sent: {score}");
            return true;
        }
    }
}
