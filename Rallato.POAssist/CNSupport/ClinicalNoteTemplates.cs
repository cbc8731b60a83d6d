using System.Collections.Generic;
using Rallato.POAssist.CNSupport;

namespace Rallato.POAssist
{
    public static partial class RallatoSysCache
    {
        private static readonly RallatoSysClinicalNoteTemplates clinicalNoteTemplates = new RallatoSysClinicalNoteTemplates();

        /// <summary>The practice's clinical note templates.</summary>
        public static RallatoSysClinicalNoteTemplates ClinicalNoteTemplates
        {
            get { return clinicalNoteTemplates; }
        }
    }

    public class RallatoSysClinicalNoteTemplates
    {
        private List<CNTemplate> _templates;

        public List<CNTemplate> Templates
        {
            get { return _templates ?? (_templates = CNTemplate.LoadAll()); }
        }
    }
}
