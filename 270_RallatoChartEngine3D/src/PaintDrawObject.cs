using System.Drawing;
using System.Windows.Forms;
using Rallato.Chart;
using Rallato.Shared;

namespace Rallato.Chart.Engine3D
{
    #region enum
    public enum EArch
    {
        TOP,
        BOTTOM
    };

    /// <summary>
    /// The order of the values sets their underlying integers, so inserting or reordering entries
    /// changes any stored or computed value.
    /// </summary>
    public enum eCardinalPoints
    {
        N, NNNE, NNE, NE, ENE, 
        E, ESE, SE, SSE, SSSE, SSSSE,
        SL, SR, 
        SSSSW, SSSW, SSW, SW, WSW,
        W, WNW, NW, NNW, NNNW
    }
    #endregion



    #region drawing

    /// <summary>
    /// Shapes take their pen and brush from the caller, so one shape can be drawn in different
    /// styles.
    /// </summary>
    internal interface IPaintShape
    {
        /// <summary>
        /// Draws an IPaintShape object
        /// </summary>
        /// <param name="g">Graphics device to draw onto.</param>
        /// <param name="DrawPen">Pen used to draw the object.</param>
        /// <param name="DrawBrush">Brush used to fill the object.</param>
        void Draw( System.Drawing.Graphics g, System.Drawing.Pen DrawPen, System.Drawing.Brush DrawBrush );
    }

    internal interface ITreatment
    {
        /// <summary>
        /// Draws a tooth treatment.
        /// </summary>
        /// <param name="WinGraphics">Graphics device to draw onto.</param>
        void Draw( Graphics WinGraphics );
    }

    /// <summary>
    /// Bridge lines type
    /// </summary>
    internal enum BridgeLinesType
    {
        Mesial,
        Distal,
        Both
    }
    #endregion
}

/// <summary>
/// Values 0 to 3 run from the least to the most hardware use; code that compares or stores these
/// numbers depends on them staying fixed.
/// </summary>
public enum VertexProcessingType
{
    /// <summary>
    /// Software vertex processing.
    /// </summary>
    Software      = 0,

    /// <summary>
    /// Mixed vertex processing.
    /// </summary>
    Mixed         = 1,

    /// <summary>
    /// Hardware vertex processing.
    /// </summary>
    Hardware      = 2,


    /// <summary>
    /// Pure hardware vertex processing.
    /// </summary>
    PureHardware  = 3
}
