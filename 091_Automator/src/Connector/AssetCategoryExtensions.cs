using System;
using System.Drawing;
using Automator.Properties;

namespace Automator.Connector
{
    /// <summary>
    /// Provides additional methods for AssetCategory.
    /// </summary>
    public static class AssetCategoryExtensions
    {
        /// <summary>
        /// Returns a Bitmap that visually represents the specified AssetCategory.
        /// </summary>
        /// <param name="assetCategory">AssetCategory to be represented.</param>
        /// <returns>Bitmap that represents the specified AssetCategory.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when assetCategory is not a registered AssetCategory.</exception>
        public static Bitmap ToUserBitmap(this AssetCategory assetCategory)
        {
            switch (assetCategory)
            {
                case AssetCategory.IntraoralXray:
                    return Resources.IntraoralXray;
                case AssetCategory.ExtraoralXray:
                    return Resources.ExtraoralXray;
                case AssetCategory.IntraoralColor:
                    return Resources.IntraoralColor;
                case AssetCategory.ExtraoralColor:
                    return Resources.ExtraoralColor;
                case AssetCategory.ThreeDeeModel:
                    return Resources.Model;
                case AssetCategory.ThreeDeeVolume:
                    return Resources.Volume;
                case AssetCategory.Other:
                    return Resources.Other;
                default:
                    throw new ArgumentOutOfRangeException(nameof(assetCategory), "Unknown AssetCategory in AssetCategory.ToUserBitmap()");
            }
        }

        /// <summary>
        /// Returns a string that textually represents the specified AssetCategory.
        /// </summary>
        /// <param name="assetCategory">AssetCategory to be represented.</param>
        /// <returns>String that represents the specified AssetCategory.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when assetCategory is not a registered AssetCategory.</exception>
        public static string ToUserString(this AssetCategory assetCategory)
        {
            switch (assetCategory)
            {
                case AssetCategory.IntraoralXray:
                    return Resources.StringIntraoralXrays;
                case AssetCategory.ExtraoralXray:
                    return Resources.StringExtraoralXrays;
                case AssetCategory.IntraoralColor:
                    return Resources.StringIntraoralPhotographs;
                case AssetCategory.ExtraoralColor:
                    return Resources.StringExtraoralPhotographs;
                case AssetCategory.ThreeDeeModel:
                    return Resources.StringCadCam;
                case AssetCategory.ThreeDeeVolume:
                    return Resources.StringThreeDee;
                case AssetCategory.Other:
                    return Resources.StringOther;
                default:
                    throw new ArgumentOutOfRangeException(nameof(assetCategory), "Unknown AssetCategory in AssetCategory.ToUserString()");
            }
        }
    }
}
