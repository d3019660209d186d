using System;

[Serializable]
public class OGStatsDb
{
    public long dateTimeFirstActiveBinary; // JsonUtility writes no DateTime, so the date is kept as DateTime.ToBinary
    public float accumAppTimeInSeconds;

    /// <summary>
    /// ToBinary keeps the Kind (local or UTC) through the round trip.
    /// </summary>
    public DateTime dateTimeFirstActive
    {
        get { return DateTime.FromBinary(dateTimeFirstActiveBinary); }
        set { dateTimeFirstActiveBinary = value.ToBinary(); }
    }
}
