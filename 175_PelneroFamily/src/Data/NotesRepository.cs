using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace Pelnero.Family.Data
{
    public class NotesRepository : PersistentBaseRepository<Models.Note, FullNotesRecord>
    {
        #region Constructors

        public NotesRepository(IConnection connection) : base(connection) { }

        #endregion

        #region Methods

        #region Protected Methods
        protected override Models.Note Convert(FullNotesRecord persistentObject)
        {
            return new Models.Note(persistentObject);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads a specific note by an id / type pair
        /// </summary>
        /// <param name="id">The Id of the note we wish to load</param>
        /// <param name="type">The type of note we wish to load</param>
        /// <returns>The desired note</returns>
        public virtual Models.Note LoadByIdAndType(int id, Models.NoteType type)
        {
            var internalRecord = new FullNotesRecord();
            // The key is built as (type, id), and that order must match the record's key.
            internalRecord.Load<FullNotesRecord>(new object[] { (byte)type, id }, Connection);
            // The record is converted even if the load found no row, so callers get a Note
            // wrapping an empty record.
            return Convert(internalRecord);
        }
        #endregion

        #endregion Methods
    }
}
