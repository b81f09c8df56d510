namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum sent as a parameter to BannerView constructors that indicates where
    /// on the screen the banner should be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values run 0 to 6 in this order, so reordering changes any stored integer.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }
}
