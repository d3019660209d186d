using UnityEngine;
using System;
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
        GameDb = null;

        if (File.Exists(gameDbFilePath))
        {
            try
            {
                GameDb = JsonUtility.FromJson<GameDb>(File.ReadAllText(gameDbFilePath));
            }
            catch (Exception e)
            {
                Debug.LogError("OGDatastore unable to read " + gameDbFilePath + ": " + e.Message);
            }
        }

        bool isLoaded = GameDb != null;
        if (!isLoaded)
        {
            GameDb = new GameDb();
        }

        if (LogEnabled)
        {
            Debug.Log("OGDatastore Init " + (isLoaded ? "loaded " : "new GameDb, not loaded from ") + gameDbFilePath);
        }
    }

    public void SaveGameDbToDiskIfOk()
    {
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
