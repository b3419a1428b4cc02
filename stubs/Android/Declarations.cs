// Stand-in for the Android Google Play services types that the UNITY_ANDROID plugin files in src/
// name: plain declarations, as nothing calls them.
public class Status { }

public class PlayerStats { }

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
