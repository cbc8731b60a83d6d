/*
 * Opens a modal editor for one questionnaire form, where the user sets its name, category,
 * respondent type, signature flags and expiry, and edits its ordered list of questions. Every
 * change goes into _questionnaire.Questions first; the grid then gets a fresh array of that list,
 * so the list stays the single source of row order and grid row indexes always match list indexes.
 * Button clicks, context-menu items, double-clicks and drag-and-drop all use the same handlers and
 * reuse the current grid row as the anchor position. Control values are copied back into the
 * questionnaire only by PopulateQuestionnaire, which runs before a preview and before the save on
 * Close.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.SettingsEngine;
using Rallato.Questionnaire.Questions;
using Rallato.Questionnaire.QSetupForms;

namespace Rallato.Questionnaire
{
    public partial class QFormSetupDialog : Form, ISettingEngineAware
    {
        /// <summary>
        /// Static entry point, and the only way to build the dialog because the constructor is
        /// private. It does not return until at least one category exists. That guarantees the
        /// category combo has an item at index 0 for the Load handler and
        /// LoadQuestionnaireIntoForm.
        /// </summary>
        public static DialogResult ShowFormSetupDialog(HTTPManager httpManager, Questionnaire questionnaire, Connection con = null)
        {
            CategoryManager CatManager = new CategoryManager();
            // Re-checks after each visit to the category setup form, so the message and the setup
            // form keep appearing until the count is above zero.
            while (CatManager.GetCategoryCount() == 0)
            {
                MessageBox.Show("Must create at least one category.", "Questionnaire Setup", MessageBoxButtons.OK);
                CategorySetupForm.ShowCategorySetupForm(CatManager);
            }
            QFormSetupDialog form = new QFormSetupDialog(httpManager, questionnaire, CatManager, con);
            return form.ShowDialog();
        }

        #region Private Member Data
        /// <summary>
        /// Passed only to the preview form.
        /// </summary>
        private readonly HTTPManager _HTTPManager;
        private readonly Questionnaire _questionnaire;
        /// <summary>
        /// Used for every database save and delete in this dialog; it defaults to null when the
        /// caller omits it.
        /// </summary>
        private readonly Connection _connection;
        private readonly CategoryManager _categoryManager;
        /// <summary>
        /// Set from questionnaire.isValid when the dialog is built.
        /// </summary>
        private readonly bool _ExistingQForm; //determines if form is new or existing in db
        /// <summary>
        /// Grid row index recorded on mouse-down and read by the drag handlers as the row being
        /// moved.
        /// </summary>
        private int DragDropStartRow;
        /// <summary>
        /// Drag threshold box around the mouse-down point. Rectangle.Empty means no drag may start
        /// or be accepted.
        /// </summary>
        private Rectangle DragDropRectangle = Rectangle.Empty;
        /// <summary>
        /// Shared list index where the insert handlers place new items: one past the current row,
        /// or 0 when there is no current row.
        /// </summary>
        private int _InsertionRow;
        #endregion
        
        #region Constructor
        private QFormSetupDialog(HTTPManager httpManager, Questionnaire questionnaire, CategoryManager CatManager, Connection con)
        {
            _HTTPManager = httpManager;
            _questionnaire = questionnaire;
            _connection = con;
            _categoryManager = CatManager;
            // Copied before InitializeComponent, so the readonly fields are set before any
            // designer-wired event can fire.
            _ExistingQForm = questionnaire.isValid;
            
            InitializeComponent();

            // Columns come from the designer and bind by DataPropertyName; without this the grid
            // would also add a column for every public property of Question.
            QuestionsGrid.AutoGenerateColumns = false;

            //respondents combo box is only enabled for api or unset new form types
            if (questionnaire.NewFormTypes == EQNewFormTypes.WithNothingSetup || questionnaire.NewFormTypes == EQNewFormTypes.BasedOnSelectedForm)
            {
                // The Load handler may still disable related controls later, depending on the
                // respondent type loaded.
                RespondantsComboBox.Enabled = true;
            }
            else
            {
                RespondantsComboBox.Enabled = false;
            }

            // Wired here rather than in the designer; a double-click behaves like the Edit button,
            // including its early return for non-editable rows.
            QuestionsGrid.CellDoubleClick += QuestionsGrid_CellDoubleClick;
        }

        private void QuestionsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            EditQuestionButton_Click(sender, e);
        }
        #endregion

        #region Questionnaire Form Manipulation Buttons

        private void NewQuestionButton_Click(object sender, EventArgs e)
        {
            // For example, with row 2 current the new question goes in at index 3; with an empty
            // grid it goes in at index 0.
            int CurrentPosition = 0;
            _InsertionRow = 0;
            
            
            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                _InsertionRow = CurrentPosition + 1;
            }
            
            QuestionSetupDialog form = new QuestionSetupDialog(new Question());

            if (form.ShowDialog() == DialogResult.OK)
            {
                // Nothing is inserted if the dialog returns OK with a null Question.
                if (form.Question != null)
                {
                    _questionnaire.Questions.Insert(_InsertionRow, form.Question);                  

                    // Clearing DataSource first makes the grid drop its old rows before binding
                    // the new array snapshot.
                    QuestionsGrid.DataSource = null; //reset
                    QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                    // At index 0 the grid's own default current row is left in place.
                    if (_InsertionRow > 0)
                        QuestionsGrid.CurrentCell = QuestionsGrid.Rows[_InsertionRow].Cells[0];
                }
            }

            // Called even when the dialog is cancelled, so the Edit and Move buttons match the
            // current row.
            QuestionsGrid_SelectionChanged(sender, e);
        }

        private void EditQuestionButton_Click(object sender, EventArgs e)
        {
            if (QuestionsGrid.CurrentRow == null)
                return;

            int CurrentPosition = 0;

            if (QuestionsGrid.CurrentRow != null)
                CurrentPosition = QuestionsGrid.CurrentRow.Index;

            // The bound item is the Question that sits at the same index in
            // _questionnaire.Questions, because the grid is bound to an array built from that
            // list.
            Question SelectedQuestion = (Question) QuestionsGrid.CurrentRow.DataBoundItem;

            // Patient-info items (any type at or above PatientAll) and layout items (separator,
            // blank line, page break) have no question setup, so editing them does nothing.
            if ((SelectedQuestion.Type >= EQResponseType.PatientAll) ||
                SelectedQuestion.Type == EQResponseType.Separator ||
                SelectedQuestion.Type == EQResponseType.BlankLine ||
                SelectedQuestion.Type == EQResponseType.PageBreak)
                return;

            QuestionSetupDialog form = new QuestionSetupDialog(SelectedQuestion);

            if (form.ShowDialog() == DialogResult.OK)
            {
                // Replaces the list entry with the dialog's result, which may be a different
                // object from the one that was edited.
                _questionnaire.Questions[CurrentPosition] = form.Question;
                QuestionsGrid.DataSource = null; //reset
                QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                QuestionsGrid.CurrentCell = QuestionsGrid.Rows[CurrentPosition].Cells[0];
            }
        }

        /// <summary>
        /// The Edit button is enabled only for types in the enum range BodyText through
        /// SignatureAndDate; the range depends on the declaration order of EQResponseType.
        /// </summary>
        private void EnableEditButton()
        {
            EditQuestionButton.Enabled = false;
            
            if (QuestionsGrid.CurrentRow != null)
            {
                Question SelectedQuestion = (Question) QuestionsGrid.CurrentRow.DataBoundItem;
                if (SelectedQuestion.Type >= EQResponseType.BodyText &&
                    SelectedQuestion.Type <= EQResponseType.SignatureAndDate)
                    EditQuestionButton.Enabled = true;
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (QuestionsGrid.CurrentRow != null)
            {
                // Remembered so a row near the old position can be selected again after the
                // removal.
                var CurrentPosition = QuestionsGrid.CurrentRow.Index;
                if (MessageBox.Show("Delete question?", "Questionnaire Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
                {
                    //getting the selected row indexes that we want to remove
                    foreach (DataGridViewRow row in QuestionsGrid.SelectedRows.Cast<DataGridViewRow>().OrderByDescending(row => row.Index))
                    {                    
                        // Rows are taken in descending index order, so each RemoveAt leaves the
                        // indexes of the remaining selected rows unchanged.
                        Question delQuestion = (Question) row.DataBoundItem;                    
                        //only delete previously saved questions that aren't referenced by other questionnaires
                        if (delQuestion.UniqueID != 0 && 
                            Questionnaire.ShouldDeleteQuestion(delQuestion.UniqueID, _questionnaire.UniqueId, _connection))
                        {
                            // Deletes the database record only when the question was saved before
                            // (UniqueID not 0) and Questionnaire.ShouldDeleteQuestion allows it.
                            // Otherwise the question is only taken out of this form's list.
                            delQuestion.Delete(_connection);
                        }
                        _questionnaire.Questions.RemoveAt(row.Index);
                    }
                    
                    QuestionsGrid.DataSource = null;  //reset
                    QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();

                    if (_questionnaire.Questions.Count > 0)
                    {
                        // Keeps the selection in range. For example, with 5 questions, deleting
                        // index 4 leaves a count of 4, so row 3 is selected.
                        if (_questionnaire.Questions.Count <= CurrentPosition)
                            CurrentPosition = _questionnaire.Questions.Count - 1;

                        QuestionsGrid.CurrentCell = QuestionsGrid.Rows[CurrentPosition].Cells[0];
                    }

                    EnableEditButton();
                    QuestionsGrid_SelectionChanged(sender, e);
                }
            }
        }

        private void InsertPatInfoButton_Click(object sender, EventArgs e)
        {
            int CurrentPosition = 0;
            _InsertionRow = 0;
            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                _InsertionRow = CurrentPosition + 1;
            }
            // The patient-info dialog supplies the checked response types and a required flag for
            // each.
            QPatientInfoForm form = new QPatientInfoForm();

            if (form.ShowDialog() == DialogResult.OK)
            {
                //insert all the checked boxes into the form
                foreach (EQResponseType type in form.CheckedResponseType)
                {
                    // Each checked type is inserted right after the one before it. For example,
                    // with row 1 current and three types checked, they land at indexes 2, 3 and 4,
                    // and CurrentPosition ends at 4.
                    Question question = Question.CreateQuestion(type);
                    question.IsRequired = form.GetRequiredState(type);

                    //special handling for Health History, med alerts must be set
                    if (type == EQResponseType.MedicalAlerts || type == EQResponseType.HealthHistoryYesNo)
                    {
                        ((QuestionHealthHistory)question).SetAlerts(QuestionHealthHistory.GetMedAlertsFromDb());
                    }

                    _questionnaire.Questions.Insert(_InsertionRow, question);
                    CurrentPosition = _InsertionRow;
                    _InsertionRow++;
                }

                QuestionsGrid.DataSource = null;  //reset
                QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                if (CurrentPosition > 0)
                    QuestionsGrid.CurrentCell = QuestionsGrid.Rows[CurrentPosition].Cells[0];
                QuestionsGrid.Refresh();
            }
            // Disposed explicitly because the dialog object is not used after it closes.
            form.Dispose();
            EnableEditButton();
        }

        private void LoadCategoryComboBox()
        {
            // The combo box is Sorted, so item order follows the description text, not the
            // category manager's order.
            foreach (Category cat in _categoryManager.GetCategories())
            {
                FormCategoryComboBox.Items.Add(cat.Description);
            }
        }

        private void LoadRespondentComboBox()
        {
            // Item order matters: index 0 is read as Patient and index 1 as Provider/Staff here,
            // in PopulateQuestionnaire and in RespondantsComboBox_DropDownClosed.
            RespondantsComboBox.Items.Add("Patient");
            RespondantsComboBox.Items.Add("Provider/Staff");
        }

        private void LoadQuestionnaireIntoForm()
        {
            // A category ID of 0 or less means none is stored, so the first item in the combo is
            // selected instead.
            if (_questionnaire.Category > 0)
            {
                // The ID is cast to Int16 to call SetCurrentCategoryByID.
                _categoryManager.SetCurrentCategoryByID((Int16)_questionnaire.Category);
                // Setting Text on a DropDownList combo selects the item whose text matches the
                // description.
                FormCategoryComboBox.Text = _categoryManager.CurrentCategory.Description;
            }
            else //set it to the first in the list
            {
                FormCategoryComboBox.SelectedIndex = 0;
            }

            FormNameTextBox.Text = _questionnaire.Name;
            // Assumes each EQFormRespondentTypes value is one above its combo index. For example,
            // a stored type of 1 selects index 0 (Patient).
            RespondantsComboBox.SelectedIndex = (byte)(_questionnaire.RespondentType - 1);

            if (_questionnaire.RespondentType == EQFormRespondentTypes.Provider_Staff)
                InsertPatInfoButton.Enabled = false;
            else
                InsertPatInfoButton.Enabled = true;

            PatientCheckBox.Checked = _questionnaire.PatientSignatureFlag;
            ProviderCheckBox.Checked = _questionnaire.ProviderSignatureFlag;
            WitnessCheckBox.Checked = _questionnaire.WitnessSignatureFlag;
            IncludePracticeInfoCheckBox.Checked = _questionnaire.PracticeInfoFlag;

            // A stored span of 0 leaves the expiry box unchecked, so the up-down control stays
            // disabled at its designer default of 1.
            if (_questionnaire.ExpirationTimeSpan > 0)
            {
                ExpirationCheckBox.Checked = true;
                ExpirationNumericUpDown.Value = _questionnaire.ExpirationTimeSpan;
            }
            
            QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();

        }


        /// <summary>
        /// CloseButton is also the form's AcceptButton, and ControlBox is turned off in the
        /// designer, so this handler is the usual way to leave the dialog.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            //trim the name
            FormNameTextBox.Text = FormNameTextBox.Text.Trim();

            // With no name and no questions the dialog closes with Cancel and nothing is saved.
            // With no name but some questions it warns and stays open.
            if (FormNameTextBox.Text.Length == 0 && _questionnaire.Questions.Count == 0)
            {
                MessageBox.Show("There is no information set up for this Questionnaire. The Questionnaire will not be saved.",
                                "Questionnaire Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                FormNameTextBox.Focus();
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            if (FormNameTextBox.Text.Length == 0)
            {
                MessageBox.Show("Please enter a Form Name for the Questionnaire.", "Questionnaire Setup", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                FormNameTextBox.Focus();
                return;
            }

            // Control values must be copied into the questionnaire before Save, or the save would
            // keep the values from before the edit.
            PopulateQuestionnaire();
            _questionnaire.Save(_connection);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            int CurrentPosition = 0;

            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                if (CurrentPosition > 0)
                {
                    // A move is a remove followed by an insert one slot earlier. For example,
                    // moving index 3 up puts that item at 2 and the old item at 2 at 3.
                    Question temp = _questionnaire.Questions[CurrentPosition];
                    _questionnaire.Questions.RemoveAt(CurrentPosition);
                    _questionnaire.Questions.Insert(CurrentPosition - 1, temp);

                    QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                    QuestionsGrid.CurrentCell = QuestionsGrid.Rows[CurrentPosition - 1].Cells[0];

                    QuestionsGrid_SelectionChanged(sender, e);
                }
            }
        }

        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            int CurrentPosition = 0;

            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                // The last row cannot move down; below it the same remove-and-insert runs one slot
                // later.
                if (CurrentPosition < (QuestionsGrid.Rows.Count - 1))
                {
                    Question temp = _questionnaire.Questions[CurrentPosition];
                    _questionnaire.Questions.RemoveAt(CurrentPosition);
                    _questionnaire.Questions.Insert(CurrentPosition + 1, temp);

                    QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                    QuestionsGrid.CurrentCell = QuestionsGrid.Rows[CurrentPosition + 1].Cells[0];

                    QuestionsGrid_SelectionChanged(sender, e);
                }
            }
        }

        private void InsertBlankLineButton_Click(object sender, EventArgs e)
        {
            int CurrentPosition = 0;
            _InsertionRow = 0;
            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                _InsertionRow = CurrentPosition + 1;
            }
            // The new blank-line item is saved to the database right away, before it is added to
            // the list or the questionnaire itself is saved.
            QuestionNoResponse TempQuestion = new QuestionNoResponse();
            TempQuestion.QuestionText = "    ";
            TempQuestion.Type = EQResponseType.BlankLine;
            TempQuestion.Save(_connection);
            _questionnaire.Questions.Insert(_InsertionRow, TempQuestion);

            QuestionsGrid.DataSource = null;  //reset
            QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
            // Unlike NewQuestionButton_Click, this selects the new row even when it went in at
            // index 0.
            QuestionsGrid.CurrentCell = QuestionsGrid.Rows[_InsertionRow].Cells[0];
        }

        private void InsertSeperatorButton_Click(object sender, EventArgs e)
        {
            int CurrentPosition = 0;
            _InsertionRow = 0;
            
            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                _InsertionRow = CurrentPosition + 1;
            }
            // Built and saved the same way as the blank line, with the separator type and text.
            QuestionNoResponse TempQuestion = new QuestionNoResponse();
            TempQuestion.QuestionText = "____________________________________________________________";
            TempQuestion.Type = EQResponseType.Separator;
            TempQuestion.Save(_connection);
            _questionnaire.Questions.Insert(_InsertionRow, TempQuestion);

            QuestionsGrid.DataSource = null;  //reset
            QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
            QuestionsGrid.CurrentCell = QuestionsGrid.Rows[_InsertionRow].Cells[0];
        }

        private void ViewPrintFormButton_Click(object sender, EventArgs e)
        {
            // Copies the current control values into the shared questionnaire, so the preview
            // shows unsaved edits; that object now holds them even if the dialog is later
            // cancelled.
            PopulateQuestionnaire();
            

            // The preview gets an empty response set built from the questionnaire.
            ResponseSet responses = ResponseSet.CreateBlankResponseSet(_questionnaire);
            PreviewForm form = new PreviewForm(_HTTPManager, responses);
            form.ShowDialog();
        }

        private void RespondantsComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Index 1 is Provider/Staff. That respondent type turns off the patient signature and
            // the patient-info button.
            if (RespondantsComboBox.SelectedIndex == 1) //provider/staff
            {
                PatientCheckBox.Enabled = false;
                InsertPatInfoButton.Enabled = false;
                _questionnaire.RespondentType = EQFormRespondentTypes.Provider_Staff;
                if (IsPIinForm())
                {
                    // If the user answers No, the combo goes back to Patient and the patient
                    // controls are enabled again; the patient-info items stay in the form.
                    if (MessageBox.Show("The questionnaire has patient information as part of the form.\n\nIf the Provider/Staff is selected, the Patient Info Items will be removed from the form.\n\nContinue?", "Questionnaire Setup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        PatientCheckBox.Checked = false;
                        RemovePIFromForm();
                    }
                    else
                    {
                        RespondantsComboBox.SelectedIndex = 0;
                        PatientCheckBox.Enabled = true;
                        InsertPatInfoButton.Enabled = true;
                        RespondantsComboBox.Focus();
                    }
                }
                else
                    PatientCheckBox.Checked = false;

            }
            else
            {
                PatientCheckBox.Enabled = true;
                InsertPatInfoButton.Enabled = true;
            }
        }

        /// <summary>
        /// Treats any question whose type is at or above PatientAll as patient information; this
        /// depends on the enum order.
        /// </summary>
        private bool IsPIinForm()
        {
            foreach (Question q in _questionnaire.Questions)
            {
                if (q.Type >= EQResponseType.PatientAll)
                    return true;
            }
            return false;
        }

        private void RemovePIFromForm()
        {
            bool foundPI = false;
            // Walks backwards so removing an item does not shift the items still to be checked.
            for (int i = _questionnaire.Questions.Count - 1; i >= 0; i--)
            {
                if (_questionnaire.Questions[i].Type >= EQResponseType.PatientAll)
                {
                    _questionnaire.Questions.RemoveAt(i);
                    foundPI = true;
                }
            }

            // The grid is rebound only if something was removed.
            if (foundPI)
            {
                QuestionsGrid.DataSource = null;  //reset
                QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                QuestionsGrid.Refresh();
            }
        }


        #endregion

        #region General Methods

        private void PopulateQuestionnaire()
        {
            _questionnaire.Name = FormNameTextBox.Text;
            // Finds the category by the combo's displayed description, so two categories with the
            // same description cannot be told apart here.
            _categoryManager.SetCurrentCategoryByDescription(FormCategoryComboBox.Text);
            _questionnaire.Category = _categoryManager.CurrentCategory.ID;
            
            // Index 0 means Patient; any other index, including -1, is stored as Provider_Staff.
            if (RespondantsComboBox.SelectedIndex == 0)
                _questionnaire.RespondentType = EQFormRespondentTypes.Patient;
            else
                _questionnaire.RespondentType = EQFormRespondentTypes.Provider_Staff;
            
            _questionnaire.PatientSignatureFlag = PatientCheckBox.Checked;
            _questionnaire.ProviderSignatureFlag = ProviderCheckBox.Checked;
            _questionnaire.WitnessSignatureFlag = WitnessCheckBox.Checked;
            _questionnaire.PracticeInfoFlag = IncludePracticeInfoCheckBox.Checked;
            // Every form saved or previewed through this dialog is marked as not an installed
            // default.
            _questionnaire.InstalledDefault = false;
            
            // An unchecked box stores 0, which LoadQuestionnaireIntoForm reads as no expiry.
            // Checked values are 1 to 99 from the up-down limits and fit in Int16.
            if (ExpirationCheckBox.Checked)
                _questionnaire.ExpirationTimeSpan = (Int16)ExpirationNumericUpDown.Value;
            else
                _questionnaire.ExpirationTimeSpan = (Int16)0;
        }
        #endregion

        private void QFormSetupDialog_Load(object sender, EventArgs e)
        {
            // Restores the saved form layout from the same settings file that
            // QFormSetupDialog_FormClosed writes.
            Rallato.SettingsEngine.SettingsEngine.ApplySettingFile(this, "QuestionnaireSetup_QFSF", ESettingFileType.User, String.Empty);

            LoadCategoryComboBox();
            // Defaults are set first; LoadQuestionnaireIntoForm then overwrites them for any
            // questionnaire that is not a blank new form.
            FormCategoryComboBox.SelectedIndex = 0;

            LoadRespondentComboBox();
            RespondantsComboBox.SelectedIndex = 0;

            IncludePracticeInfoCheckBox.Checked = true;

            EditQuestionButton.Enabled = false;
            MoveDownButton.Enabled = false;
            MoveUpButton.Enabled = false;

            // A form created with nothing set up keeps the defaults and an empty grid.
            if (_questionnaire.NewFormTypes != EQNewFormTypes.WithNothingSetup)
                LoadQuestionnaireIntoForm();

            if (RespondantsComboBox.SelectedIndex == 1)
                PatientCheckBox.Enabled = false;
        }


        /// <summary>
        /// Part of ISettingEngineAware, the settings engine interface; it collects this form's
        /// information for the settings file.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, false);
            return settings;
        }

        /// <summary>
        /// Also part of ISettingEngineAware; it applies saved form information back onto this
        /// dialog.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }
        private void QFormSetupDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile(this, "QuestionnaireSetup_QFSF", ESettingFileType.User, String.Empty);
        }

        private void QuestionsGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // A press outside any row (header or empty area) leaves the rectangle empty, so no
            // drag can start from it.
            DragDropRectangle = Rectangle.Empty;

            var hitTestInfo = QuestionsGrid.HitTest(e.X, e.Y);
            var rowIndex = hitTestInfo.RowIndex;

            if (rowIndex != -1)
            {
                DragDropStartRow = rowIndex;
                var dragSize = SystemInformation.DragSize;
                // Centers a box the size of the system drag threshold on the press point. A drag
                // begins only once the pointer leaves this box.
                DragDropRectangle = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
        }

        private void QuestionsGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                DragDropRectangle != Rectangle.Empty &&
                !DragDropRectangle.Contains(e.X, e.Y))
            {
                // The row object itself is the drag payload; QuestionsGrid_DragDrop moves items
                // using DragDropStartRow, not this payload.
                QuestionsGrid.DoDragDrop(QuestionsGrid.Rows[DragDropStartRow], DragDropEffects.Move);
            }
        }

        private void QuestionsGrid_SelectionChanged(object sender, EventArgs e)
        {
            EnableEditButton();
            if (QuestionsGrid.CurrentRow != null)
            {
                // Move Up is off on the first row and Move Down is off on the last row, judged by
                // the list count.
                MoveUpButton.Enabled = QuestionsGrid.CurrentRow.Index != 0;

                if (QuestionsGrid.CurrentRow.Index == (_questionnaire.Questions.Count - 1))
                    MoveDownButton.Enabled = false;
                else
                    MoveDownButton.Enabled = true;

            }
            else
            {
                MoveDownButton.Enabled = false;
                MoveUpButton.Enabled = false;
            }
        }

        private void PageBreakButton_Click(object sender, EventArgs e)
        {
            int CurrentPosition = 0;
            _InsertionRow = 0;
            if (QuestionsGrid.CurrentRow != null)
            {
                CurrentPosition = QuestionsGrid.CurrentRow.Index;
                _InsertionRow = CurrentPosition + 1;
            }
            // Built and saved the same way as the blank line and separator, with the page-break
            // type and text.
            QuestionNoResponse TempQuestion = new QuestionNoResponse();
            TempQuestion.QuestionText = "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -";
            TempQuestion.Type = EQResponseType.PageBreak;
            TempQuestion.Save(_connection);
            _questionnaire.Questions.Insert(_InsertionRow, TempQuestion);

            QuestionsGrid.DataSource = null;  //reset
            QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
            QuestionsGrid.CurrentCell = QuestionsGrid.Rows[_InsertionRow].Cells[0];
        }

        private void QuestionsGrid_DragOver(object sender, DragEventArgs e)
        {
            // Accepts the drop only for a drag that started on a row in this grid and carries a
            // DataGridViewRow; otherwise the effect stays None and QuestionsGrid_DragDrop does
            // nothing.
            if ((DragDropRectangle != Rectangle.Empty) && (e.Data.GetDataPresent(typeof(DataGridViewRow))))
                e.Effect = DragDropEffects.Move;          
        }

        private void QuestionsGrid_DragDrop(object sender, DragEventArgs e)
        {

            if (e.Effect == DragDropEffects.Move)
            {
                // Drag coordinates are in screen space and must be converted before the hit test.
                var clientPoint = QuestionsGrid.PointToClient(new Point(e.X, e.Y));
                var hitTestInfo = QuestionsGrid.HitTest(clientPoint.X, clientPoint.Y);
                int targetCell = hitTestInfo.RowIndex;

                // The last row and non-row areas are rejected as targets. For example, with 5 rows
                // only indexes 0 to 3 accept a drop.
                if ((targetCell > -1) && (targetCell < QuestionsGrid.Rows.Count - 1))
                {
                    // Removes the dragged item, then inserts it at the target index in the
                    // shortened list, so dragging from 1 to 3 leaves it at index 3.
                    Question temp = _questionnaire.Questions[DragDropStartRow];
                    _questionnaire.Questions.RemoveAt(DragDropStartRow);
                    _questionnaire.Questions.Insert(targetCell, temp);

                    QuestionsGrid.DataSource = _questionnaire.Questions.ToArray();
                    QuestionsGrid.CurrentCell = QuestionsGrid.Rows[targetCell].Cells[0];
                    EnableEditButton();
                    QuestionsGrid.Refresh();        
                }
            }
        }


        /// <summary>
        /// Runs for every cell paint and decides, per row type, whether the Required check box can
        /// be edited and how it is shaded.
        /// </summary>
        private void QuestionsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                //bounds check
                if (e.RowIndex < QuestionsGrid.Rows.Count && QuestionsGrid.Rows[e.RowIndex].DataBoundItem != null)
                {
                    Question currentQuestion = (Question)QuestionsGrid.Rows[e.RowIndex].DataBoundItem;
                    EQResponseType responseType = currentQuestion.Type;

                    // Health-history rows show the question's own YesNo value in the Required
                    // column, locked and greyed.
                    if (responseType == EQResponseType.MedicalAlerts || responseType == EQResponseType.HealthHistoryYesNo)
                    {
                        //health history elements show their own yes/no state and can't be changed here
                        QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].Value = (currentQuestion as QuestionHealthHistory).YesNo;
                        QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].ReadOnly = true;
                        QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].Style.BackColor = Color.LightGray;
                    }
                    else if ((responseType >= EQResponseType.BlankLine && responseType <= EQResponseType.BodyText + 3) ||
                             responseType == EQResponseType.SignatureAndDate ||
                             responseType == EQResponseType.PageBreak ||
                             responseType == EQResponseType.Separator)
                    {
                        //not required for page break, separator, line break and similar elements
                        QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].ReadOnly = true;
                        QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].Style.BackColor = Color.LightGray;
                    }
                    else //all other go back to normal grid color
                    {
                        // Unlocks only cells that are locked, then copies the first cell's back
                        // colour to undo the grey from earlier formatting of that row.
                        if (QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].ReadOnly == true)
                        {
                            QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].ReadOnly = false;
                            QuestionsGrid.Rows[e.RowIndex].Cells["RequiredColumn"].Style.BackColor = QuestionsGrid.Rows[e.RowIndex].Cells[0].Style.BackColor;
                        }
                    }

                    e.FormattingApplied = true;
                }
            }
            catch (Exception ex)
            {
                // Errors while formatting are written to the console and do not reach the user.
                Console.WriteLine("What the.... : " + ex.Message);
            }
        }

        private void ExpirationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ExpirationNumericUpDown.Enabled = ExpirationCheckBox.Checked;
        }

        private void QuestionsGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The Required column is bound to isRequired, so by this point the check box has
                // already updated the question.
                if (QuestionsGrid.Columns[e.ColumnIndex].Name == "RequiredColumn" &&
                    //bounds check
                    e.RowIndex < QuestionsGrid.Rows.Count && QuestionsGrid.Rows[e.RowIndex].DataBoundItem != null)
                {
                    var question = (Question)QuestionsGrid.Rows[e.RowIndex].DataBoundItem;

                    // A YesNo question that has just been made required gets its default response
                    // set to RequiredByProvider; clearing the box leaves the default unchanged.
                    if (question.Type == EQResponseType.YesNo && question.IsRequired)
                    {
                        ((QuestionYesNo)question).DefaultResponse = (short)YesNoResponse.RequiredByProvider;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("What the.... : " + ex.Message);
            }
            
        }

        private void QuestionsGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a check-box click at once, so CellValueChanged fires without the user having
            // to leave the cell.
            if (QuestionsGrid.IsCurrentCellDirty)
            {
                QuestionsGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }

        }



    }
}
