/*
 * Lists native ad kinds; CustomTemplate, value zero, is the only one.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
