/*
 * Lists the asset categories used by acquisition requests, asset metadata and connector
 * acquisition capabilities, each pinned to an explicit integer.
 */
namespace Automator.Connector
{
    public enum AssetCategory
    {
        /// <summary>
        /// Values run from 0 through 35 with no gaps or repeats, so Enum.IsDefined accepts exactly
        /// that range; reordering members leaves their integers unchanged.
        /// </summary>
        IntraoralXray = 0,
        ExtraoralXray = 1,
        IntraoralColor = 2,
        ExtraoralColor = 3,
        ThreeDeeModel = 4,
        ThreeDeeVolume = 5,
        Other = 6,
        Radiograph = 7,
        Photograph = 8,
        Panorex = 9,
        Cephalo = 10,
        Impression = 11,
        ThreeD = 12,
        FullFacePanoramic = 13,
        Intraoral = 14,
        Panoramic = 15,
        CBCT = 16,
        Photo = 17,
        IntraoralRadiograph = 18,
        ExtraoralRadiograph = 19,
        IntraoralPhotograph = 20,
        ExtraoralPhotograph = 21,
        CameraPhoto = 22,
        Consent = 23,
        Document = 24,
        Notes = 25,
        IntraOralStill = 26,
        ExtraOralStill = 27,
        IntraOralPipo = 28,
        ExtraOralPipo = 29,
        Report = 30,
        Video = 31,
        IntraOralCamera = 32,
        FullArch = 33,
        Extraoral = 34,
        Periapical = 35
    }
}
