using System;

[Serializable]
public class OGStatsDb
{
    public DateTime dateTimeFirstActive;
    public float accumAppTimeInSeconds;
}
