using System.IO;

namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// Points the spelling checker at its word lists before it starts: the main lexicons in
        /// the Lex folder of the suite's folder and the practice's own word list in its document
        /// folder (section SpellCheck). Values already set are kept.
        /// </summary>
        public static void SetSpellCheckRegistries()
        {
            if (GetAppSettingsString("SpellCheck", "MainLexPath", null) == null)
                WriteAppSettings("SpellCheck", "MainLexPath", GetPelneroExePath() + "Lex" + Path.DirectorySeparatorChar);
            if (GetAppSettingsString("SpellCheck", "UserLexPath", null) == null)
                WriteAppSettings("SpellCheck", "UserLexPath", GetDocPath() + "userdic.tlx");
        }
    }
}
