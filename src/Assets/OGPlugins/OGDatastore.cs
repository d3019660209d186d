/*
 * Owns the GameDb: Init reads it from GameDb.json under Application.persistentDataPath, or makes a
 * new one when that file is absent. Saving writes the whole object back as JSON. The wipe deletes
 * the file, starts a new GameDb, resets OGStats as well and then restarts the scenes.
 */
using UnityEngine;
using System.IO;

public class OGDatastore : BasePlugin
{
    public GameDb GameDb;

    private string gameDbFilePath
    {
        get
        {
            return Application.persistentDataPath + "/GameDb.json";
        }
    }

    public override void Init()
    {
        bool isLoaded = File.Exists(gameDbFilePath);
        GameDb = isLoaded ? JsonUtility.FromJson<GameDb>(File.ReadAllText(gameDbFilePath)) : new GameDb();

        if (LogEnabled)
        {
            Debug.Log("OGDatastore Init " + (isLoaded ? "loaded " : "new GameDb, not loaded from ") + gameDbFilePath);
        }
    }

    public void SaveGameDbToDiskIfOk()
    {
        // GameDb stays null until Init runs, so a save before Init writes nothing.
        if (GameDb == null)
        {
            return;
        }

        string json = JsonUtility.ToJson(GameDb);
        File.WriteAllText(gameDbFilePath, json);

        if (LogEnabled)
        {
            Debug.Log("OGDatastore SaveGameDbToDiskIfOk " + gameDbFilePath);
        }
    }

    public void _DeleteAllDataAndInitGameMgr()
    {
        if (File.Exists(gameDbFilePath))
        {
            File.Delete(gameDbFilePath);
        }

        GameDb = new GameDb();
        TechMgr.Stats.ResetDb();

        if (LogEnabled)
        {
            Debug.Log("OGDatastore _DeleteAllDataAndInitGameMgr: all data deleted");
        }

        Singleton<GameMgr>.Instance.Scenes.RestartScenes();
    }
}
