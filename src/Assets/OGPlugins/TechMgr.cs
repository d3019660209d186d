/*
 * Starts the tech layer on its GameObject. Awake creates the services, adds each plugin as a
 * component, subscribes to backdoor authorization and then runs every plugin's Init in the order
 * the plugins were added. Start then hands over to GameMgr.Init. Plugins and services are reached
 * through static fields, so other code can use them only after this Awake. Pause events and
 * backdoor authorization go to every plugin in that same order.
 */
using UnityEngine;
using System.Collections.Generic;

public class TechMgr : MonoBehaviour
{
    // Plugins (components on this GameObject)
    public static OGBackdoorPanelScript Backdoor;
    public static OGDatastore Datastore;
    public static OGStats Stats;
    public static OGRateUs RateUs;
    public static IOGNativeHelper NativeHelper;

    // Services
    public static OGAnalytics Analytics;
    public static OGGeoip Geoip;
    public static OGRemote Remote;
    public static OGBilling Billing;
    public static OGAd Ad;
    public static OGCrossSell CrossSell;

    private List<BasePlugin> m_plugins = new List<BasePlugin>();

    void Awake()
    {
        // Services first: the plugins' Init may use them
        Analytics = new OGAnalytics();
        Geoip = new OGGeoip();
        Remote = new OGRemote();
        Billing = new OGBilling();
        Ad = new OGAd();
        CrossSell = new OGCrossSell();

        // Plugins, in Init order
        Datastore = AddPlugin<OGDatastore>();
        // Added after Datastore; Datastore's wipe later calls TechMgr.Stats.ResetDb through this
        // field.
        Stats = AddPlugin<OGStats>();
        Backdoor = AddPlugin<OGBackdoorPanelScript>();
        RateUs = AddPlugin<OGRateUs>();
        NativeHelper = AddPlugin<OGNativeHelper>();
        AddPlugin<OGGoogleAnalytics>();

        // Subscribed before GameMgr's own handler (GameMgr.Init subscribes later)
        Backdoor.onBackdoorAuthorizedDelegate += OnBackdoorAuthorized;

        // Runs only after every plugin is added and every static field is set, so any plugin's
        // Init can reach another plugin through TechMgr.
        foreach (BasePlugin plugin in m_plugins)
        {
            plugin.Init();
        }
    }

    void Start()
    {
        // The game's start
        Singleton<GameMgr>.Instance.Init();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        foreach (BasePlugin plugin in m_plugins)
        {
            plugin._OnApplicationPause(pauseStatus);
        }
    }

    T AddPlugin<T>() where T : BasePlugin
    {
        // The list order made here is the order of every later Init, pause and backdoor call.
        T plugin = gameObject.AddComponent<T>();
        m_plugins.Add(plugin);
        return plugin;
    }

    void OnBackdoorAuthorized()
    {
        foreach (BasePlugin plugin in m_plugins)
        {
            plugin._RegisterBackdoor();
        }
    }
}
