namespace GoogleMobileAds.Api
{
    // Indicates the type of native ad you would like to receive.
    public enum NativeAdType
    {
        // A customized native ad created via the DFP console.
        CustomTemplate = 0
    }
}
