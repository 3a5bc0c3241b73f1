namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is the only member, so an unset NativeAdType equals CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// Defines an ad for teasing a web site or an app.
        /// See <see cref="CustomNativeTemplateAd" />.
        CustomTemplate
    }
}
