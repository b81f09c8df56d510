// Empty stand-ins for plug-in namespaces and types that the scripts only name.
namespace HedgehogTeam.EasyTouch { }
namespace QuickEngine.Extensions { }
namespace BehaviorDesigner.Runtime.Tasks.Unity.Math { }
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityVector3 { }
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject { }

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The Google Mobile Ads versions carry members, such as AdSize.Banner, that these lack.
    /// </summary>
    public class AdRequest { }
    public class AdSize { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> where R : Result { }
    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult { }
}
