namespace Rallato.Common.TxPresenter
{
    /// <summary>
    /// Describes priority of a case
    /// </summary>
    public enum ECasePriority : short
    {
        /// <summary>
        /// None is 0 and means no priority. The others run from 1 to 3, from most urgent to least.
        /// </summary>
        None = 0,

        /// <summary>
        /// From AH_AH3001_TPCombineCases.txt
        /// Entries are A through F. Use A if critical or urgent, B if teen, C if
        /// communal, D if delayed, alternative or deffered, E if esthetic or
        /// enhancing and the patient wants it, F Field is for other or miscellaneous
        /// information.
        /// 
        /// Immediate = A,
        /// Eventual = B, C, D
        /// Optional = E, F ...
        /// </summary>
        Immediate = 1,

        /// <summary>
        /// From AH_AH3001_TPCombineCases.txt
        /// Entries are A through F. Use A if critical or urgent, B if teen, C if
        /// communal, D if delayed, alternative or deffered, E if esthetic or
        /// enhancing and the patient wants it, F Field is for other or miscellaneous
        /// information.
        /// 
        /// Immediate = A,
        /// Eventual = B, C, D
        /// Optional = E, F ...
        /// </summary>
        Eventual = 2,

        /// <summary>
        /// From AH_AH3001_TPCombineCases.txt
        /// Entries are A through F. Use A if critical or urgent, B if teen, C if
        /// communal, D if delayed, alternative or deffered, E if esthetic or
        /// enhancing and the patient wants it, F Field is for other or miscellaneous
        /// information.
        /// 
        /// Immediate = A,
        /// Eventual = B, C, D
        /// Optional = E, F ...
        /// </summary>
        Optional = 3
    }
}
