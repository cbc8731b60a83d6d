/*
 * Shows a modal dialog for managing questionnaire form records: previewing, creating, editing,
 * inactivating, deleting and setting expiration on them, plus the view and print styles, website
 * and email held in QFormProperties. Launch checks the user's rights and a named mutex, then shows
 * the form. Load applies saved user settings and fills the grid through ListQuestionnaires.
 * ListQuestionnaires replaces the shared collection ec and the counters _QCount and _QActiveCount,
 * which the edit, inactivate and mouse handlers read as guards. An edit runs inside one database
 * transaction that is committed only when the setup dialog returns OK, and after each change the
 * list is reloaded and a row is selected again, either by form id or by its saved index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.SettingsEngine;
using Rallato.Common.Security;
using Rallato.Common.Print;
using Rallato.Common.Questionaire;
using Rallato.PORep;
using Rallato.PORep.Questionaire;
using Rallato.Shared.Legacy;
using Rallato.Questionnaire.QSetupForms;
using Rallato.ElectronicConsent.Controls;
using Rallato.Controls.RallatoUltraGrid;
using Rallato.Controls.Core.Buttons;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;


namespace Rallato.Questionnaire
{
    /// <summary>
    /// This dialog is used to setup the dynamic questionnarie forms 
    /// </summary>
    public class QSetupForm : Form, ISettingEngineAware
    {
        /// <summary>
        /// Assigned by Launch after the constructor has run and before ShowDialog.
        /// </summary>
        string _userId;
        /// <summary>
        /// Records currently bound to the grid. Every ListQuestionnaires call replaces this
        /// collection, so any reference taken from it before a reload belongs to the old list.
        /// </summary>
        EntityCollection<QFormRecord> ec;

        /// <summary>
        /// Grid index of the last known selected row. SetActiveQRow and the mouse-down handler keep
        /// it up to date, and the inactivate and delete paths clamp it after a reload.
        /// </summary>
        int _CurrentSelectedRow = 0;
        /// <summary>
        /// Number of records loaded by the last ListQuestionnaires call. The edit, inactivate and
        /// mouse-down handlers return at once while it is zero.
        /// </summary>
        int _QCount = 0;
        /// <summary>
        /// Number of active records in ec. An active form cannot be inactivated while this is below
        /// 2, so at least one active form always remains.
        /// </summary>
        int _QActiveCount = 0;

        /// <summary>
        /// Cursor saved before a wait cursor is shown and put back afterwards. Several handlers
        /// share this field.
        /// </summary>
        Cursor _SavedCursor;

        /// <summary>
        /// Created in InitializeForm. The style buttons and the Leave handlers of the website and
        /// email boxes write their values into it.
        /// </summary>
        private QFormProperties _FormProperties;
        /// <summary>
        /// Passed on unchanged to the preview, form setup and style selection dialogs.
        /// </summary>
        private HTTPManager _HTTPManager;

        private IContainer components;
        private UltraButton ViewPrintFormButton;
        private UltraButton NewFormButton;
        private UltraButton EditFormButton;
        private UltraButton InactiveFormButton;
        private UltraButton CategorySetupButton;
        private UltraButton CloseButton;
        private CheckBox checkBox1;
        private RallatoUltraGrid DUGQuestionnairesGrid;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem viewPrintFormToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem newFormToolStripMenuItem;
        private ToolStripMenuItem editFormToolStripMenuItem;
        private ToolStripMenuItem inactivateFormToolStripMenuItem;
        private ESignDeviceComboBox eSignDeviceComboBox1;
        private UltraButton SetExpirationButton;
        private GroupBox FormsGroupBox;
        private Panel panel1;
        private Panel panel2;
        private Panel mainButtonPanel;
        private GroupBox settingsPanel;
        private Panel panel3;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private TextBox printStyleTX;
        private TextBox viewStyleTX;
        private TextBox emailTX;
        private TextBox websiteTX;
        private CheveronButton printBTN;
        private CheveronButton viewBTN;
        private Panel panel4;

        /// <summary>
        /// Create and launch the QSetup dialog
        /// </summary>
        public QSetupForm(HTTPManager httpManager)
        {
            // Visual styles must be enabled before InitializeComponent creates any controls, or
            // those controls are drawn without them.
            Application.EnableVisualStyles();
            InitializeComponent();
            _HTTPManager = httpManager;
            InitializeForm(httpManager);
            // Double-clicking a row runs the same logic as the Edit Form button.
            DUGQuestionnairesGrid.RowDoubleClick += new DoubleClickRowEventHandler(DUGQuestionnairesGrid_DoubleClickRow);
            // Pressing Tab moves focus out of the grid to the next control instead of from cell to
            // cell.
            DUGQuestionnairesGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            // The practice website and email are stored when focus leaves each box, not on every
            // keystroke.
            websiteTX.Leave += new EventHandler(websiteTX_Leave);
            emailTX.Leave += new EventHandler(emailTX_Leave);
        }

        /// <summary>
        /// Setup all of the form's initial styling
        /// </summary>
        private void InitializeForm(HTTPManager httpManager)
        {
            // The two stored style names are passed through PracticeInfo.MatchStyleOrDefault
            // before they are shown. The style text boxes are read-only and change only through
            // the style buttons.
            _FormProperties = new QFormProperties();
            viewStyleTX.Text = PracticeInfo.MatchStyleOrDefault(_FormProperties.Style);
            printStyleTX.Text = PracticeInfo.MatchStyleOrDefault(_FormProperties.PrintStyle);
            websiteTX.Text = _FormProperties.WebAddress;
            emailTX.Text = _FormProperties.Email;
        }

        /// <summary>
        /// Launch the QSetup dialog - accepts the logged in user id.
        /// </summary>
        /// <param name="userId"></param>
        public static void Launch(string userId, HTTPManager httpManager)
        {
            // When CheckRights returns false the method returns without showing any message.
            if (!Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.PatQuestionnaireSetup, 1))
                return;

            // check to see if more than one instance of this form is open.
            Mutex mut = new Mutex(false, "RallatoQSetupMutex");
            // Waits up to 500 ms for the named mutex. A named mutex is shared across processes, so
            // if another dialog holds it this call returns without opening a second one.
            if (!mut.WaitOne(500, false))
                return;

            QSetupForm frmSetup = new QSetupForm(httpManager);
            // _userId is set after construction but before ShowDialog, so the Load handler already
            // sees it.
            frmSetup._userId = userId;
            frmSetup.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // before the mutex is released.
            frmSetup.Dispose();
            mut.ReleaseMutex();
        }

        /// <summary>
        /// viewPrintFormButtonClick 
        /// </summary>
        private void ViewPrintFormButton_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected. The preview is built from an empty response
            // set for the selected record, with no connection.
            if (DUGQuestionnairesGrid.SelectedItem != null)
            {
                ResponseSet rs = ResponseSet.CreateBlankResponseSet(((QFormRecord)DUGQuestionnairesGrid.SelectedItem), (Connection)null);
                PreviewForm pForm = new Rallato.Questionnaire.QSetupForms.PreviewForm(_HTTPManager, rs);
                pForm.ShowDialog();
            }
        }

        /// <summary>
        /// handles the double click on the questionnaire grid
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">The Event Args</param>
        private void DUGQuestionnairesGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            // The DoubleClickRowEventArgs is passed on as plain EventArgs, so the edit logic runs
            // the same way as when the button is clicked.
            EditFormButton_Click(sender, e);
        }

        /// <summary>
        /// categorySetupButton_Click 
        /// </summary>
        private void CategorySetupButton_Click(object sender, EventArgs e)
        {
            // The category dialog receives the current collection ec. When the result has the OK
            // bit set, the form is repainted with Refresh, which redraws the controls but does not
            // reload ec.
            if ((CategorySetupForm.ShowCategorySetupForm(ec) & System.Windows.Forms.DialogResult.OK) > 0)
                this.Refresh();
        }

        /// <summary>
        /// closeButtonClick
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which saves the user's settings file.
            this.Close();
        }

        #region .   SETTINGS ENGINE   .
        /// <summary>
        /// The Settings Engine Handler - want to save this dialog
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            // Saves the form's own information and the state of the View Inactive box, so the
            // inactive filter comes back the next time the dialog opens.
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, false);
            settings.AddControlState(checkBox1);
            return settings;
        }

        /// <summary>
        /// The Settings Engine Handler - want to apply this file
        /// </summary>
        public void ApplySavedSettings(SettingInfo info,
            SettingsArray settings)
        {
            // The settings engine calls this from ApplySettingFile during Load. It restores the
            // same two items that GetSaveSettings stores.
            settings.ApplyFormInfo(this);
            settings.ApplyControlState(checkBox1);
        }
        #endregion

        /// <summary>
        /// Handler for the Load event
        /// </summary>
        private void QSetupDialog_Load(object sender, EventArgs e)
        {
            // Settings are applied before the list is loaded, because the restored state of
            // checkBox1 decides whether inactive forms are included.
            SettingsEngine.SettingsEngine.ApplySettingFile(this, "QuestionnaireSetup", ESettingFileType.User, "");
            // Free sizing lets each row have its own height.
            DUGQuestionnairesGrid.UltraGrid.DisplayLayout.Override.RowSizing = RowSizing.Free;
            ListQuestionnaires();
            // A sort is applied only when its column is visible. When both columns are visible,
            // both sorts are issued and the date sort is applied last.
            if (DUGQuestionnairesGrid.GetColumnByKeyName("FormName").IsVisibleInLayout)
                this.DUGQuestionnairesGrid.SortByColumns(new string[] { "Form Name" }, false);
            if (DUGQuestionnairesGrid.GetColumnByKeyName("VersionDate").IsVisibleInLayout)
                this.DUGQuestionnairesGrid.SortByColumns(new string[] { "Date" }, true);
            DUGQuestionnairesGrid.SelectFirstRow();
        }


        /// <summary>
        /// Handler for the FormClosed event
        /// </summary>
        private void QSetupDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Uses the same name and file type as Load, so the next Load reads back exactly what
            // is written here.
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, "QuestionnaireSetup", ESettingFileType.User, "");
        }

        /// <summary>
        /// List the Questionnaires.
        /// </summary>
        private void ListQuestionnaires()
        {
            _QActiveCount = 0;
            // With View Inactive checked, every record is loaded and only those whose ActiveString
            // is "Y" are counted as active. For example, 5 records with 3 marked "Y" give _QCount
            // 5 and _QActiveCount 3. Otherwise only active forms are loaded, so every loaded
            // record counts as active.
            if (checkBox1.Checked == true)
            {
                ec = Rallato.Persist.EntityCollection<QFormRecord>.LoadAll();
                foreach (QFormRecord q in ec)
                    if (q.ActiveString == "Y")
                        _QActiveCount += 1;
            }
            else
            {
                ec = QFormRecord.LoadActiveForms(null);
                _QActiveCount = ec.Count;
            }

            _QCount = ec.Count;
            DUGQuestionnairesGrid.DataSource = ec;
            // The column metadata is taken from an empty QFormRecord, and only the first time the
            // list is loaded.
            if (DUGQuestionnairesGrid.ColumnMetaData == null)
                DUGQuestionnairesGrid.ColumnMetaData = (new QFormRecord()).MetaData;
        }


        /// <summary>
        /// setActiveQRow
        /// </summary>
        /// <param name="formUniqueId"></param>
        private void SetActiveQRow(int formUniqueId)
        {
            // Searches the grid rows in their displayed order, which is after sorting, for the
            // given FormUniqueId. If no row matches, the first row (index 0) is made active.
            _CurrentSelectedRow = 0;

            for (int i = 0; i < DUGQuestionnairesGrid.UltraGrid.Rows.Count; i++)
            {
                QFormRecord rec = (QFormRecord)DUGQuestionnairesGrid.UltraGrid.Rows[i].ListObject;
                if (formUniqueId == rec.FormUniqueId)
                {
                    _CurrentSelectedRow = i;
                    break;
                }
            }

            DUGQuestionnairesGrid.ActiveRow = DUGQuestionnairesGrid.UltraGrid.Rows[_CurrentSelectedRow];

        }

        /// <summary>
        /// NewFormButton_Click
        /// </summary>
        private void NewFormButton_Click(object sender, EventArgs e)
        {
            // The options dialog is told whether any forms exist at all.
            NewQFormOptionsForm OptionsFrm = new NewQFormOptionsForm(_QCount > 0);
            if (OptionsFrm.ShowDialog() != DialogResult.OK)
                return;

            _SavedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            Questionnaire Q;
            // A blank form starts out active, and its version date is the server's time.
            if (OptionsFrm.ReturnType == EQNewFormTypes.WithNothingSetup)
            {
                Q = new Questionnaire();
                Q.NewFormTypes = EQNewFormTypes.WithNothingSetup;
                Q.isActive = true;
                Q.VersionDate = Connection.GetTheServerTime();
            }
            else if (DUGQuestionnairesGrid.SelectedItem != null)
            {
                // A copy keeps the selected form's category but gets a name that no existing
                // record uses, inactive records included.
                Questionnaire qTemplate = new Questionnaire((QFormRecord)DUGQuestionnairesGrid.SelectedItem, null);
                Q = qTemplate.MakeCopy(GenerateUniqueQuestionnaireName(qTemplate.Name), qTemplate.Category, EQNewFormTypes.BasedOnSelectedForm, null);
            }
            else
            {
                MessageBox.Show("A questionnaire must be selected.", "Pelnero Dental Systems", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // The list is reloaded and the new form selected by its UniqueId only when setup
            // returns OK. If it is cancelled, the grid is left as it was.
            if (QFormSetupDialog.ShowFormSetupDialog(_HTTPManager, Q, null) == DialogResult.OK)
            {
                ListQuestionnaires();
                SetActiveQRow(Q.UniqueId);
            }

            Cursor.Current = _SavedCursor;
        }

        /// <summary>
        /// Loads every record, active or not, and compares names case-insensitively under the
        /// current culture. For example, "Intake" clashes with "INTAKE". On each clash the name is
        /// replaced with Questionnaire.GetNextFileName of itself and the whole collection is
        /// scanned again, until no record matches.
        /// </summary>
        private static string GenerateUniqueQuestionnaireName(string formName)
        {
            EntityCollection<QFormRecord> fullFormCollection = EntityCollection<QFormRecord>.LoadAll();
            string name = formName;
            bool isNameUnique = false;
            while (!isNameUnique)
            {
                isNameUnique = true;
                foreach (QFormRecord existingForm in fullFormCollection)
                {
                    if (existingForm.FormName.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        isNameUnique = false;
                        break;
                    }
                }

                if (!isNameUnique)
                {
                    name = Questionnaire.GetNextFileName(name);
                }
            }

            return name;
        }

        /// <summary>
        /// EditFormButton_Click
        /// </summary>
        private void EditFormButton_Click(object sender, EventArgs e)
        {
            if (_QCount <= 0)
                return;

            Questionnaire Q;
            if (DUGQuestionnairesGrid.SelectedItem != null)
                Q = new Questionnaire((QFormRecord)DUGQuestionnairesGrid.SelectedItem, null);
            else
            {
                MessageBox.Show("A questionnaire must be selected.", "Pelnero Dental Systems", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // Starts as the selected form's id, so a cancelled or declined edit still selects the
            // same form again.
            int rtnId = Q.UniqueId;
            bool isOK = false;
            Connection cn = null;

            try
            {
                // One connection and one transaction cover every change on this path. The setup
                // dialog is given cn, so its saves belong to the same transaction.
                cn = new Manager().CreateConnection();
                cn.Open();
                cn.BeginTransaction();
                // There are three paths. An inactive form gets a new active version copied from
                // it. An active form that has responses is inactivated and copied. An active form
                // without responses lets the user choose between a new version and an edit in
                // place.
                if (Q.isActive == false)
                {
                    if (MessageBox.Show("The selected questionnaire form is INACTIVE.\n\nIf this form is edited, any active version of the form will become\ninactive and the edited version of the form will become the new,\nactive version.\n\nContinue?",
                        "Questionnaire Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        _SavedCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        int lastVersion = 0;
                        // Every active record in ec with the same FormId is switched off through
                        // cn. If the setup dialog is cancelled, these updates are undone by the
                        // rollback.
                        foreach (QFormRecord qfr in ec)
                        {
                            if (qfr.FormId == Q.FormId)
                            {
                                if (qfr.FormVersion > lastVersion)
                                    lastVersion = qfr.FormVersion;
                                if (qfr.IsActive)
                                {
                                    qfr.IsActive = false;
                                    qfr.Update(cn);
                                }
                            }
                        }
                        Questionnaire W = Q.MakeCopy(Q.Name, Q.Category, EQNewFormTypes.EditInactiveNewVersion, cn);

                        // The normal cursor is restored before the setup dialog opens, because
                        // that dialog waits for the user.
                        Cursor.Current = _SavedCursor;
                        if (QFormSetupDialog.ShowFormSetupDialog(_HTTPManager, W, cn) == DialogResult.OK)
                        {
                            isOK = true;
                            rtnId = W.UniqueId;
                        }
                    }
                }
                else
                {
                    // This response check runs on cn, inside the open transaction.
                    if (Q.HasResponses(cn))
                    {
                        if (MessageBox.Show("If this form is edited, it will become inactive and \na new version of the form will be created.\nContinue?",
                        "Questionnaire Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            _SavedCursor = Cursor.Current;
                            Cursor.Current = Cursors.WaitCursor;
                            // The original is inactivated before the copy is made, and both steps
                            // go through cn, so a rollback undoes both.
                            Q.SetInactive(cn);
                            Questionnaire SS = Q.MakeCopy(Q.Name, Q.Category, EQNewFormTypes.EditNewVersion, cn);
                            Cursor.Current = _SavedCursor;
                            if (QFormSetupDialog.ShowFormSetupDialog(_HTTPManager, SS, cn) == DialogResult.OK)
                            {
                                isOK = true;
                                rtnId = SS.UniqueId;
                            }
                        }
                    }
                    else
                    {
                        EditQFormOptionsForm OptionsFrm = new EditQFormOptionsForm();
                        if (OptionsFrm.ShowDialog() == DialogResult.OK)
                        {
                            // ReturnType 1 takes the same inactivate-and-copy path as a form with
                            // responses. Any other value edits Q in place under its current
                            // version.
                            if (OptionsFrm.ReturnType == 1)
                            {
                                _SavedCursor = Cursor.Current;
                                Cursor.Current = Cursors.WaitCursor;
                                Q.SetInactive(cn);
                                Questionnaire U = Q.MakeCopy(Q.Name, Q.Category, EQNewFormTypes.EditNewVersion, cn);
                                Cursor.Current = _SavedCursor;
                                if (QFormSetupDialog.ShowFormSetupDialog(_HTTPManager, U, cn) == DialogResult.OK)
                                {
                                    isOK = true;
                                    rtnId = U.UniqueId;
                                }
                            }
                            else
                            {
                                // The server time is read on a separate connection that is
                                // disposed at once and is outside the transaction.
                                using (Connection cn2 = new Manager().CreateConnection())
                                {
                                    Q.VersionDate = cn2.GetServerTime();
                                }
                                Q.NewFormTypes = EQNewFormTypes.EditSameVersion;
                                if (QFormSetupDialog.ShowFormSetupDialog(_HTTPManager, Q, cn) == DialogResult.OK)
                                {
                                    isOK = true;
                                    rtnId = Q.UniqueId;
                                }
                            }
                        }
                    }
                }

                // The transaction is committed only when a setup dialog returned OK. Declining a
                // prompt or cancelling the dialog leads to the rollback branch.
                if (isOK)
                {
                    if (cn != null)
                    {
                        cn.Commit();
                        cn.Close();
                        cn = null;
                    }
                    ListQuestionnaires();
                    SetActiveQRow(rtnId);
                }
                else
                {
                    if (cn != null)
                    {
                        cn.Rollback();
                        cn.Close();
                        cn = null;
                    }
                    // The listed records were changed in memory before the rollback, so the list
                    // is read again from the database.
                    ListQuestionnaires();
                    // Selects the original form again, because rtnId changes only on an OK result.
                    SetActiveQRow(rtnId);
                }
            }
            catch (Exception ex)
            {
                // Any exception shows its message and rolls back the open transaction. This path
                // does not reload the grid.
                MessageBox.Show("Unable to edit the questionnaire. " + ex.Message, "Pelnero Dental Systems", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                if (cn != null)
                {
                    cn.Rollback();
                    cn.Close();
                    cn = null;
                }
            }
        }

        /// <summary>
        /// inactiveFormButton_Click
        /// </summary>
        private void InactiveFormButton_Click(object sender, EventArgs e)
        {
            if (_QCount <= 0)
                return;

            // Does nothing when no row is selected.
            if (DUGQuestionnairesGrid.SelectedItem != null)
            {
                Questionnaire Q = new Questionnaire((QFormRecord)DUGQuestionnairesGrid.SelectedItem, null);
                if (Q.isActive == false)
                {
                    // An inactive form can be deleted only if it has no responses.
                    if (Q.HasResponses(null))
                        MessageBox.Show("The selected Questionnaire form is already inactive and cannot be deleted.",
                            "Questionnaire Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        if (MessageBox.Show("The selected Questionnaire form is already inactive.\n\nClick \"Yes\" to DELETE the selected Questionnaire form.\n\nClick \"No\" to keep the inactive Questionnaire form.",
                            "Questionnaire Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Deletion uses no connection and therefore no transaction. After the
                            // reload the saved index is clamped to the last row: with 4 rows and
                            // index 3 deleted, 3 rows remain and the index becomes 2.
                            Questionnaire.DeleteQuestionnaire(Q, null);
                            ListQuestionnaires();

                            if (_CurrentSelectedRow >= DUGQuestionnairesGrid.UltraGrid.Rows.Count)
                                _CurrentSelectedRow = DUGQuestionnairesGrid.UltraGrid.Rows.Count - 1;

                            DUGQuestionnairesGrid.ActiveRow = DUGQuestionnairesGrid.UltraGrid.Rows[_CurrentSelectedRow];
                            return;
                        }
                    }
                }
                else
                {
                    // Refused while fewer than two forms are active. For example, with
                    // _QActiveCount 1 only the warning is shown.
                    if (_QActiveCount < 2)
                        MessageBox.Show("There must be at least one Questionnaire form that is Active.\nThe selected Questionnaire form cannot become Inactive\nunless another Active Questionnaire form is set up.",
                            "Questionnaire Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        // A form that has responses can only be inactivated, never deleted.
                        if (Q.HasResponses(null))
                        {
                            if (MessageBox.Show("Make the selected Questionnaire form inactive?",
                                "Questionnaire Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Q.SetInactive(null);
                                ListQuestionnaires();

                                if (_CurrentSelectedRow >= DUGQuestionnairesGrid.UltraGrid.Rows.Count)
                                    _CurrentSelectedRow = DUGQuestionnairesGrid.UltraGrid.Rows.Count - 1;

                                DUGQuestionnairesGrid.ActiveRow = DUGQuestionnairesGrid.UltraGrid.Rows[_CurrentSelectedRow];
                            }
                        }
                        else
                        {
                            InactiveQFormOptionsForm OptionsFrm = new InactiveQFormOptionsForm();
                            if (OptionsFrm.ShowDialog() == DialogResult.OK)
                            {
                                // ReturnType 0 deletes the form, and any other value inactivates
                                // it. Both are followed by a reload and the same index clamp.
                                if (OptionsFrm.ReturnType == 0)
                                {
                                    Questionnaire.DeleteQuestionnaire(Q, null);
                                    ListQuestionnaires();

                                    if (_CurrentSelectedRow >= DUGQuestionnairesGrid.UltraGrid.Rows.Count)
                                        _CurrentSelectedRow = DUGQuestionnairesGrid.UltraGrid.Rows.Count - 1; ;

                                    DUGQuestionnairesGrid.ActiveRow = DUGQuestionnairesGrid.UltraGrid.Rows[_CurrentSelectedRow];
                                }
                                else
                                {
                                    Q.SetInactive(null);
                                    ListQuestionnaires();

                                    if (_CurrentSelectedRow >= DUGQuestionnairesGrid.UltraGrid.Rows.Count)
                                        _CurrentSelectedRow = DUGQuestionnairesGrid.UltraGrid.Rows.Count - 1;

                                    DUGQuestionnairesGrid.ActiveRow = DUGQuestionnairesGrid.UltraGrid.Rows[_CurrentSelectedRow];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Brings up context menus.
        /// </summary>
        private void DUGQuestionnairesGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click opens the context menu at the pointer. The click point is relative to
            // the grid, so it is converted to screen coordinates first. The menu items share their
            // handlers with the buttons.
            if (e.Button == MouseButtons.Right)
            {
                Point showPoint;

                showPoint = DUGQuestionnairesGrid.PointToScreen(new Point(e.X, e.Y));
                contextMenuStrip1.Show(showPoint);
            }
        }

        private void checkBox1_Click(object sender, EventArgs e)
        {
            // Reloads the list with or without inactive forms and selects the first row, dropping
            // the previous selection.
            ListQuestionnaires();
            DUGQuestionnairesGrid.SelectFirstRow();
        }

        private void DUGQuestionnairesGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (_QCount <= 0)
                return;

            // When the grid has no active row, the remembered row is made active again. Otherwise
            // its index is recorded, which keeps _CurrentSelectedRow in step with the grid for
            // later clamping.
            if (DUGQuestionnairesGrid.ActiveRow == null)
                DUGQuestionnairesGrid.ActiveRow = DUGQuestionnairesGrid.UltraGrid.Rows[_CurrentSelectedRow];
            else
                _CurrentSelectedRow = DUGQuestionnairesGrid.ActiveRow.Index;
        }

        /// <summary>
        /// setExpirationButton_Click
        /// </summary>
        private void SetExpirationButton_Click(object sender, EventArgs e)
        {
            if (DUGQuestionnairesGrid.SelectedItem != null)
            {
                // The current expiration is shown in SetExpirationForm. On OK it is saved with no
                // connection, and the form is repainted without reloading ec.
                Questionnaire q = new Questionnaire((QFormRecord)DUGQuestionnairesGrid.SelectedItem, null);
                SetExpirationForm f = new SetExpirationForm(q.Name, q.ExpirationTimeSpan);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    q.ExpirationTimeSpan = f.ExpirationTimeSpan;
                    q.Save(null);
                    this.Refresh();
                }
            }
            else
            {
                MessageBox.Show("You must select a questionnaire.", "Pelnero Dental Systems");
            }
        }

        private void viewBTN_Click(object sender, EventArgs e)
        {
            // On OK the chosen style goes into both the text box and _FormProperties, and then
            // HTTPRequestHandler.ReInitializeStaticData is called, as it is after every settings
            // change in this form.
            SelectStyleForm frm = new SelectStyleForm(_HTTPManager, viewStyleTX.Text, QSetupForms.SelectStyleForm.VIEW_FORM_TYPE.Viewing);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                viewStyleTX.Text = frm.Style;
                _FormProperties.Style = frm.Style;
                HTTP.HTTPRequestHandler.ReInitializeStaticData();
            }
        }

        private void printBTN_Click(object sender, EventArgs e)
        {
            // Works like viewBTN_Click, but for the printing style and PrintStyle.
            SelectStyleForm frm = new SelectStyleForm(_HTTPManager, printStyleTX.Text, QSetupForms.SelectStyleForm.VIEW_FORM_TYPE.Printing);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                printStyleTX.Text = frm.Style;
                _FormProperties.PrintStyle = frm.Style;
                HTTP.HTTPRequestHandler.ReInitializeStaticData();
            }
        }

        void websiteTX_Leave(object sender, EventArgs e)
        {
            // Runs every time focus leaves the box, even if the text did not change, and each time
            // it calls ReInitializeStaticData.
            _FormProperties.WebAddress = websiteTX.Text;
            Rallato.Questionnaire.HTTP.HTTPRequestHandler.ReInitializeStaticData();
        }

        void emailTX_Leave(object sender, EventArgs e)
        {
            // Works like websiteTX_Leave, but for the practice email.
            _FormProperties.Email = emailTX.Text;
            Rallato.Questionnaire.HTTP.HTTPRequestHandler.ReInitializeStaticData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns contextMenuStrip1, so disposing the container also
            // releases the menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout and wires the Load, FormClosed, button, menu and grid events.
        /// CloseButton is both AcceptButton and CancelButton, so Enter and Esc close the dialog,
        /// and ControlBox is false, so the Close button is the only way out. The grid is read-only,
        /// allows a single selection and selects the whole row when a cell is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QSetupForm));
            this.ViewPrintFormButton = new Infragistics.Win.Misc.UltraButton();
            this.NewFormButton = new Infragistics.Win.Misc.UltraButton();
            this.EditFormButton = new Infragistics.Win.Misc.UltraButton();
            this.InactiveFormButton = new Infragistics.Win.Misc.UltraButton();
            this.CategorySetupButton = new Infragistics.Win.Misc.UltraButton();
            this.CloseButton = new Infragistics.Win.Misc.UltraButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewPrintFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.newFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inactivateFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetExpirationButton = new Infragistics.Win.Misc.UltraButton();
            this.eSignDeviceComboBox1 = new Rallato.ElectronicConsent.Controls.ESignDeviceComboBox();
            this.DUGQuestionnairesGrid = new Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid();
            this.FormsGroupBox = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.mainButtonPanel = new System.Windows.Forms.Panel();
            this.settingsPanel = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.printBTN = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.viewBTN = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.emailTX = new System.Windows.Forms.TextBox();
            this.websiteTX = new System.Windows.Forms.TextBox();
            this.printStyleTX = new System.Windows.Forms.TextBox();
            this.viewStyleTX = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.contextMenuStrip1.SuspendLayout();
            this.FormsGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.mainButtonPanel.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // ViewPrintFormButton
            // 
            this.ViewPrintFormButton.Location = new System.Drawing.Point(3, 3);
            this.ViewPrintFormButton.Name = "ViewPrintFormButton";
            this.ViewPrintFormButton.Size = new System.Drawing.Size(105, 23);
            this.ViewPrintFormButton.TabIndex = 3;
            this.ViewPrintFormButton.Text = "&Preview Form...";
            this.ViewPrintFormButton.Click += new System.EventHandler(this.ViewPrintFormButton_Click);
            // 
            // NewFormButton
            // 
            this.NewFormButton.Location = new System.Drawing.Point(3, 46);
            this.NewFormButton.Name = "NewFormButton";
            this.NewFormButton.Size = new System.Drawing.Size(105, 23);
            this.NewFormButton.TabIndex = 4;
            this.NewFormButton.Text = "&New Form...";
            this.NewFormButton.Click += new System.EventHandler(this.NewFormButton_Click);
            // 
            // EditFormButton
            // 
            this.EditFormButton.Location = new System.Drawing.Point(3, 87);
            this.EditFormButton.Name = "EditFormButton";
            this.EditFormButton.Size = new System.Drawing.Size(105, 23);
            this.EditFormButton.TabIndex = 5;
            this.EditFormButton.Text = "&Edit Form...";
            this.EditFormButton.Click += new System.EventHandler(this.EditFormButton_Click);
            // 
            // InactiveFormButton
            // 
            this.InactiveFormButton.Location = new System.Drawing.Point(3, 128);
            this.InactiveFormButton.Name = "InactiveFormButton";
            this.InactiveFormButton.Size = new System.Drawing.Size(105, 23);
            this.InactiveFormButton.TabIndex = 6;
            this.InactiveFormButton.Text = "Inactivate &Form...";
            this.InactiveFormButton.Click += new System.EventHandler(this.InactiveFormButton_Click);
            // 
            // CategorySetupButton
            // 
            this.CategorySetupButton.Location = new System.Drawing.Point(3, 249);
            this.CategorySetupButton.Name = "CategorySetupButton";
            this.CategorySetupButton.Size = new System.Drawing.Size(105, 23);
            this.CategorySetupButton.TabIndex = 7;
            this.CategorySetupButton.Text = "&Category Setup...";
            this.CategorySetupButton.Click += new System.EventHandler(this.CategorySetupButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(799, 3);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(68, 23);
            this.CloseButton.TabIndex = 9;
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(3, 6);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(90, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "View &Inactive";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewPrintFormToolStripMenuItem,
            this.toolStripSeparator1,
            this.newFormToolStripMenuItem,
            this.editFormToolStripMenuItem,
            this.inactivateFormToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(170, 98);
            // 
            // viewPrintFormToolStripMenuItem
            // 
            this.viewPrintFormToolStripMenuItem.Name = "viewPrintFormToolStripMenuItem";
            this.viewPrintFormToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.viewPrintFormToolStripMenuItem.Text = "View/Print Form...";
            this.viewPrintFormToolStripMenuItem.Click += new System.EventHandler(this.ViewPrintFormButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // newFormToolStripMenuItem
            // 
            this.newFormToolStripMenuItem.Name = "newFormToolStripMenuItem";
            this.newFormToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.newFormToolStripMenuItem.Text = "New Form...";
            this.newFormToolStripMenuItem.Click += new System.EventHandler(this.NewFormButton_Click);
            // 
            // editFormToolStripMenuItem
            // 
            this.editFormToolStripMenuItem.Name = "editFormToolStripMenuItem";
            this.editFormToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.editFormToolStripMenuItem.Text = "Edit Form...";
            this.editFormToolStripMenuItem.Click += new System.EventHandler(this.EditFormButton_Click);
            // 
            // inactivateFormToolStripMenuItem
            // 
            this.inactivateFormToolStripMenuItem.Name = "inactivateFormToolStripMenuItem";
            this.inactivateFormToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.inactivateFormToolStripMenuItem.Text = "Inactivate Form...";
            this.inactivateFormToolStripMenuItem.Click += new System.EventHandler(this.InactiveFormButton_Click);
            // 
            // SetExpirationButton
            // 
            this.SetExpirationButton.Location = new System.Drawing.Point(3, 167);
            this.SetExpirationButton.Name = "SetExpirationButton";
            this.SetExpirationButton.Size = new System.Drawing.Size(105, 23);
            this.SetExpirationButton.TabIndex = 10;
            this.SetExpirationButton.Text = "Set E&xpiration";
            this.SetExpirationButton.Click += new System.EventHandler(this.SetExpirationButton_Click);
            // 
            // eSignDeviceComboBox1
            // 
            this.eSignDeviceComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.eSignDeviceComboBox1.ComboLabelText = "";
            this.eSignDeviceComboBox1.Location = new System.Drawing.Point(88, -11);
            this.eSignDeviceComboBox1.Margin = new System.Windows.Forms.Padding(0);
            this.eSignDeviceComboBox1.Name = "eSignDeviceComboBox1";
            this.eSignDeviceComboBox1.Size = new System.Drawing.Size(216, 41);
            this.eSignDeviceComboBox1.TabIndex = 1;
            // 
            // DUGQuestionnairesGrid
            // 
            this.DUGQuestionnairesGrid.ActiveRow = null;
            this.DUGQuestionnairesGrid.AllowDelete = false;
            this.DUGQuestionnairesGrid.AllowNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.DUGQuestionnairesGrid.AllowUpdate = false;
            this.DUGQuestionnairesGrid.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.DUGQuestionnairesGrid.ColumnMetaData = null;
            this.DUGQuestionnairesGrid.DataSource = null;
            this.DUGQuestionnairesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DUGQuestionnairesGrid.FirstRow = null;
            this.DUGQuestionnairesGrid.Location = new System.Drawing.Point(0, 0);
            this.DUGQuestionnairesGrid.Name = "DUGQuestionnairesGrid";
            this.DUGQuestionnairesGrid.NonEditable = true;
            this.DUGQuestionnairesGrid.SelectedItem = null;
            this.DUGQuestionnairesGrid.SelectedItems = new object[0];
            this.DUGQuestionnairesGrid.SelectType = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.DUGQuestionnairesGrid.ShowRowSelector = true;
            this.DUGQuestionnairesGrid.Size = new System.Drawing.Size(727, 332);
            this.DUGQuestionnairesGrid.TabIndex = 2;
            this.DUGQuestionnairesGrid.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.DUGQuestionnairesGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DUGQuestionnairesGrid_MouseUp);
            this.DUGQuestionnairesGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DUGQuestionnairesGrid_MouseDown);
            // 
            // FormsGroupBox
            // 
            this.FormsGroupBox.Controls.Add(this.panel1);
            this.FormsGroupBox.Controls.Add(this.panel2);
            this.FormsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormsGroupBox.Location = new System.Drawing.Point(10, 10);
            this.FormsGroupBox.Name = "FormsGroupBox";
            this.FormsGroupBox.Padding = new System.Windows.Forms.Padding(10);
            this.FormsGroupBox.Size = new System.Drawing.Size(867, 393);
            this.FormsGroupBox.TabIndex = 11;
            this.FormsGroupBox.TabStop = false;
            this.FormsGroupBox.Text = "Questionnaire Forms";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.DUGQuestionnairesGrid);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(10, 23);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.panel1.Size = new System.Drawing.Size(737, 360);
            this.panel1.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 332);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(727, 28);
            this.panel3.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ViewPrintFormButton);
            this.panel2.Controls.Add(this.CategorySetupButton);
            this.panel2.Controls.Add(this.InactiveFormButton);
            this.panel2.Controls.Add(this.SetExpirationButton);
            this.panel2.Controls.Add(this.EditFormButton);
            this.panel2.Controls.Add(this.NewFormButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(747, 23);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(110, 360);
            this.panel2.TabIndex = 12;
            // 
            // mainButtonPanel
            // 
            this.mainButtonPanel.Controls.Add(this.CloseButton);
            this.mainButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainButtonPanel.Location = new System.Drawing.Point(10, 503);
            this.mainButtonPanel.Name = "mainButtonPanel";
            this.mainButtonPanel.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.mainButtonPanel.Size = new System.Drawing.Size(867, 28);
            this.mainButtonPanel.TabIndex = 12;
            // 
            // settingsPanel
            // 
            this.settingsPanel.Controls.Add(this.panel4);
            this.settingsPanel.Controls.Add(this.printBTN);
            this.settingsPanel.Controls.Add(this.viewBTN);
            this.settingsPanel.Controls.Add(this.emailTX);
            this.settingsPanel.Controls.Add(this.websiteTX);
            this.settingsPanel.Controls.Add(this.printStyleTX);
            this.settingsPanel.Controls.Add(this.viewStyleTX);
            this.settingsPanel.Controls.Add(this.label6);
            this.settingsPanel.Controls.Add(this.label5);
            this.settingsPanel.Controls.Add(this.label4);
            this.settingsPanel.Controls.Add(this.label3);
            this.settingsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.settingsPanel.Location = new System.Drawing.Point(10, 403);
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Padding = new System.Windows.Forms.Padding(10);
            this.settingsPanel.Size = new System.Drawing.Size(867, 100);
            this.settingsPanel.TabIndex = 13;
            this.settingsPanel.TabStop = false;
            this.settingsPanel.Text = "Settings";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.eSignDeviceComboBox1);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Location = new System.Drawing.Point(560, 14);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(304, 35);
            this.panel4.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Signature Device:";
            // 
            // printBTN
            // 
            this.printBTN.Location = new System.Drawing.Point(231, 55);
            this.printBTN.Name = "printBTN";
            this.printBTN.Size = new System.Drawing.Size(47, 23);
            this.printBTN.TabIndex = 10;
            this.printBTN.UseVisualStyleBackColor = true;
            this.printBTN.Click += new System.EventHandler(this.printBTN_Click);
            // 
            // viewBTN
            // 
            this.viewBTN.Location = new System.Drawing.Point(231, 18);
            this.viewBTN.Name = "viewBTN";
            this.viewBTN.Size = new System.Drawing.Size(47, 23);
            this.viewBTN.TabIndex = 9;
            this.viewBTN.Text = ">..";
            this.viewBTN.UseVisualStyleBackColor = true;
            this.viewBTN.Click += new System.EventHandler(this.viewBTN_Click);
            // 
            // emailTX
            // 
            this.emailTX.Location = new System.Drawing.Point(376, 57);
            this.emailTX.Name = "emailTX";
            this.emailTX.Size = new System.Drawing.Size(179, 20);
            this.emailTX.TabIndex = 8;
            // 
            // websiteTX
            // 
            this.websiteTX.Location = new System.Drawing.Point(376, 19);
            this.websiteTX.Name = "websiteTX";
            this.websiteTX.Size = new System.Drawing.Size(179, 20);
            this.websiteTX.TabIndex = 7;
            // 
            // printStyleTX
            // 
            this.printStyleTX.Enabled = false;
            this.printStyleTX.Location = new System.Drawing.Point(133, 57);
            this.printStyleTX.Name = "printStyleTX";
            this.printStyleTX.ReadOnly = true;
            this.printStyleTX.Size = new System.Drawing.Size(92, 20);
            this.printStyleTX.TabIndex = 6;
            // 
            // viewStyleTX
            // 
            this.viewStyleTX.Enabled = false;
            this.viewStyleTX.Location = new System.Drawing.Point(133, 19);
            this.viewStyleTX.Name = "viewStyleTX";
            this.viewStyleTX.ReadOnly = true;
            this.viewStyleTX.Size = new System.Drawing.Size(92, 20);
            this.viewStyleTX.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(298, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Practice Email:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(284, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Practice Website:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Form Style for Printing:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Form Style for Viewing:";
            // 
            // QSetupForm
            // 
            this.AcceptButton = this.CloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(887, 541);
            this.ControlBox = false;
            this.Controls.Add(this.FormsGroupBox);
            this.Controls.Add(this.settingsPanel);
            this.Controls.Add(this.mainButtonPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(903, 500);
            this.Name = "QSetupForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Questionnaire Setup";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.QSetupDialog_FormClosed);
            this.Load += new System.EventHandler(this.QSetupDialog_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.FormsGroupBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.mainButtonPanel.ResumeLayout(false);
            this.settingsPanel.ResumeLayout(false);
            this.settingsPanel.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
