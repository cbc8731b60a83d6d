/*
 * Adapter that presents an eDexNoteRecord as IRallatoExtendedNote. The note text and the id and
 * type of the item it is attached to are editable. Update inserts or updates depending on NoteID,
 * and Delete goes through the record.
 */
using ValtaNix.Common.Interfaces;
using System;
using Rallato.PORep.eDex; 
using Rallato.Persist.Common;

namespace ValtaNix.Common.Classes
{
    internal class eDexNote : IRallatoExtendedNote
    {
        private eDexNoteRecord _rec;

        internal eDexNote(eDexNoteRecord rec)
        {
            _rec = rec;
        }
        
        /// <summary>
        /// Read-only; 0 marks a note that has not been stored yet.
        /// </summary>
        public int NoteID =>  _rec.Additionalnoteid;

        public int AttachedToID
        {
            get => _rec.Attachedtoid;
            set => _rec.Attachedtoid = value;
        }

        public int AttachToType
        {
            get => _rec.Attachtotype;
            set => _rec.Attachtotype = value;
        }

        public string NoteText
        {
            get => _rec.Notetext;
            set => _rec.Notetext = value;
        }

        public bool IsStale => _rec.DataIsStale; 

        public DateTime ModifiedTime => _rec.AutoModifiedTime;

        public bool Update()
        {
            // NoteID 0 inserts a new note; any other id updates the existing one.
            if (NoteID == 0) return _rec.Insert();
            else return _rec.Update();

        }

        /// <summary>
        /// Uses the record's parameterless Delete, unlike eDexCategory, which passes in a
        /// connection.
        /// </summary>
        public bool Delete()
        {
            return (_rec.Delete());
        }
    }
}
