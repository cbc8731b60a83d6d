using System.Windows.Forms;
using Rallato.SettingsEngine;

namespace Rallato.Questionnaire
{
    public partial class QManagerForm : Form, ISettingEngineAware
    {
        /// <summary>The context the manager's extension modules run in.</summary>
        public RallatoContext Context { get; } = new RallatoContext();
    }
}
