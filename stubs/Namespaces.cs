// Stand-in for SDK namespaces the game's files import but use nothing from (Unity's EventSystems and
// Purchasing modules, GameAnalytics, LitJson, Tao, CitrusFramework, Stores). Each namespace holds one
// placeholder type only so that the `using` lines resolve.

namespace UnityEngine.EventSystems
{
    public static class EventSystemsStandIn { }
}

namespace UnityEngine.Purchasing
{
    public static class PurchasingStandIn { }
}

namespace GameAnalyticsSDK
{
    public static class GameAnalyticsSDKStandIn { }
}

namespace LitJson
{
    public static class LitJsonStandIn { }
}

namespace Tao
{
    public static class TaoStandIn { }
}

namespace Tao.Data
{
    public static class TaoDataStandIn { }
}

namespace CitrusFramework
{
    public static class CitrusFrameworkStandIn { }
}

namespace CitrusFramework.Search
{
    public static class CitrusFrameworkSearchStandIn { }
}

namespace Stores
{
    public static class StoresStandIn { }
}
