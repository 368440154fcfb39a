namespace GoogleMobileAds.Common
{
    // Defines an interface for singleton instances of MobileAds classes.
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Takes the app ID. The other members set app-wide audio and background pausing.
        /// </summary>
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        // Sets whether or not the app should pause on background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
