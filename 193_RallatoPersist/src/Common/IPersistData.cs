using System;

namespace Rallato.Persist.Common
{
    public interface IPersistData
    {
		/// <summary>
		/// This holds the validated time stamp value - to set the value to the database,
		/// the SetAutoModifiedTime method will need to be called.  Once the method call 
		/// has been made to set the value in the database, re-select the object to get
		/// the new value.
		/// </summary>
		DateTime AutoModifiedTime { get; }

		/// <summary>
		/// If the object was selected from the database, this property will provide
		/// a flag to indicate whether the <see cref="AutoModifiedTime"/> is valid or 
		/// not.
		/// </summary>
		bool AutoModifiedTimeIsValid { get; }

        /// <summary>
        /// Set when the row changed in the database since this object was read, as checked by
        /// UpdateStalenessFlag.
        /// </summary>
        bool DataIsStale { get; }

        /// <summary>
        /// Dirty and KeyValueChanged are settable so the persistence layer can clear them after a
        /// save.
        /// </summary>
        bool Dirty { get; set; }

        bool KeyValueChanged { get; set; }

        /// <summary>
        /// Changes the value in the database; re-select afterwards to read it back.
        /// </summary>
        void SetAutoModifiedTime(DateTime newValue);

        /// <summary>
        /// Each check has an overload taking the open connection so it can query the database in
        /// the same transaction.
        /// </summary>
        bool ValidateForDelete(IConnection con);

        bool ValidateForDelete();

        bool ValidateForInsert(IConnection con);

        bool ValidateForInsert();

        bool ValidateForUpdate(IConnection con);

        bool ValidateForUpdate();
    }
}
