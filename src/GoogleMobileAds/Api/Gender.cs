namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Unknown comes first, so a default Gender value reads as Unknown.
    /// </summary>
    public enum Gender
    {
        Unknown,

        /// Male gender.
        Male,

        /// Female gender.
        Female
    }
}
