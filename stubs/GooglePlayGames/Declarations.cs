// Stand-in for the rest of the Google Play Games plugin: the client configuration the game builds,
// and plain declarations of the types that the plugin files in src/ name.
namespace GooglePlayGames
{
    interface TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public class PlayerStats { }

    public enum CommonStatusCodes { }

    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}
