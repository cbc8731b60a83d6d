using System;
using ValtaNix.Common.Interfaces;

namespace eDex.DataRecords
{
    /// <summary>A note template of eDex (admin.edex_notetemplates): a name and the text it puts into a note.</summary>
    public class PelneroEDexNoteTemplate
    {
        private IRallatoNoteTemplate _template;

        public PelneroEDexNoteTemplate(IRallatoNoteTemplate template)
        {
            PopulateTemplate(template);
        }

        /// <summary>The template of that id; 0 gives a new, blank one.</summary>
        public PelneroEDexNoteTemplate(int id)
        {
            if (id == 0)
                PopulateTemplate(PelneroConnection.GetEmptyTemplateObject());
            else
                PelneroConnection.LoadPelneroDataObj(this, id);
        }

        public int TemplateId => _template.TemplateID;

        public string TemplateName { get => _template.TemplateName; set => _template.TemplateName = value; }

        public string Text { get => _template.TemplateText; set => _template.TemplateText = value; }

        internal void PopulateTemplate(IRallatoNoteTemplate template)
        {
            _template = template;
        }

        /// <summary>Writes the template (a new row when it has no id yet).</summary>
        public bool UpdateRecord() => _template.Update();

        public bool Insert() => _template.Update();

        public bool DeleteRecord() => _template.Delete();

        public override string ToString() => TemplateName;
    }
}
