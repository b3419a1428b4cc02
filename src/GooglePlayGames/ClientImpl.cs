/*
 * Declares a progress-report delegate and a client contract. The contract builds a platform
 * configuration, creates token clients, sets popup gravity on a native API client, and fetches
 * player stats by callback.
 */
namespace GooglePlayGames
{
    internal delegate void ReportProgress(
        string id, double progress, System.Action<bool> callback);
    internal interface IClientImpl {
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration (
            BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void SetGravityForPopups(System.IntPtr apiClient,
            BasicApi.Gravity gravity);

        void GetPlayerStats(System.IntPtr apiClientPtr,
            System.Action <BasicApi.CommonStatusCodes,
            BasicApi.PlayerStats> callback);
    }
}
