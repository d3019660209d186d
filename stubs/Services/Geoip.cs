// Stand-in for the geo-ip service behind TechMgr (OGGeoip, GeoipData): no geo-ip server is reachable from
// here, so a detection answers at once with no success and no country.
using System;
using UnityEngine;

public class OGGeoip
{
    public delegate void DetectCountryDelegate(bool isDetectSuccess, string iso_code, string geoname_id, GeoipData.Names names);

    /// <summary>Answers at once: not detected, no country.</summary>
    public void DetectCountry(DetectCountryDelegate callback)
    {
        Debug.Log("OGGeoip DetectCountry: no geo-ip server reachable, country unknown");
        if (callback != null) callback(false, null, null, null);
    }
}

/// <summary>A geo-ip answer: the country's ISO code, GeoNames id and names.</summary>
[Serializable]
public class GeoipData
{
    [Serializable]
    public class Names
    {
        public string en;
        public string zh_CN;
    }

    public string iso_code;
    public string geoname_id;
    public Names names;
}
