using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a fresh engine, an empty data folder and the host's scene; the game's log is kept in Log.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Log replaces Console.Out for the whole test; Dispose puts the previous writer back.
    /// </summary>
    protected readonly StringWriter Log = new LogWriter();
    readonly TextWriter stdout = Console.Out;

    protected SceneTest()
    {
        // Reset also clears the data path, so a fresh temporary folder is set after it.
        PlayerLoop.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("pingpong-test").FullName;
        Console.SetOut(Log);
    }

    // Builds the scene and runs the first frame: TechMgr.Start -> GameMgr.Init. OGGoogleAnalytics.Init goes on
    // in a Firebase task on another thread: wait until it has logged this user's last line (the first open, on a
    // new install), so no later line of it lands in the middle of a test.
    protected void Start()
    {
        SceneBuilder.Build();
        string lastLine = Db.isVirginDb ? "App_First_Open" : "SetUserProperty: country=";
        PlayerLoop.RunFrame(Commands.FrameTime);
        string userId = "SetUserId: " + TechMgr.Analytics.m_autoDb.userGuid;
        // The last line is searched from this user's id line onwards; the wait gives up after 5 s
        // without failing the test.
        SpinWait.SpinUntil(() =>
        {
            string log = Log.ToString();
            int user = log.IndexOf(userId);
            return user >= 0 && log.IndexOf(lastLine, user) > 0;
        }, 5000);
    }

    protected static void Wait(float seconds)
    {
        // The frame count is rounded: a ratio of 2.5 gives 2 frames, since Math.Round rounds
        // halves to even.
        for (int i = 0; i < Math.Round(seconds / Commands.FrameTime); i++)
            PlayerLoop.RunFrame(Commands.FrameTime);
    }

    protected static void Press(KeyCode key)
    {
        // The key is only seen in the frame run right after it.
        PlayerLoop.PressKey(key);
        PlayerLoop.RunFrame(Commands.FrameTime);
    }

    // Let's Fight from home (through the first-time alert when it shows) until the rival mode scene is up.
    protected void PlayFromHome()
    {
        Find<HomeScene>().OnLetsFightBtnClick_CheckSurvey();
        // The alert shows only on a first play.
        if (Game.curSceneState == GameMgr.SceneEnum.HomeScene_AlertShow)
            Find<HomeScene>().OnCustomAlertClick();
        Wait(3f);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static GameMgr Game => Singleton<GameMgr>.Instance;
    protected static GameDb Db => TechMgr.Datastore.GameDb;

    public void Dispose()
    {
        Console.SetOut(stdout);
    }
}

// The game's log. Firebase's task also writes to it from another thread: reads and writes take one lock.
sealed class LogWriter : StringWriter
{
    public override void Write(string value) { lock (this) base.Write(value); }
    public override void WriteLine(string value) { lock (this) base.WriteLine(value); }
    public override string ToString() { lock (this) return base.ToString(); }
}
