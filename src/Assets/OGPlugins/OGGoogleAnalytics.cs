/*
 * Wraps Firebase Analytics for the game. Init checks Firebase dependencies asynchronously; on
 * success it enables collection, sets the user ID from the analytics user GUID, optionally sets a
 * country property from a geo-IP lookup, and logs a first-open event for a new install. The
 * check's result is stored in dependencyStatus, which each public wrapper tests before forwarding
 * to FirebaseAnalytics. Calls made before the check finishes, or after it fails, are dropped with
 * an optional log line. _RegisterBackdoor adds debug buttons for a test event, a user ID and a
 * user property.
 */
using System;
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class OGGoogleAnalytics : BasePlugin, IOGGoogleAnalytics
{
    /// <summary>
    /// Starts as not available, so every wrapper below does nothing until the dependency check in
    /// Init reports Available.
    /// </summary>
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
	
	public OGGoogleAnalytics() 
	{
	}
	
	public override void Init()
	{
        // When either switch is off, dependencyStatus never changes from its initial value, so
        // every later wrapper call is ignored.
        if (!OGKey.EnableAllTech || !OGKey.EnableOGGoogleAnalytics)
        {
            return;
        }

        Debug.Log("Sam FirebaseApp Init");
        // Read now: GameMgr.Init clears it once the new install is saved
        bool isFirstOpen = TechMgr.Datastore.GameDb.isVirginDb;
        // Perform these Steps in order
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => 
        {
            // Reading Result throws if the dependency task faulted. Otherwise this shared field is
            // what the guards in the other methods test.
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available) 
            {
                if (LogEnabled)
                {
                    Debug.Log("Enabling data collection.");
                }

                // Enable Analytics before setting Property or Event
                Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

                if (LogEnabled)
                {
                    Debug.Log("Set User Property");
                }
                
                // The user ID is set directly here, because dependencyStatus has only just become
                // Available inside this same callback.
                Firebase.Analytics.FirebaseAnalytics.SetUserId(TechMgr.Analytics.m_autoDb.userGuid);

                // Get geo ip country code and update user's "country" property;
                if (OGKey.EnableOGGeoip)
                {
                    // Only the ISO code is used. It is passed to SetUserProperty even when
                    // isDetectSuccess is false.
                    TechMgr.Geoip.DetectCountry((isDetectSuccess, iso_code, geoname_id, names) => {
                        TechMgr.Backdoor.SetStatus("Detect Done");
                        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("country", iso_code);
                    });
                }
                
                // Log first open Event
                if (!isFirstOpen)
                {
                    // Returning here skips only the first-open event. Collection, the user ID and
                    // any country lookup already started stay in effect.
                    return;
                }

                if (LogEnabled)
                {
                    Debug.Log("First App Open");
                }
                // Uses the stored first-active date formatted as a long date string, so the value
                // follows the device's culture settings.
                Firebase.Analytics.FirebaseAnalytics.LogEvent (
                    "App_First_Open",
                    "DateTime",
                    TechMgr.Stats.db.dateTimeFirstActive.ToLongDateString()
                );
            }
            else 
            {
                // After a failed check, dependencyStatus keeps the failed value, and the wrappers
                // below keep ignoring calls.
                Debug.LogError(String.Concat("Could not resolve all Firebase dependencies: ",dependencyStatus));
            }
        });
	}

    public void SetAnalyticsEnable(bool isEnable)
    {
        // Same guard in every wrapper: a call made before the async check reports Available is
        // dropped, not queued.
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {
                Debug.Log("Dependency status is not available");    
            }            
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(isEnable);
    }
    
    public void SetCurrentScreen(string currentScreenName, string currentClassName)
    {
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {
                Debug.Log("Dependency status is not available");                
            }            
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(currentScreenName, currentClassName);
    }
    
    public void SetUserId(string userId)
    {
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {
                Debug.Log("Dependency status is not available");                
            }            
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.SetUserId(userId);	    
    }

    public void SetUserProperty(string propertyName, string propertyValue)
    {
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {                
                Debug.Log("Dependency status is not available");
            }            
            return;
        }
        
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty(propertyName, propertyValue);	    
    }

    public void LogEmptyEvent(string eventName)
    {
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {
                Debug.Log("Dependency status is not available");
            }            
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName);
    }

    /// <summary>
    /// Int and float overloads forward to the matching FirebaseAnalytics.LogEvent overload, so the
    /// parameter keeps its numeric type.
    /// </summary>
    public void LogIntParameterEvent(string eventName, string parameterName, int parameterValue)
    {
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {
                Debug.Log("Dependency status is not available");
            }            
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, parameterName, parameterValue);
    }

    public void LogFloatParameterEvent(string eventName, string parameterName, float parameterValue)
    {
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            if (LogEnabled)
            {
                Debug.Log("Dependency status is not available");
            }            
            return;
        }

        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, parameterName, parameterValue);
    }
	
	public override void _RegisterBackdoor()
	{
        if (!OGKey.EnableAllTech || !OGKey.EnableOGGoogleAnalytics)
        {
            return;
        }

        TechMgr.Backdoor.AddButton("Enable/Disable Logs", () => { m_logEnabled = !m_logEnabled; });

        TechMgr.Backdoor.AddSpacing();

        TechMgr.Backdoor.AddTitle("[ OGGoogleAnalytics ]");

        // These debug buttons call FirebaseAnalytics directly, without the dependencyStatus guard
        // the public wrappers use.
        TechMgr.Backdoor.AddButton("Log Empty Event", () => { 
            Firebase.Analytics.FirebaseAnalytics.LogEvent (
                "Backdoor_Test");
        });

        TechMgr.Backdoor.AddButton("Set user ID", () => { 
            // The first argument is the prefilled keyboard text, not a prompt. In the editor
            // OpenKeyboard reports an empty string right away.
            TechMgr.NativeHelper.OpenKeyboard("Enter user ID", 
                text => {
                    // An empty or null result, such as the editor's empty string, leaves the user
                    // ID unchanged.
                    if (!string.IsNullOrEmpty(text))
                    {
                        Firebase.Analytics.FirebaseAnalytics.SetUserId(text);
                    }
                },
                TouchScreenKeyboardType.Default);
        });

        TechMgr.Backdoor.AddButton("Set user Property",  () => { 
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty("favorite_food", "rentelor");
        });
	}
}
