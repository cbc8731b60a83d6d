namespace Rallato.Common.Finance
{
    //like System.Data.DataRowState
    //Used in DBMan Internally
    public enum FinanceAction : int
    {
        /// <summary>
        /// None is 0 and means the row is unchanged.
        /// </summary>
        None = 0,
        Add,
        Update,
        Delete,

        // The names that Rallato.PORep's record classes use.
        Void = 4
    }
}
