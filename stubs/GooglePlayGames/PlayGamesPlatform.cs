// Stand-in for the Google Play Games plugin's platform (a sign-in service): the one local player
// signs in on request, the callback arriving on the next frame as the plugin's callbacks come back
// later on the main thread, and signs out at once.
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        PlayGamesPlatform() => SavedGame = new SavedGameClient(user);

        public static PlayGamesPlatform Instance { get; private set; }
        public ILocalUser localUser => user;
        public SavedGameClient SavedGame { get; }

        /// <summary>Keeps the active platform while the game runs; a fresh start (no active platform) gets a new one.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) =>
            Instance = Social.Active as PlayGamesPlatform ?? new PlayGamesPlatform();

        public static void Activate() => Social.Active = Instance;

        public void Authenticate(System.Action<bool> callback, bool silent)
        {
            var later = new GameObject("PlayGamesCallback").AddComponent<PlayGamesCallback>();
            Object.DontDestroyOnLoad(later.gameObject);
            later.callback = () =>
            {
                user.authenticated = true;
                callback(true);
            };
        }

        public void SignOut() => user.authenticated = false;
    }

    class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; set; }
    }

    class PlayGamesCallback : MonoBehaviour
    {
        internal System.Action callback;

        void Start()
        {
            callback();
            Destroy(gameObject);
        }
    }
}
