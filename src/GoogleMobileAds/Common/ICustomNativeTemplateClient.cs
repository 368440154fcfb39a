namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Assets are read by key. GetAvailableAssetNames lists the names that GetText and
    /// GetImageByteArray accept.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        // Gets the image associated with the given asset key.
        byte[] GetImageByteArray(string key);

        // Gets the file names of all the available assets. (text and images).
        List<String> GetAvailableAssetNames();

        // Indicates the given asset is clicked!
        void PerformClick(string assetName);

        // Records an impression
        void RecordImpression();

        // Gets the text associated with the given asset key.
        string GetText(string key);
    }
}
