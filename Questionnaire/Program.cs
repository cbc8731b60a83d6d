using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Splash;

namespace Rallato.Questionnaire
{
    /// <summary>Questionnaire.exe: the Patient Questionnaire Manager, for the patient given as /ID&lt;id&gt; (none: the management view).</summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form form = Startup.LaunchForm(EPelneroModule.PatientQuestionnaire, EPermission.PatQuestionnaireOpen, typeof(QManagerForm), args);
            if (form != null)
                Application.Run(form);
        }
    }
}
