namespace Automator.Connector
{
    public enum AssetCategory
    {
        /// <summary>
        /// Callers may rely on these numbers, so keep existing values fixed and add new categories
        /// at the end.
        /// </summary>
        IntraoralXray = 0,
        ExtraoralXray = 1,
        IntraoralColor = 2,
        ExtraoralColor = 3,
        ThreeDeeModel = 4,
        ThreeDeeVolume = 5,
        Other = 6,
        Radiograph = 7,
        Photograph = 8
    }
}
