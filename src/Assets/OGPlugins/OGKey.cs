/// <summary>
/// Static fields, not constants, so other code may change them at run time.
/// </summary>
public static class OGKey
{
    // Tech switches: every plugin on
    public static bool EnableTechLogs = true;
    public static bool EnableAllTech = true;
    public static bool EnableOGGoogleAnalytics = true;
    public static bool EnableOGGeoip = true;

    public static string DeepLinkScheme = "pingpongking";

    // The game's store page, opened by the rate-us prompt
    public static string StoreURL = "https://play.google.com/store/apps/details?id=com.rentelor.pingpongking";
}
