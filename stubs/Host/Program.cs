// Host example: loads the plug-in as BepInEx's chainloader does and runs frames as Unity does.
using System;
using CloverPitAllInOne;
using Steamworks;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<Plugin>();
Application.RunFrame();
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    var key = KeyCode.None;
    if (line.StartsWith("score "))
        Console.WriteLine($"Upload returned {SteamUserStats.UploadLeaderboardScore(int.Parse(line[6..]))}");
    else if (line.Length > 0)
        key = Enum.Parse<KeyCode>(line);
    Application.RunFrame(key);
}
Application.Quit();
