using System;

namespace DrataLin.InformationObjects
{
    /// <summary>
    /// The layout of one placeholder slot in an exam: its position, zoom, rotation and mirroring,
    /// plus an integer type code.
    /// </summary>
    public class BRATAVEXPlaceholder
    {
        public BRATAVEXPlaceholder() { }

        /// <summary>
        /// Sets every property at once; the parameterless constructor leaves all of them at their
        /// defaults.
        /// </summary>
        public BRATAVEXPlaceholder(int examId, bool mirrored, float positionX, float positionY, float zoom, int rotation, int type)
        {
            ExamId = examId;
            Mirrored = mirrored;
            PositionX = positionX;
            PositionY = positionY;
            Zoom = zoom;
            Rotation = rotation;
            Type = type;
        }

        /// <summary>
        /// The layout type names that GetPlaceholderType maps to the stored Type code.
        /// </summary>
        public enum PlaceholderType
        {
            XRAYSIZE0, XRAYSIZE1, XRAYSIZE1_5, XRAYSIZE2, PANORAMIC, CEPHALOMETRIC,
            INTRAORALCAMERA, IMPORTEDFILE, XRAYTWAIN, IMPORTTWAIN, PHOTOGRAPH
        }

        /// <summary>
        /// Quarter turns clockwise as the layout's cable direction gives them (CableUp 1, CableDown 3).
        /// </summary>
        public enum Rotate { UP = 1, DOWN = 3 }

        public int ExamId { get; set; }
        public bool Mirrored { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float Zoom { get; set; }
        public int Rotation { get; set; }
        public int Type { get; set; }
    }
}
