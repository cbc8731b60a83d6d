namespace Automator.ImagingConnector.GalneZo
{
    #region Enums
    
    /// <summary>
    /// Maps to the ExamCategoryId type in Sql Server.
    /// </summary>
    public enum ExamCategory : byte
    {
        Mixed = 1,
        IntraoralXray = 2,
        IntraoralColor = 3,
        ExtraoralXray = 4,
        ExtraoralColor = 5,
        ThreeDeeModel = 6,
        ThreeDeeVolume = 7
    }

    /// <summary>
    /// Maps to the FilterId type in Sql Server.
    /// </summary>
    public enum Filter : byte
    {
        None = 1,
        EntireImage = 2,
        ForPerio = 3,
        ForEndo = 4
    }

    /// <summary>
    /// Maps to the FormatId type in Sql Server.
    /// </summary>
    public enum Format : byte
    {
        Png = 1,
        Jpeg = 2,
        Ply = 3,
        Stl = 4,
        Dcm = 5,
        Zip = 6
    }

    /// <summary>
    /// Maps to the ImageCategoryId type in Sql Server.
    /// </summary>
    public enum ImageCategory : byte
    {
        DigitalSensor = 1,
        IntraoralCamera = 2,
        Panoramic = 3,
        Cephalometric = 4,
        DigitalCamera = 5,
        ThreeDeeModel = 6,
        PhosphorPlate = 7,
        ThreeDeeVolume = 8
    }

    /// <summary>
    /// Maps to the RotationId type in Sql Server.
    /// </summary>
    public enum Rotation : byte
    {
        None = 1,
        Rotate90 = 2,
        Rotate180 = 3,
        Rotate270 = 4
    }

    /// <summary>
    /// Maps to the TemplateId type in Sql Server.
    /// </summary>
    public enum Template : byte
    {
        None = 1,
        FmxEighteen = 2,
        FmxTwentyOne = 3,
        BitewingTwo = 4,
        BitewingFour = 5,
        BitewingTwoPeriapicalTwo = 6,
        BitewingFourPeriapicalTwo = 7,
        BitewingFourPeriapicalFour = 8,
        BitewingSeven = 9,
        BitewingTwoOcclusalTwo = 10,
        BitewingFourPeriapicalSix = 11,
        BitewingSevenPeriapicalThreeMaxillary = 12,
        BitewingSevenPeriapicalThreeMandibular = 13,
        BitewingFourPeriapicalThreeMaxillary = 14,
        BitewingFourPeriapicalThreeMandibular = 15,
        PeriapicalThreeMaxillary = 16,
        PeriapicalThreeMandibular = 17,
        BitewingFourPeriapicalFourAlternate = 18,
        /// <summary>
        /// Custom marks exams whose grid comes from CustomTemplate via Exam.CustomTemplateId.
        /// </summary>
        Custom = 19
    }

    #endregion
}
