// Stand-in for the game's Steamworks binding: the leaderboard upload the add-on blocks.
using System;
using System.Runtime.CompilerServices;

namespace Steamworks
{
    public static class SteamUserStats
    {
        // Sends a score to the online leaderboard; here it prints it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UploadLeaderboardScore(int score)
        {
            Console.WriteLine($"Leaderboard upload sent: {score}");
            return true;
        }
    }
}
