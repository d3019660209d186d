// Stand-in for SDK namespaces the game's files import but use nothing from (Unity's EventSystems and
// Purchasing modules, GameAnalytics, LitJson, Tao, CitrusFramework, Stores). Each namespace holds one
// placeholder type only so that the `using` lines resolve.

namespace UnityEngine.EventSystems
{
    /// <summary>Placeholder: nothing of Unity's event system is used.</summary>
    public static class EventSystemsStandIn { }
}

namespace UnityEngine.Purchasing
{
    /// <summary>Placeholder: nothing of Unity IAP is used (billing goes through TechMgr.Billing).</summary>
    public static class PurchasingStandIn { }
}

namespace GameAnalyticsSDK
{
    /// <summary>Placeholder: nothing of the GameAnalytics SDK is used.</summary>
    public static class GameAnalyticsSDKStandIn { }
}

namespace LitJson
{
    /// <summary>Placeholder: nothing of LitJson is used.</summary>
    public static class LitJsonStandIn { }
}

namespace Tao
{
    /// <summary>Placeholder: nothing of Tao is used.</summary>
    public static class TaoStandIn { }
}

namespace Tao.Data
{
    /// <summary>Placeholder: nothing of Tao.Data is used.</summary>
    public static class TaoDataStandIn { }
}

namespace CitrusFramework
{
    /// <summary>Placeholder: nothing of CitrusFramework is used.</summary>
    public static class CitrusFrameworkStandIn { }
}

namespace CitrusFramework.Search
{
    /// <summary>Placeholder: nothing of CitrusFramework.Search is used.</summary>
    public static class CitrusFrameworkSearchStandIn { }
}

namespace Stores
{
    /// <summary>Placeholder: nothing of Stores is used.</summary>
    public static class StoresStandIn { }
}
