// Stand-in for the geo-ip service behind TechMgr (OGGeoip, GeoipData): no geo-ip server is reachable from
// here, so a detection answers at once with no success and no country.
using System;
using UnityEngine;

public class OGGeoip
{
    public delegate void DetectCountryDelegate(bool isDetectSuccess, string iso_code, string geoname_id, GeoipData.Names names);

    public void DetectCountry(DetectCountryDelegate callback)
    {
        Debug.Log("OGGeoip DetectCountry: no geo-ip server reachable, country unknown");
        if (callback != null) callback(false, null, null, null);
    }
}

[Serializable]
public class GeoipData
{
    [Serializable]
    public class Names
    {
    }
}
