using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Clients must implement this interface to communicate with the Custom Native
    // Template Ad.
    public interface ICustomNativeTemplateClient
    {
        // Returns the id for the adtype.
        string GetTemplateId();

        // Returns the images for the given key.
        byte[] GetImageByteArray(string key);

        // Returns a list of names of the assets found in the ad.
        List<string> GetAvailableAssetNames();

        // Returns the value for a given key.
        string GetText(string key);

        // Performs a click on the asset specified by the assetName.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
