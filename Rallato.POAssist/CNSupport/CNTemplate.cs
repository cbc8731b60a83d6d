using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rallato.Persist;
using Rallato.PORep.CNSupport;

namespace Rallato.POAssist.CNSupport
{
    /// <summary>A clinical note template (admin.clinicalnotesup rows of the template type): its description and text.</summary>
    public class CNTemplate
    {
        private readonly CNTemplateRecord _record;

        public CNTemplate(CNTemplateRecord record)
        {
            _record = record;
        }

        public string Description
        {
            get { return (_record.Description ?? string.Empty).Trim(); }
        }

        /// <summary>The template's text: its XML text without the markup.</summary>
        public string Text
        {
            get { return Regex.Replace(_record.XMLText ?? string.Empty, "<[^>]*>", string.Empty).Trim(); }
        }

        /// <summary>The phrase that appends the template by voice; the practice keeps none with its templates, so it is empty.</summary>
        public string VoiceCommand
        {
            get { return string.Empty; }
        }

        /// <summary>The practice's templates, in their set order.</summary>
        public static List<CNTemplate> LoadAll()
        {
            return EntityCollection<CNTemplateRecord>.LoadAll().OrderBy(r => r.Position).Select(r => new CNTemplate(r)).ToList();
        }
    }
}
