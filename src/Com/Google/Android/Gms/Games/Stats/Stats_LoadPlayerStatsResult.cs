/*
 * A load result that also carries a Status and hands back the loaded PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResult : Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}
