using System;
using System.Windows.Forms;
using Rallato.SettingsEngine;
using Rallato.Persist.Core;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Common.Questionaire;

namespace Rallato.Questionnaire
{
    public partial class SelectQForm : Form,ISettingEngineAware
    {
        /// <summary>
        /// Empty or null means no name match is tried and the first row is selected, if there is
        /// one.
        /// </summary>
        private String _defaultFormName;
        /// <summary>
        /// Stays 0 unless the three-argument constructor is used. Only values above 0 are cast to
        /// EQFormRespondentTypes to filter the list; otherwise active forms of every type are
        /// loaded.
        /// </summary>
        private short _RespondentType;
        private QFormRecord mQFormRecord;

        /// <summary>
        /// Gets the m_ q form record.
        /// </summary>
        /// <value>
        /// The m_ q form record.
        /// </value>
        public QFormRecord QFormRecord
        {
            // Null until OK is pressed, and still null when OK is pressed with no row selected, so
            // callers should check both DialogResult and this value.
            get { return mQFormRecord; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectQForm"/> class.
        /// </summary>
        public SelectQForm()
        {
            this.InitializeComponent();
            this._defaultFormName = String.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectQForm"/> class.
        /// </summary>
        /// <param name="defaultFormName">Name of the default form.</param>
        public SelectQForm(String defaultFormName)
        {
            this.InitializeComponent();
            this._defaultFormName = defaultFormName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectQForm"/> class.
        /// </summary>
        /// <param name="defaultFormName">Name of the default form.</param>
        /// <param name="type">The type.</param>
        public SelectQForm(String defaultFormName, short type)
        {
            this.InitializeComponent();
            this._defaultFormName = defaultFormName;
            this._RespondentType = type;
        }

        /// <summary>
        /// Handles the Load event of the SelectQForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SelectQForm_Load(object sender, EventArgs e)
        {
            // Activating a row confirms it just as the OK button does.
            this.formListView.ItemActivate += new EventHandler(this.OkButton_Click);

            // The default sort is form name ascending. It is set before the stored layout is
            // applied and before the rows are loaded.
            formListView.PrimarySortColumn = formNameColumn;
            formListView.PrimarySortOrder = SortOrder.Ascending;

            // The key "Q_SelectQForm" must match the one written in SelectQForm_FormClosed, or the
            // saved layout is never read back.
            Rallato.SettingsEngine.SettingsEngine.ApplySettingFile(
                this, "Q_SelectQForm", ESettingFileType.Layout, "");

            this.ListQuestionnaires();
        }


        /// <summary>
        /// Handles the FormClosed event of the SelectQForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void SelectQForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile(
                this, "Q_SelectQForm", ESettingFileType.Layout, "");
        }


        /// <summary>
        /// Handles the Click event of the OkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // OK with nothing selected still closes with DialogResult.OK.
            if (formListView.SelectedObject != null)
            {
                mQFormRecord = (QFormRecord)formListView.SelectedObject;
            }
            else
            {
                mQFormRecord = null;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Lists the questionnaires.
        /// </summary>
        private void ListQuestionnaires()
        {
            EntityCollection<QFormRecord> forms;

            if (_RespondentType > 0)
            {
                forms = QFormRecord.LoadActiveForms((EQFormRespondentTypes)this._RespondentType);
            }
            else
            {
                forms = QFormRecord.LoadActiveForms((Connection)null);
            }

            formListView.SetObjects(forms);
            // The name match is exact and case-sensitive. The loop does not stop at a match, so if
            // several forms share the name, the last one wins. With no match, the first row is
            // selected, and nothing is selected when the list is empty.
            if (_defaultFormName != null && _defaultFormName.Length > 0)
            {
                QFormRecord formToSelect = null;
                foreach (QFormRecord record in forms)
                {
                    QFormRecord curRecord = (QFormRecord)record;
                    if (curRecord.FormName == this._defaultFormName)
                    {
                        formToSelect = curRecord;
                    }
                }
                if (formToSelect != null)
                {
                    formListView.SelectedObject = formToSelect;
                }

                else
                {
                    if (forms.Count > 0)
                    {
                        formListView.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                if (forms.Count > 0)
                {
                    formListView.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets the save settings.
        /// </summary>
        /// <returns></returns>
        public SettingsArray GetSaveSettings()
        {
            // Window information recorded here is what ApplySavedSettings restores through
            // ApplyFormInfo.
            SettingsArray arr = new SettingsArray();
            arr.AddFormInfo(this, true, true);
            return arr;
        }

        /// <summary>
        /// Applies the saved settings.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="settings">The settings.</param>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }
    }
}
