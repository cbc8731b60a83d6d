/*
 * Holds one note's text and the two stored-procedure calls that persist it. The class also records
 * whether the text has changed since loading or since the last write. ApplyChanges chooses between
 * delete and add from the current text. Each write opens its own connection, and subclasses supply
 * only the key parameters.
 */
using System;
using Rallato.Common.Appointment;
using Rallato.Persist.Common;

namespace Rallato.ApptBook.API.HealthHistoryNotes
{
    public abstract class HealthHistoryNoteBase : IHealthHistoryNote
    {
        private readonly string _addSqlStatement;
        private readonly string _deleteSqlStatement;
        /// <summary>
        /// May be null. The Text getter reports null as an empty string.
        /// </summary>
        private string _text;

        protected HealthHistoryNoteBase(string addSqlStatement, string deleteSqlStatement,
            string initialText = null)
        {
            _addSqlStatement = addSqlStatement;
            _deleteSqlStatement = deleteSqlStatement;
            _text = initialText;
        }

        public virtual string Text
        {
            get => _text ?? string.Empty;
            set
            {
                // An equal value leaves the flag unchanged. A null current value always counts as
                // a change: null set to null, or null set to an empty string, both set
                // IsTextChanged.
                if (_text?.Equals(value) == true)
                    return;
                _text = value;
                IsTextChanged = true;
            }
        }

        /// <summary>
        /// Cleared only by a completed Add or Delete.
        /// </summary>
        public bool IsTextChanged { get; private set; }

        protected virtual SPParamTuple[] GetAddSqlParameters()
        {
            return null;
        }

        protected virtual SPParamTuple[] GetDeleteSqlParameters()
        {
            return null;
        }

        /// <summary>
        /// Replaces the text without marking it changed.
        /// </summary>
        protected virtual void SetInitialText(string text)
        {
            _text = text;
        }

        public void ApplyChanges()
        {
            if (IsTextChanged)
            {
                // Whitespace-only text, such as three spaces, deletes the note instead of saving
                // it.
                if (string.IsNullOrWhiteSpace(_text))
                    Delete();
                else
                    Add();
            }
        }

        /// <summary>
        /// If the call throws, _text and the flag stay as they were, so a later ApplyChanges
        /// retries.
        /// </summary>
        public virtual void Delete()
        {
            ExecuteSqlStatement(_deleteSqlStatement, GetDeleteSqlParameters());
            _text = null;
            IsTextChanged = false;
        }

        public virtual void Add()
        {
            ExecuteSqlStatement(_addSqlStatement, GetAddSqlParameters());
            IsTextChanged = false;
        }

        private void ExecuteSqlStatement(string sqlStatement, SPParamTuple[] parameters)
        {
            // When no statement is set, nothing runs, but Add and Delete still clear the flag.
            if (string.IsNullOrWhiteSpace(sqlStatement))
                return;

            try
            {
                // A fresh connection per write, disposed when the using block ends.
                using (var c = Persist.Core.Manager.GetNewConnection())
                {
                    c.ExecuteSQLNonQuery(sqlStatement, parameters);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($@"Error update patient note: {ex.Message}");
                // Logs the error, then rethrows with the original stack.
                throw;
            }
        }
    }
}
