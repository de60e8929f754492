/// <summary>
/// Ad networks selectable as the active provider, plus log severity levels.
/// </summary>
public enum AdsProvider
{
    YouAppi,
    Unity,
    GoogleMobileAds
}

public enum REWARDEDADS_TYPE
{
}

public enum eLogType
{
    TYPE_DEFAULT,
    TYPE_WARNING,
    TYPE_ERROR
}
