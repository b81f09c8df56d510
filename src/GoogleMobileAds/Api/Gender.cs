namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum for describing the gender represented by this object.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the value of an unset field.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
