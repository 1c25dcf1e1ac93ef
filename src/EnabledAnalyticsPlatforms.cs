using System;

/// <summary>Which analytics services the balance switches on.</summary>
[Serializable]
public class EnabledAnalyticsPlatforms
{
    public bool facebookEnabled;
    public bool amplitudeEnabled;
    public bool unityEnabled;
    public bool firebaseEnabled;
    public bool kochavaEnabled;
    public bool applovinEnabled;
}
