/*
 * Adapter that presents an eDexNoteTemplateRecord as IRallatoNoteTemplate, with an editable name
 * and text. Update and Delete go through the record.
 */
using ValtaNix.Common.Interfaces;
using Rallato.PORep.eDex; 
using System;
using Rallato.Persist.Common;

namespace ValtaNix.Common.Classes
{
    internal class eDexNoteTemplate : IRallatoNoteTemplate
    {
        private eDexNoteTemplateRecord _rec;

        public eDexNoteTemplate(eDexNoteTemplateRecord rec)
        {
            _rec = rec;
        }

        public int TemplateID => _rec.Templateid;

        public string TemplateName
        {
            get => _rec.Templatename;
            set => _rec.Templatename = value;
        }

        /// <summary>
        /// The template text is kept in the record's Notetext field.
        /// </summary>
        public string TemplateText
        {
            get => _rec.Notetext;
            set => _rec.Notetext = value;
        }

        public DateTime ModifiedTime => _rec.AutoModifiedTime;

        public bool IsStale => _rec.DataIsStale;
        /// <summary>
        /// TemplateID 0 inserts a new template; any other value updates the stored one.
        /// </summary>
        public bool Update()
        {
            if (TemplateID == 0) return _rec.Insert();
            else return _rec.Update();
        }

        /// <summary>
        /// Returns whatever the record's own Delete reports.
        /// </summary>
        public bool Delete()
        {
            return (_rec.Delete());
        }
    }
}
