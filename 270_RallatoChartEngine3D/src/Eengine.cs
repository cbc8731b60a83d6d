namespace Rallato.Chart.Engine3D
{
    /// <summary>
    /// This object contains the engine type emumerations.  
    /// </summary>
    public enum Eengine
    {
        /// <summary>
        /// No engine was selected yet.
        /// </summary>
        None,

        /// <summary>
        /// Engine type line.
        /// </summary>
        Linear,

        /// <summary>
        /// Engine type arch.
        /// </summary>
        Arch,

        /// <summary>
        /// Engine type Full3D.
        /// </summary>
        Full3D
    }



}
