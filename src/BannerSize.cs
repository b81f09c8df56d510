/// <summary>
/// Banner size choices; Banner comes first, so it is the default value.
/// </summary>
public enum BannerSize { Banner, MediumRectangle, IABBanner, Leaderboard, SmartBanner };
