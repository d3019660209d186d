// Stand-in for the in-house analytics service behind TechMgr (OGAnalytics): there is no analytics server;
// it keeps the user's automatic data and logs what it would post.
using System;
using UnityEngine;

public class OGAnalytics
{
    public OGAnalyticsAutoDb m_autoDb = new OGAnalyticsAutoDb();

    public void PostDataToServerIfOk()
    {
        Debug.Log("OGAnalytics PostDataToServerIfOk: no analytics server; would post userGuid=" + m_autoDb.userGuid
            + " viralSurveyScore=" + m_autoDb.viralSurveyScore);
    }
}

[Serializable]
public class OGAnalyticsAutoDb
{
    public int viralSurveyScore = -1;
    public string userGuid = Guid.NewGuid().ToString();
}
