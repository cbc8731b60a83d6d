namespace Rallato.Chart.Engine3D
{
    /// <summary>
    /// This object contains the engine type emumerations.  
    /// </summary>
    public enum ELevel
    {
        /// <summary>
        /// A 2D line view.
        /// </summary>
        LinearView		= 1,
        
        /// <summary>
        /// The dental arch view.
        /// </summary>
        ArchView,

        /// <summary>
        /// Full 3D view.
        /// </summary>
        ThreeDView
    }
}
