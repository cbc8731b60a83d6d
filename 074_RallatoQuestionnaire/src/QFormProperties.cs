using Rallato.Shared.Nondb;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// This class contains all pertinent properties for QForm that we need access to. 
    /// They are public properties here to be referenced outside of the QForm class. Note that 
    /// these properties are used throughout the Questionnaire program and in (.QFO) files.
    /// </summary>
    public class QFormProperties
    {
        /// <summary>
        /// All keys live in the General section of the settings file; each getter reads the file
        /// and each setter writes it straight away.
        /// </summary>
        static readonly string SECTION_STR = "General";
        static readonly string WEBSITE_KEY = "webAddress";
        static readonly string EMAIL_KEY = "email";
        static readonly string STYLE_KEY = "questionnaire_style";
        static readonly string PRINTSTYLE_KEY = "questionnaire_printstyle";
        public string WebAddress
        {
            get { return RegFuncs.GetInfString(SECTION_STR, WEBSITE_KEY, ""); }
            set { RegFuncs.WriteInfString(SECTION_STR, WEBSITE_KEY, value); }
        }

        public string Email
        {
            get { return RegFuncs.GetInfString(SECTION_STR, EMAIL_KEY, ""); }
            set { RegFuncs.WriteInfString(SECTION_STR, EMAIL_KEY, value); }
        }

        public string Style
        {
            // Defaults to "Style 1", the same prefix MatchStyleOrDefault falls back to.
            get { return RegFuncs.GetInfString(SECTION_STR, STYLE_KEY, "Style 1"); }
            set { RegFuncs.WriteInfString(SECTION_STR, STYLE_KEY, value); }
        }
		public string PrintStyle
		{
			get { return RegFuncs.GetInfString(SECTION_STR, PRINTSTYLE_KEY, "Simple"); }
			set { RegFuncs.WriteInfString(SECTION_STR, PRINTSTYLE_KEY, value); }
		}
		
	}
}
