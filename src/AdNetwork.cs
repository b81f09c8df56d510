/// <summary>
/// Ad sources to choose from; EMPTY comes first, so default(AdNetwork) is EMPTY.
/// </summary>
public enum AdNetwork { EMPTY, ADMOBINTERSTITIAL, ADMOBHOUSEINTERSTITIAL, UNITYADS, UNITYREWARDEDADS, ADCOLONY, SABLOINTERSTITIAL };
