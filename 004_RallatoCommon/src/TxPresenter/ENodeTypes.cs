namespace Rallato.Common.TxPresenter
{
    /// <summary>
    /// Describes various node types in the node tree
    /// </summary>
    public enum ENodeTypes : short
    {
        /// <summary>
        /// None is 0, the default for a node whose type has not been set.
        /// </summary>
        None = 0,
        Case = 1,
        Procedure = 2,
        Visit = 3,
    }
}
