/*
 * Holds one leaderboard identifier as a compile-time constant string.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public static class GPGSIds
{
    public const string leaderboard_leaders = "YOUR_LEADERBOARD_ID";
}
