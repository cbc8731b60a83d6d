namespace Rallato.Chart.Engine3D
{
    /// <summary>
    /// This enumeration contains all possible tooth model type (perm,primar, or mixed).
    /// </summary>
    public enum EToothView
    {
        /// <summary>
        /// Permanent teeth only.
        /// </summary>
        Permanent = 1,

        /// <summary>
        /// Primary teeth.
        /// </summary>
        Primary,

        /// <summary>
        /// Mixed teeth and permanet.
        /// </summary>
        Mixed

    }
}
