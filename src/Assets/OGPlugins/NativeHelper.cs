using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public delegate void OnAppStoreCloseDelegate();

public delegate void OnAlertDismissedDelegate(int buttonIndex);

public class OGNativeHelper : BasePlugin, IOGNativeHelper
{
	private int alertIdx = 0;
	private class Alert
	{
		public int AlertIdx { get; set; }
		public OnAlertDismissedDelegate del { get; set; }
		public int ButtonIndex { get; set; } // Used for passing the dismiss index to coroutine
	}
    private List<Alert> Alerts = new List<Alert>();
    
    [HideInInspector]
    private bool isAppStoreOpened = false; // Used for detecting if appstore closed for callback

    public OnAppStoreCloseDelegate onAppStoreCloseDelegate = null;
    
    private OnKeyboardDoneEvent m_onKeyboardDoneEvent = null;
    private TouchScreenKeyboard m_keyboard;

    private AndroidJavaObject m_jo = null;
    private AndroidJavaObject m_jo_v2 = null;
	
    public OGNativeHelper()
    {
    }
    
    public override void Init() 
    {
        if ( Application.isEditor )
        {
            return;
        }
        
        #if UNITY_ANDROID && !UNITY_EDITOR
        m_jo = new AndroidJavaObject("com.rentelor.OGNativeHelper");
        m_jo_v2 = new AndroidJavaObject("com.rentelor.OGNativeHelper_v2");       
        #endif
    }

    public void ShowAlert(string title, string message, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
    {
        ShowAlert(title, message, string.Empty, positiveButtonTitle, onAlertDismissedDelegate);
	}
	
	public void ShowAlert(string title, string message, string negativeButtonTitle, string positiveButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
    {    		
    	alertIdx++;
    	
    	Alerts.Add(new Alert { AlertIdx = alertIdx, del = onAlertDismissedDelegate});
    	
    	Debug.Log("ShowAlert alertIdx " + alertIdx);
    	
    	#if UNITY_ANDROID && !UNITY_EDITOR
    	m_jo_v2.Call("ShowAlert", title, message, negativeButtonTitle, positiveButtonTitle, alertIdx);
    	#elif UNITY_IPHONE && !UNITY_EDITOR
        iOSDialogInteractionTextBox alert = new iOSDialogInteractionTextBox("Inc");
        alert.TagInt = alertIdx;
        alert.title = title;
        alert.message = message;
        alert.negativeButtonTitle = negativeButtonTitle;
        alert.positiveButtonTitle = positiveButtonTitle;
        alert.parentGO = TechMgr.BaseView.gameObject;
        alert.dismissGOMethodName = "OnAlertDismissed";
		alert.callbackMonoDelegate = sender =>
        {
            Debug.LogFormat("iOSDialogInteractionTextBox Pressed buttonIndex[{0}], text[{1}], TagInt[{2}]", sender.dismissedButtonIndex, sender.interactionTextBox.text, sender.TagInt);
            Debug.Log("Alerts.Count " + Alerts.Count);
            
            // SEARCH FOR: callback signature 1
            Alert alertData = Alerts.Find((item) => {
            	Debug.Log("Search alert for dismissal callback. alert.AlertIdx, sender.TagInt " + item.AlertIdx + " | " + sender.TagInt);
            	
            	return item.AlertIdx == sender.TagInt;
            });
            Alerts.Remove(alertData);
            
            if ( alertData != null && alertData.del != null)
            {
				alertData.ButtonIndex = sender.dismissedButtonIndex;
            	StartCoroutine(PerformAlertDismissedCallBack(alertData));
            }            
        };
                
        alert.Show();
    	#else
    	#endif
    }

    public void OnAlertDismissed(string callbackStr)
    {
        Debug.Log("OnAlertDismissed " + callbackStr);

        int[] intAry = OGTechUtil.ConvertStringtoIntArray(callbackStr);

        // SEARCH FOR: callback signature 1
        Alert alertData = Alerts.Find((alert) => {
            return alert.AlertIdx == intAry[1];
        });
        Alerts.Remove(alertData);
        
        if ( alertData != null && alertData.del != null)
        {
            alertData.ButtonIndex = intAry[0];
            StartCoroutine(PerformAlertDismissedCallBack(alertData));
        }
    }

    IEnumerator PerformAlertDismissedCallBack(Alert alert)
    {
        // there would be error if call back would triggered before object destroy, we wait til end of frame
        yield return new WaitForEndOfFrame();

        alert.del(alert.ButtonIndex);
    }
    
    public void ShowViralSurvey()
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        if (TechMgr.Analytics.m_autoDb.viralSurveyScore == -1 && TechMgr.Stats.AccumAppTimeInSeconds > 60 * 10 )
        {
            m_jo_v2.Call("ShowViralSurvey", "Quick Survey : Will you recommend to your friend?", "1 - Least likely", "2", "3", "4", "5 - Most likely");
        }

        #elif UNITY_IOS
        if (TechMgr.Analytics.m_autoDb.viralSurveyScore == -1 && TechMgr.Stats.AccumAppTimeInSeconds > 60 * 10 )
        {
            iOSDialogInteractionTextBox ask = new iOSDialogInteractionTextBox("Inc");
            ask.title = "Quick Survey";
            ask.message = "Will you recommend this game to your friend?";
            ask.negativeButtonTitle = "No";
            ask.positiveButtonTitle = "Yes";
            ask.parentGO = TechMgr.BaseView.gameObject;
            ask.dismissGOMethodName = "OnViralSurveyDismissed";
            ask.Show();
        }
        #else
        #endif
    }
    
    public void __ShowViralSurvey()
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        m_jo_v2.Call("ShowViralSurvey", "Quick Survey : Will you recommend to your friend?", "1 - Least likely", "2", "3", "4", "5 - Most likely");
                
        #elif UNITY_IOS
        iOSDialogInteractionTextBox ask = new iOSDialogInteractionTextBox("Inc");
        ask.title = "Quick Survey";
        ask.message = "Will you recommend this game to your friend?";
        ask.negativeButtonTitle = "No";
        ask.positiveButtonTitle = "Yes";
        ask.parentGO = TechMgr.BaseView.gameObject;
        ask.dismissGOMethodName = "OnViralSurveyDismissed";
        ask.Show();

        #else
        #endif
    }

    public void OnViralSurveyDismissed(string callbackStr)
    {
        TechMgr.Analytics.m_autoDb.viralSurveyScore = int.Parse(callbackStr) + 1;
        
        if (OGKey.EnableTechLogs)
		{
        	Debug.Log("viralSurveyScore : " + TechMgr.Analytics.m_autoDb.viralSurveyScore);
		}
    }
    
    public void OnAppStoreClose(string message)
    {
        if (isAppStoreOpened)
        {
            //Send notice to user that he's returned from appstore
            if (LogEnabled )
            {
                Debug.Log("<<<<< [CALLBACK] OGNativeAppStore.OnInAppAppStoreClosed() called received");
            }

            isAppStoreOpened = false;

            if (onAppStoreCloseDelegate != null)
            {
                onAppStoreCloseDelegate();    
            }            
        }
    }

    public override void _OnApplicationPause(bool pauseStatus)
    {
        if (Application.isEditor)
        {
            return;
        }

        if (!pauseStatus)
        {
            // Resume from pause, we'll try to send back the appstore close callback b4 back to the normal stage.
            OnAppStoreClose(null);
        }
    }
	
    /// <summary>
    /// Detects the app, returns true if app found, else false (ios always return false).
    /// </summary>
	/// <returns><c>true</c>, if app was detected, <c>false</c> otherwise.</returns>
	/// <param name="iOSDeepLink">IOS deep link.</param>
	/// <param name="androidPackageName">Android package name.</param>
	public bool DetectApp(string iOSDeepLink, string androidPackageName)
	{
        bool returnValue = false;

        if (!Application.isEditor)
        {
            if (string.IsNullOrEmpty(iOSDeepLink) || string.IsNullOrEmpty(androidPackageName) )
            {
                if (LogEnabled)
                {
                    Debug.Log("[ OGDeepLink ] DetectApp() :: Unable to detect game. iOSDeepLink or androidPackageName is null.");
                }

                return false;
            }
            
            #if UNITY_ANDROID && !UNITY_EDITOR
            returnValue = m_jo.Call<bool>("DetectGame", androidPackageName);
            #elif UNITY_IOS && !UNITY_EDITOR
            //ios not applicable
            #endif

        }
		return returnValue;
	}
	
    /// <summary>
    /// Opens the app (not applicable on ios).
    /// </summary>
	/// <param name="iOSDeepLink">IOS deep link.</param>
	/// <param name="androidPackageName">Android package name.</param>
	public void OpenApp(string iOSDeepLink, string androidPackageName)
	{
		if ( !Application.isEditor )
		{
            if (iOSDeepLink == null || androidPackageName == null)
            {
                if (LogEnabled)
                {
                    Debug.Log("[ OGDeepLink ] OpenGame() :: Unable to open game. iOSDeepLink or androidPackageName is null.");
                }
                
                return;
            }

            #if UNITY_ANDROID && !UNITY_EDITOR
            m_jo.Call("OpenGame", androidPackageName);
            #elif UNITY_IOS && !UNITY_EDITOR
            //ios not applicable
            #endif
		}
    	
    	return;
	}

    #region ICLOUD Backup

    // https://developer.apple.com/library/ios/qa/qa1719/_index.html

    public bool ExcludeFilePathFromICloudBackup(string filePath)
    {
        if (!Application.isEditor)
        {
        }

        return false;
    }

    #endregion ICLOUD Backup

    #region Keyboard

    // openKeyboard Hack
    public void OpenKeyboard(string text, 
    	OnKeyboardDoneEvent onKeyboardDoneEvent,
        TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
        bool autocorrection = true, 
        bool multiline = false,
        bool secure = false, 
        bool alert = false,
        string textPlaceholder = "") 
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        m_onKeyboardDoneEvent = onKeyboardDoneEvent;
        
        m_keyboard = TouchScreenKeyboard.Open(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
		
        StartCoroutine("OnOpenKeyboard");
        #elif UNITY_IPHONE && !UNITY_EDITOR
		iOSDialogInteractionTextBox keyboard = new iOSDialogInteractionTextBox("Inc");
		keyboard.title = "";
		keyboard.message = "";
		keyboard.parentGO = TechMgr.BaseView.gameObject;
		keyboard.dismissGOMethodName = "OnOpenKeyboard";

		keyboard.callbackMonoDelegate = (iOSDialogInteractionTextBox sender) => 
			{
				Debug.LogFormat("iOSDialogInteractionTextBox Pressed buttonIndex[{0}], text[{1}]", sender.dismissedButtonIndex, sender.interactionTextBox.text);
                Debug.Log("<<< value : " + keyboard.interactionTextBox.text);
				if (onKeyboardDoneEvent != null)
		        {
		            onKeyboardDoneEvent(keyboard.interactionTextBox.text);
		        }
		    };


		keyboard.Show();        
        #else
        if (onKeyboardDoneEvent != null)
        {
            onKeyboardDoneEvent("");
        }
        #endif
    }
    
    IEnumerator OnOpenKeyboard()
    {
    	while (m_keyboard != null)
    	{
    		if (m_keyboard.done)
    		{
    			string text = m_keyboard.text;
    			m_keyboard = null;
    			if (m_onKeyboardDoneEvent != null)
                {
                    // Dispose keyboard for successful input and send them text
                    m_onKeyboardDoneEvent(text);
                    m_onKeyboardDoneEvent = null;
                    break;
                }
    		}
    		
    		yield return new WaitForEndOfFrame();
    	}
    	
    	StopCoroutine("OnOpenKeyboard");
    }

    #endregion


    #region Share

    private string screenshotFilePath
    {
        get
        {
            return Application.persistentDataPath + "/Screenshot.png";
        }
    }

    public void TakeScreenshot()
    {
        StartCoroutine(TakeScreenshotCoroutine());
    }

    public void ShareWithLastScreenshot(string message, string link)
    {
        StartCoroutine(ShareWithLastScreenshotCoroutine(message, link));
    }

    public void TakeScreenshotAndShare(string message, string link)
    {
        StartCoroutine(TakeScreenshotAndShareCoroutine(message, link));
    }

    public void ShareCustomImage(string message, string link, string imageFilePath)
    {        
        // Check exist of imageFilePath
        if (!File.Exists(imageFilePath))
        {
            if (LogEnabled)
            {
                Debug.LogError("Image file not found: " + imageFilePath + ", Share Terminated");
            }
            
            return;
        }

        if (message == null)
        {
            if (LogEnabled)
            {
                Debug.LogError("No message found,  Share Terminated");
            }

            return;
        }        

        // Prepare and share
        StartCoroutine(ShareCustomImageCoroutine(message, link, imageFilePath));
    }

    public void ShareGIFLink(string message, string link)
    {
        StartCoroutine(ShareGIFCoroutine(message, link));
    }

    IEnumerator TakeScreenshotCoroutine()
    {
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(TakeScreenshotImplement());
    }

    IEnumerator ShareWithLastScreenshotCoroutine(string message, string link)
    {
        yield return new WaitForEndOfFrame();

        if (!File.Exists(screenshotFilePath))
        {
            yield return StartCoroutine(TakeScreenshotImplement());
        }

        ShareCustomImage(message, link, screenshotFilePath);
    }

    IEnumerator TakeScreenshotAndShareCoroutine(string message, string link)
    {
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(TakeScreenshotImplement());

        ShareCustomImage(message, link, screenshotFilePath);
    }

    IEnumerator ShareCustomImageCoroutine(string message, string link, string imageFilePath)
    {
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(ShareCustomImageImplement(message, link, imageFilePath));
    }

    IEnumerator TakeScreenshotImplement()
    {
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply ();

        // Encode texture into PNG
        var bytes = tex.EncodeToPNG();
        GameObject.Destroy(tex);

        File.WriteAllBytes(screenshotFilePath, bytes);

        if (LogEnabled)
        {
            Debug.Log("OGNativeHelper TakeScreenshotImplement screenshotFilePath " + screenshotFilePath);
        }

        yield return null;
    }

    IEnumerator ShareCustomImageImplement(string message, string link, string imageFilePath)
    {
        if (!Application.isEditor)
        {
            #if UNITY_ANDROID && !UNITY_EDITOR
            // String message, String linkUrl, String imageFilePath
            m_jo.Call("ShareCustomImage", message, link, imageFilePath);
            #elif UNITY_IPHONE && !UNITY_EDITOR

            iOSShareUtils.Share(message, link, imageFilePath);
            #else
            #endif
        }

        yield return null;
    }

    IEnumerator ShareGIFCoroutine(string message, string link)
    {
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(ShareGIFLinkImplement(message, link));
    }

    IEnumerator ShareGIFLinkImplement(string message, string link)
    {
        if (!Application.isEditor)
        {
            #if UNITY_ANDROID && !UNITY_EDITOR
            m_jo_v2.Call("ShareGIFLink", message, link);
            #elif UNITY_IPHONE && !UNITY_EDITOR
            // IMPORTANT: iOS return to same activity, that means not return back. iOS doesn't provide mechanism for pasting image from clipboard, it can only pass URL.

            iOSShareUtils.ShareGIFLink(message, link);
            #else
            #endif
        }

        yield return null;
    }

    #endregion Share

    #region Store

    public string GetUniqueDeviceID()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        return SystemInfo.deviceUniqueIdentifier;
        #else
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        var ContentResolver = activity.Call<AndroidJavaObject>("getContentResolver");

        // https://developer.android.com/reference/android/provider/Settings.Secure.html#ANDROID_ID

        //    https://stackoverflow.com/questions/2785485/is-there-a-unique-android-device-id
        // TELEPHONY_SERVICE (invalid for tablet)
        // AdvertisingId (optional, play store only)
        // Secure (official way)

        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
        string android_id = secure.CallStatic<string>("getString", ContentResolver, "android_id"); 

        return android_id;
        #endif
    }

    #endregion

    #region Backdoor

    public override void _RegisterBackdoor()
    {
        TechMgr.Backdoor.AddTitle("[ OGNativeHelper ]");

        TechMgr.Backdoor.AddButton("Enable/Disable Logs", () => {
            LogEnabled = !LogEnabled;
            TechMgr.Backdoor.SetStatus("OGNativeHelper Log Enabled = " + LogEnabled);
        });

        TechMgr.Backdoor.AddSpacing();

        TechMgr.Backdoor.AddButton("Show Alert", () => {
            ShowAlert("Title", "This is a sample message ★", "No, thanks", "★Let's do it!★", (buttonIndex) => { 
                ShowAlert("Alert Callback 1", string.Format("You tap the [ {0} ] button", buttonIndex == 0 ? "No, thanks" : "★Let's do it!★"), "No", "Yes", (subAlert1ButtonIndex) => {
                    ShowAlert("Alert Callback 2", string.Format("You tap the [ {0} ] button", subAlert1ButtonIndex == 0 ? "No" : "Yes"), "No", "Yes", (subAlert2ButtonIndex) => {
                        ShowAlert("Alert Callback 3", string.Format("You tap the [ {0} ] button", subAlert2ButtonIndex == 0 ? "No" : "Yes"), "No", "Yes", (subAlert3ButtonIndex) => {
                            ShowAlert("Alert Callback 4", string.Format("You tap the [ {0} ] button", subAlert3ButtonIndex == 0 ? "No" : "Yes"), "No", "Yes", (subAlert4ButtonIndex) => {
                                ShowAlert("Alert Callback 5", string.Format("You tap the [ {0} ] button", subAlert4ButtonIndex == 0 ? "No" : "Yes"), "No", "Yes", (subAlert5ButtonIndex) => {
                                    ShowAlert("Alert Callback 6", string.Format("You tap the [ {0} ] button", subAlert5ButtonIndex == 0 ? "No" : "Yes"), "No", "Yes", (subAlert6ButtonIndex) => {
                                        TechMgr.Backdoor.SetStatus(string.Format("Alert Callback 7 == You tap the [ {0} ] button", subAlert6ButtonIndex == 0 ? "No" : "Yes"));
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });

        TechMgr.Backdoor.AddButton("Show Viral Alert", () => {
            __ShowViralSurvey();
        });

        TechMgr.Backdoor.AddSpacing();

        TechMgr.Backdoor.AddButton("Take Screenshot", () => {
            TakeScreenshot();
            TechMgr.Backdoor.SetStatus("Screenshot Taken");
        });
        
        TechMgr.Backdoor.AddButton("Share", () => { 
            ShareWithLastScreenshot("Think you can do better? Download Toughest Game Ever 2! #Games", "http://links.example/share");
            TechMgr.Backdoor.SetStatus("Shared");
        });


        TechMgr.Backdoor.AddButton("Take Screenshot & Share", () => { 
            TakeScreenshotAndShare("Think you can do better? Download Toughest Game Ever 2! #Games", "http://links.example/share");
            TechMgr.Backdoor.SetStatus("Screenshot Taken and Shared");
        });

        TechMgr.Backdoor.AddSpacing();


        if (!Application.isEditor)
        {
            TechMgr.Backdoor.AddButton("Open Device AppStore", () => {
                isAppStoreOpened = true;
                Application.OpenURL("http://www.rentelorstudio.example/testdeeplink.html?deeplink=" + OGKey.DeepLinkScheme);                
            });

            TechMgr.Backdoor.AddButton("Deeplink Test", () => {
              
                Application.OpenURL("http://www.rentelorstudio.example/testdeeplink.html?deeplink=" + OGKey.DeepLinkScheme); 
            });

            TechMgr.Backdoor.AddButton("Detect App Installed (Tough2)", () => {
                bool appDetected = DetectApp("tough2sd", "com.rentelor.noone");

                string str = string.Format("Tough2 installed: [ {0} ]", appDetected ? "Yes" : "No");
                TechMgr.Backdoor.SetStatus(str);
            });
            
            TechMgr.Backdoor.AddButton("Open App (Tough2)", () => {
                OpenApp("tough2sd", "com.rentelor.noone"); // app not exist
            });

            TechMgr.Backdoor.AddSpacing();

            TechMgr.Backdoor.AddButton("Show Keyboard", () => {
                OpenKeyboard(
                    "Prefilled Text", 
                    (text) => { 
                        if (LogEnabled)
                        {
                            Debug.LogFormat("<<<<< [CALLBACK] OGNativeHelperSample :: OnKeyboardDone callback received\nText=[{0}]\n\n",
                                text);
                        }
                    }, 
                    keyboardType: TouchScreenKeyboardType.Default,
                    autocorrection: true, 
                    multiline: false, 
                    secure: false, 
                    alert: false,
                    textPlaceholder: "");                
            });

            TechMgr.Backdoor.AddSpacing();

            TechMgr.Backdoor.AddButton("Print Unique Device ID", () => {
                Debug.Log("Unique Device ID = " + GetUniqueDeviceID());
            });

            TechMgr.Backdoor.AddSpacing();

        }
    }
	#endregion Backdoor	
}
