/*
 * Calls the native helper, the analytics and the backdoor panel directly. It checks their effects
 * in Log, the data folder and the game state. Alerts, screenshots and the store are checked after
 * running frames or sending pause events, because their results arrive later.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TechTests : SceneTest
{
    [Fact]
    public void AlertCallbacksRunAtTheEndOfTheFrameWithTheButtonPressed()
    {
        Start();
        OGNativeHelper nativeHelper = Find<OGNativeHelper>();
        int pressed = -1;
        // Two alerts are queued, and a dismissal does not call back at once. The callback runs
        // only after the next frame, with the button index from the reply.
        nativeHelper.ShowAlert("Title", "Message", "No", "Yes", buttonIndex => pressed = buttonIndex);
        nativeHelper.ShowAlert("Other", "Message", "OK", buttonIndex => pressed = 100 + buttonIndex);
        nativeHelper.OnAlertDismissed("1,1");
        Assert.Equal(-1, pressed);
        PlayerLoop.RunFrame(Commands.FrameTime);
        Assert.Equal(1, pressed);
        // The replies "0,1" and "0,9" call neither callback, so pressed stays 1 and never reaches
        // 100 or more.
        nativeHelper.OnAlertDismissed("0,1");
        nativeHelper.OnAlertDismissed("0,9");
        PlayerLoop.RunFrame(Commands.FrameTime);
        Assert.Equal(1, pressed);
    }

    [Fact]
    public void NativeHelperAnswersSurveyKeyboardDeviceIdAndApps()
    {
        Start();
        OGNativeHelper nativeHelper = Find<OGNativeHelper>();
        // A survey reply of "2" is expected to store a score of 3.
        nativeHelper.OnViralSurveyDismissed("2");
        Assert.Equal(3, TechMgr.Analytics.m_autoDb.viralSurveyScore);
        string typed = null;
        TechMgr.NativeHelper.OpenKeyboard("Name", text => typed = text);
        // The keyboard answers at once with empty text.
        Assert.Equal("", typed);
        // The device ID is 16 lowercase hex digits and is the same on each call.
        Assert.Matches(new Regex("^[0-9a-f]{16}$"), nativeHelper.GetUniqueDeviceID());
        Assert.Equal(nativeHelper.GetUniqueDeviceID(), nativeHelper.GetUniqueDeviceID());
        Assert.False(nativeHelper.DetectApp("tough2sd", null));
        Assert.False(nativeHelper.ExcludeFilePathFromICloudBackup("x"));
    }

    [Fact]
    public void ScreenshotAndShareWritesAPng()
    {
        Start();
        Find<OGNativeHelper>().TakeScreenshotAndShare("Think you can do better?", "https://links.example/share");
        Wait(0.1f);
        byte[] png = File.ReadAllBytes(Application.persistentDataPath + "/Screenshot.png");
        // The written file must begin with the eight-byte signature listed here.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, png.Take(8).ToArray());
        Assert.Contains("TakeScreenshotImplement", Log.ToString());
    }

    [Fact]
    public void GoogleAnalyticsInitSetsUserCountryAndFirstOpenThenLogsEvents()
    {
        Start();
        OGGoogleAnalytics analytics = Find<OGGoogleAnalytics>();
        // Start already waited for the user ID and first-open lines, so they are in Log here.
        string log = Log.ToString();
        Assert.Contains("App_First_Open", log);
        Assert.Contains(TechMgr.Analytics.m_autoDb.userGuid, log);
        Assert.Contains("country", log);

        analytics.SetCurrentScreen("HomeScene", "HomeScene");
        analytics.SetUserProperty("favorite_food", "rice");
        analytics.LogIntParameterEvent("Stage_Clear", "Stage", 5);
        analytics.LogFloatParameterEvent("Stage_Time", "Seconds", 1.5f);
        analytics.LogEmptyEvent("Empty_Event");
        log = Log.ToString();
        Assert.Contains("Stage_Clear", log);
        Assert.Contains("Stage_Time", log);
        Assert.Contains("rice", log);
        Assert.Contains("Empty_Event", log);

        // Once analytics is disabled, a logged event must not reach Log.
        analytics.SetAnalyticsEnable(false);
        analytics.LogEmptyEvent("After_Disable");
        Assert.DoesNotContain("After_Disable", Log.ToString());
    }

    [Fact]
    public void TheBackdoorKnobListsEveryPluginsRowsOnce()
    {
        Start();
        OGBackdoorPanelScript backdoor = Find<OGBackdoorPanelScript>();
        backdoor.OnKnobClick();
        string log = Log.ToString();
        // One knob click lists the sections in this order, and a second click must add nothing to
        // the log.
        int nativeHelper = log.IndexOf("[ OGNativeHelper ]");
        int analytics = log.IndexOf("[ OGGoogleAnalytics ]");
        int gameMgr = log.IndexOf("[ GameMgr ]");
        Assert.True(nativeHelper >= 0 && analytics > nativeHelper && gameMgr > analytics);
        Assert.Contains("Print Unique Device ID", log);
        backdoor.OnKnobClick();
        Assert.Equal(log, Log.ToString());

        // The same backdoor button turns the game hack on and then off.
        backdoor.OnButtonClick("Enable Game Hack");
        Assert.True(Game.isEnableGameHack);
        backdoor.OnButtonClick("Enable Game Hack");
        Assert.False(Game.isEnableGameHack);
        backdoor.OnButtonClick("Take Screenshot");
        Wait(0.1f);
        Assert.True(File.Exists(Application.persistentDataPath + "/Screenshot.png"));
        Assert.Contains("Screenshot Taken", Log.ToString());

        bool storeClosed = false;
        Find<OGNativeHelper>().onAppStoreCloseDelegate = () => storeClosed = true;
        backdoor.OnButtonClick("Open Device AppStore");
        // Pausing and then resuming after the store opens runs onAppStoreCloseDelegate.
        PlayerLoop.SendApplicationPause(true);
        PlayerLoop.SendApplicationPause(false);
        Assert.True(storeClosed);
    }

    [Fact]
    public void ResetAllDataDeletesTheSaveAndStartsTheGameAgain()
    {
        Start();
        PlayFromHome();
        Db.NumOfRateUsShow = 4;
        TechMgr.Datastore.SaveGameDbToDiskIfOk();
        OGBackdoorPanelScript backdoor = Find<OGBackdoorPanelScript>();
        backdoor.OnKnobClick();
        // Reset clears the save and removes the rival scene at once. After a second of frames,
        // home is back with no error logged and the file no longer holds the old count.
        backdoor.OnButtonClick("Reset all Data & Reload");
        Assert.Equal(0, Db.NumOfRateUsShow);
        Assert.Null(Find<RivalModeScene>());
        Wait(1f);
        Assert.DoesNotContain("Error", Log.ToString());
        Assert.True(Find<HomeScene>().m_canvas.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);
        Assert.DoesNotContain("\"NumOfRateUsShow\":4", File.ReadAllText(Application.persistentDataPath + "/GameDb.json"));
    }
}
