/*
 * Tracks app time across starts. Init notes the current real time and reads the seconds saved from
 * earlier starts in Stats.json. The properties add the time elapsed since then, and each pause
 * writes that sum back. NewDb makes a first-start record with the current date and saves it at
 * once. ResetDb deletes the file and counts from zero again. The running time reaches the file
 * only when the app pauses.
 */
using UnityEngine;
using System;
using System.IO;

public class OGStats : BasePlugin
{
    public OGStatsDb db;

    private float m_startTime = 0f;               // Time.realtimeSinceStartup at Init
    private float m_accumTimeOfEarlierStarts = 0f; // as loaded at Init

    private string statsDbFilePath
    {
        get
        {
            return Application.persistentDataPath + "/Stats.json";
        }
    }

    /// <summary>Seconds since this start.</summary>
    public float AppTimeInSeconds
    {
        get
        {
            // Time.realtimeSinceStartup is not affected by timeScale, so slowed or stopped game
            // time still counts here.
            return Time.realtimeSinceStartup - m_startTime;
        }
    }

    /// <summary>Seconds over all starts.</summary>
    public float AccumAppTimeInSeconds
    {
        get
        {
            // Example: 120 s saved from earlier starts plus 30 s since Init gives 150.
            return m_accumTimeOfEarlierStarts + AppTimeInSeconds;
        }
    }

    public override void Init()
    {
        m_startTime = Time.realtimeSinceStartup;

        if (File.Exists(statsDbFilePath))
        {
            db = JsonUtility.FromJson<OGStatsDb>(File.ReadAllText(statsDbFilePath));
        }
        else
        {
            NewDb();
        }

        // Read after either branch, which relies on NewDb having set db.
        m_accumTimeOfEarlierStarts = db.accumAppTimeInSeconds;

        if (LogEnabled)
        {
            Debug.Log("OGStats Init dateTimeFirstActive " + db.dateTimeFirstActive + " accumAppTimeInSeconds " + db.accumAppTimeInSeconds);
        }
    }

    public override void _OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Recomputed from the base loaded at Init, not added to the saved value: with a base
            // of 120, a pause after 30 s saves 150, and a pause after 50 s saves 170, not 320.
            db.accumAppTimeInSeconds = AccumAppTimeInSeconds;
            SaveDb();
        }
    }

    /// <summary>Deletes the saved stats and starts a new db, as on a first start.</summary>
    public void ResetDb()
    {
        if (File.Exists(statsDbFilePath))
        {
            File.Delete(statsDbFilePath);
        }

        // Resetting both the start time and the base makes AccumAppTimeInSeconds count from this
        // moment.
        m_startTime = Time.realtimeSinceStartup;
        NewDb();
        m_accumTimeOfEarlierStarts = 0f;
    }

    void NewDb()
    {
        db = new OGStatsDb();
        // Local time, kept in OGStatsDb as a binary value so that JsonUtility can write it.
        db.dateTimeFirstActive = DateTime.Now;
        db.accumAppTimeInSeconds = 0f;
        SaveDb();
    }

    void SaveDb()
    {
        string json = JsonUtility.ToJson(db);
        File.WriteAllText(statsDbFilePath, json);

        if (LogEnabled)
        {
            Debug.Log("OGStats SaveDb " + json);
        }
    }
}
