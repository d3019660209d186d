/*
 * Checks what the first frames set up on a new install and on saved data. That covers home with
 * its music, the UI scale, the default bias pivot and the saved GameDb.json. It also covers the
 * schema 1 to 2 patch and the stats carried across a restart. Saved data is prepared by writing
 * GameDb.json into the empty data folder before Start.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void StartShowsHomeWithItsMusicAndSavesTheNewInstall()
    {
        Start();
        Wait(1.5f);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);
        Assert.True(Find<HomeScene>().m_canvas.activeSelf);
        Assert.Equal(16, Game.Audios.AudioSources.Length);
        Assert.Same(Game.Audios.HomeSceneBGM, Game.Audios.AudioSources[0].clip);
        Assert.True(Game.Audios.AudioSources[0].isPlaying);
        Assert.Equal(1f, Game.Audios.BGMVolume());
        Assert.InRange(Game.UIScaleFactor, 0.99f, 1f);
        Assert.Equal(Vector3.one * Game.UIScaleFactor, Find<HomeScene>().Title3Image.transform.localScale);
        Assert.Equal(5f, Db.BiasPercentagePivot);
        Assert.Contains("\"isVirginDb\":false", File.ReadAllText(Application.persistentDataPath + "/GameDb.json"));
        Assert.Contains("Detect Done", Log.ToString());
        Assert.Contains("3 120", Log.ToString());
    }

    [Fact]
    public void SavedDbIsPatchedFromSchema1AndTheLevel5FixApplies()
    {
        // A schema 1 save with five share flags is patched to schema 2: the array grows to ten
        // with the new entries false. The level 5 fix moves OutterStageOrder from 5 to 6.
        File.WriteAllText(Application.persistentDataPath + "/GameDb.json",
            "{\"isVirginDb\":false,\"gameDbSchemaVersion\":1,\"RivalMode_GifShare\":[true,false,false,false,true],\"isLevel5RatusShow\":true,\"OutterStageOrder\":5}");
        Start();
        Assert.Equal(2, Db.gameDbSchemaVersion);
        Assert.Equal(new[] { true, false, false, false, true, false, false, false, false, false }, Db.RivalMode_GifShare);
        Assert.Equal(5f, Db.BiasPercentagePivot);
        Assert.Equal(6, Db.OutterStageOrder);
        Assert.Contains("Patch From 1 -> 2", Log.ToString());
    }

    [Fact]
    public void ReturningPlayerPostsAnalyticsAndBiasPivotStopsAtZero()
    {
        // A saved pivot of 3 is expected to come back as 0, not the new-install value of 5.
        File.WriteAllText(Application.persistentDataPath + "/GameDb.json", "{\"isVirginDb\":false,\"gameDbSchemaVersion\":2,\"BiasPercentagePivot\":3}");
        Start();
        Assert.Equal(0f, Db.BiasPercentagePivot);
        Assert.Contains("OGAnalytics", Log.ToString());
    }

    [Fact]
    public void GameDbAndStatsAreThereOnTheNextStart()
    {
        Start();
        Db.NumOfRateUsShow = 7;
        TechMgr.Datastore.SaveGameDbToDiskIfOk();
        DateTime firstActive = TechMgr.Stats.db.dateTimeFirstActive;
        Wait(2f);
        Assert.InRange(TechMgr.Stats.AppTimeInSeconds, 1.9f, 2.2f);
        PlayerLoop.SendApplicationPause(true);

        string dataPath = Application.persistentDataPath;
        // Reset keeps the same data folder, so the next Start loads what the first run saved.
        PlayerLoop.Reset();
        Application.persistentDataPath = dataPath;
        Start();
        Wait(1f);
        Assert.Equal(7, Db.NumOfRateUsShow);
        Assert.Equal(firstActive, TechMgr.Stats.db.dateTimeFirstActive);
        Assert.InRange(TechMgr.Stats.AppTimeInSeconds, 0.9f, 1.2f);
        // Accumulated time is the first run's two seconds plus this run's one, about 3, and the
        // first open is logged only once.
        Assert.InRange(TechMgr.Stats.AccumAppTimeInSeconds, 2.9f, 3.3f);
        Assert.Single(Regex.Matches(Log.ToString(), "App_First_Open"));
    }
}
