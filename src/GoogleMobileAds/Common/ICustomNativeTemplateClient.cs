using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client for one custom native ad. Lookups by key return null when the asset is absent, so
    /// callers must check GetImageByteArray and GetText results. Valid keys come from
    /// GetAvailableAssetNames; PerformClick ignores unknown names.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the template ID used by the native ad loader to load a matching
        /// native ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the array byte that represents a specified image asset or null
        /// if the assest doesn't exist.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns all of the available assest names of the image, text, or video
        /// type.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the native string from the native ad given the assset name.
        /// Returns null if there is no native string that matches the key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click on a custom native ad asset. If the assestName doesn't
        /// exist in the native ad, the performClick method will be ignored.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records a user's impression for a native ad. 
        /// </summary>
        void RecordImpression();
    }
}
