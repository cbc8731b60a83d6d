/*
 * Runs the health history setup dialog. It loads condition, allergy and medication items into
 * three in-memory collections and shows the active ones in three list controls, or all of them
 * when the Show Inactive box is ticked. The user can add, edit, inactivate, delete, move between
 * types and bulk-flag items, and each such change is written to the database as it happens. The
 * alert-module and questionnaire-form selections on the General Settings tab are saved only when
 * the form closes. A shared flag records whether any change touched a questionnaire item, and
 * closing reads it to decide whether to regenerate questionnaires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;


using Rallato.Shared.Forms;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common.Misc;
using Rallato.Controls.Welvavel;
using Rallato.PORep.Questionaire;
using Rallato.PORep.Misc;
using Rallato.PORep.HealthHistory;
using Rallato.Shared.Legacy;
using HealthHistory;
using Rallato.Shared.Forms.Pacifiers;

namespace HealthHistory
{
	public partial class HealthHistSetup : Form
	{
        private const string QUESTIONNAIRE_CHANGE_STRING = "\n\n Questionnaire Forms - When Health History Setup is closed, any changes to Health History Setup will result in an updated version of any Questionnaire form that uses Health History.";
        /// <summary>
        /// In-memory copies of all items of each type, active or not, loaded once in
        /// HealthHistSetup_Load. The Populate methods filter these into the list controls, and the
        /// add, delete and move code keeps them in step with the database.
        /// </summary>
        private EntityCollection<HealthHistItemRecord> _condList;
        private EntityCollection<HealthHistItemRecord> _allerList;
        private EntityCollection<HealthHistItemRecord> _medsList;

        /// <summary>
        /// Set when an add, edit, inactivate, delete, move or questionnaire-flag change touches an
        /// item that shows on questionnaires, or turns that flag on or off.
        /// HealthHistSetup_FormClosing reads it to decide whether to regenerate questionnaires.
        /// Nothing resets it while the form is open.
        /// </summary>
        private bool _updateQuestionaires;

        /// <summary>
        /// Entry point: opens the setup modally only when the user holds the HealthHistorySetup
        /// right. It returns true after the dialog closes, or false without showing anything when
        /// the right is missing.
        /// </summary>
        public static bool LaunchHealthHistorySetup()
        {
            if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetup))
            {
                HealthHistSetup healthHistForm = new HealthHistSetup();
                healthHistForm.ShowDialog();
                return true;
            }
            return false;
        }
        

		/// <summary>
		/// Private, so within this file the form is only created by LaunchHealthHistorySetup, after
		/// its rights check.
		/// </summary>
		private HealthHistSetup()
		{
			InitializeComponent();
            // Must follow InitializeComponent, because it configures the columns and controls that
            // method creates.
            InitializeExtras();
        }
        /// <summary>
        /// Makes description the primary sort column of each list and wires the flag columns to
        /// image renderers. Each AspectGetter turns a record's flag and its Status into one of
        /// three string keys, and each MappedImageRenderer maps that key to an image.
        /// </summary>
        private void InitializeExtras()
        {
            this.ConditionsWelvavelCtrl.PrimarySortColumn = CondDescriptionCol;
            this.AllergiesWelvavelCtrl.PrimarySortColumn = AllerDescriptionCol;
            this.MedicationsWelvavelCtrl.PrimarySortColumn = MedsDescriptionCol;

            //get values for Questionnaire column
            this.CondQuestCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).ShowInQuestionaire, ((HealthHistItemRecord)row).Status); };
            // The medications list has no questionnaire column, so only conditions and allergies
            // get a questionnaire getter.
            this.AllerShowQuestCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).ShowInQuestionaire, ((HealthHistItemRecord)row).Status); };

            this.CondPopupDefaultCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).Popup, ((HealthHistItemRecord)row).Status); };
            this.AllerPopupDefaultCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).Popup, ((HealthHistItemRecord)row).Status); };
            this.MedsPopupCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).Popup, ((HealthHistItemRecord)row).Status); };

            this.CondCriticalDefaultCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).Critical, ((HealthHistItemRecord)row).Status); };
            this.AllerCriticalDefaultCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).Critical, ((HealthHistItemRecord)row).Status); };
            this.MedsCriticalCol.AspectGetter = delegate(Object row) { return HealthHistSetup.GetCheckValueString(((HealthHistItemRecord)row).Critical, ((HealthHistItemRecord)row).Status); };

            

            
            // The key strings must match exactly what GetCheckValueString returns. "Nocheck" maps
            // to null, so a cleared flag has no image configured.
            this.CondQuestCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHShow,
                    "Inactive", HealthHistory.Properties.Resources.HHShow_disabled,
                    "Nocheck", null});
            this.AllerShowQuestCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHShow,
                    "Inactive", HealthHistory.Properties.Resources.HHShow_disabled,
                    "Nocheck", null});

            this.CondPopupDefaultCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHPopup,
                    "Inactive", HealthHistory.Properties.Resources.HHPopup_disabled,
                    "Nocheck", null});
            this.CondCriticalDefaultCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHCritical,
                    "Inactive", HealthHistory.Properties.Resources.HHCritical_disabled,
                    "Nocheck", null});
            this.AllerPopupDefaultCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHPopup,
                    "Inactive", HealthHistory.Properties.Resources.HHPopup_disabled,
                    "Nocheck", null});
            this.AllerCriticalDefaultCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHCritical,
                    "Inactive", HealthHistory.Properties.Resources.HHCritical_disabled,
                    "Nocheck", null});
            this.MedsPopupCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHPopup,
                    "Inactive", HealthHistory.Properties.Resources.HHPopup_disabled,
                    "Nocheck", null});
            this.MedsCriticalCol.Renderer = new Rallato.Controls.Welvavel.MappedImageRenderer(new object[]{
                    "check", HealthHistory.Properties.Resources.HHCritical,
                    "Inactive", HealthHistory.Properties.Resources.HHCritical_disabled,
                    "Nocheck", null});
        }
        /// <summary>
        /// Chooses the renderer key for one flag cell. A true flag on an active item gives "check",
        /// a true flag on an inactive item gives "Inactive", and a false flag gives "Nocheck"
        /// whatever the status. The braceless else binds to the inner if.
        /// </summary>
        private static object GetCheckValueString(bool testVal, bool active)
        {
                if (testVal)
                    if (active)
                        return "check";
                    else
                        return "Inactive";

            return "Nocheck";
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, where both General Settings selections are saved.
            this.Close();
        }

        /// <summary>
        /// Writes the alert-module selection to app settings as one comma-separated string. With
        /// all 15 selected, the string starts with "All" and the names are still appended, giving
        /// "All,Continuing Care,...,Treatment Planner". With none selected it is "None".
        /// PopulatePopupModules reads both forms back to the same selection.
        /// </summary>
        private void SaveSelectedPopups()
        {
            string mods = string.Empty;

            if (ModuleListB.Items.Count == ModuleListB.SelectedItems.Count)
                mods = "All";
            foreach (Object itm in ModuleListB.SelectedItems)
            {
                // The comma goes before every name after the first, and that includes the first
                // name after an "All" prefix.
                if (mods.Length > 0)
                    mods += ",";
                mods += itm.ToString();
            }
            // Reached only when nothing is selected. Storing "None" matters because
            // PopulatePopupModules reads an empty string as select all.
            if (string.IsNullOrEmpty(mods))
                mods = "None";

            // This choice lives in app settings, while the questionnaire-form choice goes to the
            // options table.
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("HealthHistory", "PopupModules", mods);
        }
        /// <summary>
        /// Stores the questionnaire selection under HealthHistory/QuestionaireForms. The value is
        /// "All" when every listed form is selected (also when no active forms exist, since 0
        /// equals 0), otherwise the selected FormIds joined by commas such as "12,40", or "None"
        /// when nothing is selected.
        /// </summary>
        private void SaveSelectedQuestionaires()
        {
            string form = string.Empty;
            OptionsRecord opRec;
            if (QuestionaireListB.Items.Count == QuestionaireListB.SelectedItems.Count)
                form = "All";
            else
                foreach (QFormRecord itm in QuestionaireListB.SelectedItems)
                {
                    if (form.Length > 0)
                        form += ",";
                    form += itm.FormId.ToString();
                }
            if (string.IsNullOrEmpty(form))
                form = "None";

            // The record is built with "default" as its fallback value. A value still equal to
            // "default" takes the Insert path, any other differing value is updated in place, and
            // nothing is written when the stored value already matches.
            opRec = new OptionsRecord("HealthHistory", "QuestionaireForms", "default");
            opRec.Optionsection = "HealthHistory";
            opRec.Optionkey = "QuestionaireForms";

            if (opRec.Optionvalue != form)
            {
                if (opRec.Optionvalue == "default")
                {
                    opRec.Optionvalue = form;
                    opRec.Insert();
                }
                else
                {
                    opRec.Optionvalue = form;
                    opRec.Update();
                }
            }
        }

        /// <summary>
        /// Loads the three item collections, fills every list and both General Settings list boxes,
        /// then sets the button states. The collections must be loaded before the Populate calls,
        /// because those calls read them.
        /// </summary>
        private void HealthHistSetup_Load(object sender, EventArgs e)
        {
            // Each call loads every item of one type, active or not. Hiding inactive items happens
            // later, in the Populate methods.
            _condList = HealthHistItemRecord.LoadByType(HHTYPE.Condition);
            _allerList = HealthHistItemRecord.LoadByType(HHTYPE.Allergy);
            _medsList = HealthHistItemRecord.LoadByType(HHTYPE.Medication);
            
            PopulateConditions();
            PopulateAllergies();
            PopulateMedications();
            PopulatePopupModules();
            PopulateQuestionaires();


            EnableBtns();
        }

        /// <summary>
        /// Rebuilds the conditions list from _condList. It shows every item when ShowInactiveBtn is
        /// ticked, otherwise only items whose Status is true. It runs after any change that alters
        /// list membership or status and ends by refreshing the buttons.
        /// </summary>
        private void PopulateConditions()
        {
            this.ConditionsWelvavelCtrl.ClearObjects();

            // ShowInactiveBtn is the single form-level box; the per-tab Show Inactive boxes are
            // not read here.
            if (ShowInactiveBtn.Checked)
                ConditionsWelvavelCtrl.AddObjects(_condList);
            else
                ConditionsWelvavelCtrl.AddObjects((from i in _condList where i.Status select i).ToList());

            EnableBtns();
        }

        /// <summary>
        /// Same filtering as PopulateConditions, applied to _allerList and the allergies list.
        /// </summary>
        private void PopulateAllergies()
        {
           this.AllergiesWelvavelCtrl.ClearObjects();

            if (ShowInactiveBtn.Checked)
                AllergiesWelvavelCtrl.AddObjects(_allerList);
            else
            AllergiesWelvavelCtrl.AddObjects((from i in _allerList where i.Status select i).ToList());

           EnableBtns();
        }

        /// <summary>
        /// Same filtering as PopulateConditions, applied to _medsList and the medications list.
        /// </summary>
        private void PopulateMedications()
        {
            this.MedicationsWelvavelCtrl.ClearObjects();

            if (ShowInactiveBtn.Checked)
                MedicationsWelvavelCtrl.AddObjects(_medsList);
            else
                MedicationsWelvavelCtrl.AddObjects((from i in _medsList where i.Status select i).ToList());

            EnableBtns();
        }

        /// <summary>
        /// Replaces the designer's module items with a fixed list and selects the ones stored in
        /// app settings. An empty or "All" setting selects everything. Otherwise each name is
        /// matched exactly against the comma-split string, so "None" matches nothing and leaves
        /// every module unselected.
        /// </summary>
        private void PopulatePopupModules()
        {
            char[] split = ",".ToCharArray();

            ModuleListB.Items.Clear();
            List<string> optionItems = new List<string>() {"Continuing Care",
                "Create New Appointment", 
                "Document Center", 
                "Edit Exist Appointment", 
                "Family File", 
                "Lab Case Manager", 
                "Ledger", 
                "Move Appointment", 
                "Office Journal", 
                "Patient Chart", 
                "Perio", 
                "Prescriptions",
                "Questionnaires", 
                "Send Message", 
                "Treatment Planner"
            };
            // ModuleListB is sorted, yet the loop below pairs list index i with optionItems[i].
            // These line up only because optionItems is already in alphabetical order, so any new
            // entry must keep that order.
            ModuleListB.Items.AddRange(optionItems.ToArray());

            string modules = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("HealthHistory", "PopupModules", "");
            string[] modlist = modules.Split(split);
            // For example, "Ledger,Perio" selects just those two modules, and "" (never saved)
            // selects all 15.
            bool selectAll = (modules == "All" || modules.Length == 0);

            for (int i = 0; i < ModuleListB.Items.Count; i++)
            {
                string item = optionItems[i];

                if (selectAll || modlist.Contains(item))
                    ModuleListB.SetSelected(i, true);
                else
                    ModuleListB.SetSelected(i, false);
            }
        }

        /// <summary>
        /// Adds the active questionnaire forms, displayed by FormName, and selects those whose
        /// FormId appears in the stored option. An empty or "All" value selects every form. Items
        /// are read back from the sorted list box itself, so the sort order does not affect
        /// matching.
        /// </summary>
        private void PopulateQuestionaires()
        {
            EntityCollection<QFormRecord> list = QFormRecord.LoadActiveForms(null);
            // Forms are appended without clearing the list first, so this method expects to run
            // once, from Load.
            QuestionaireListB.Items.AddRange(list.ToArray());
            char[] split = ",".ToCharArray();

            // With an empty fallback, a missing option selects every form.
            string forms = new OptionsRecord("HealthHistory", "QuestionaireForms", "").Optionvalue;
            bool selectAll = (forms == "All" || forms.Length == 0);

            string[] fmlist = forms.Split(split);

            for (int i = 0; i < QuestionaireListB.Items.Count; i++)
            {
                QFormRecord form = (QFormRecord)QuestionaireListB.Items[i];
                
                // FormId is compared as text, so the stored list must hold plain integer strings,
                // as SaveSelectedQuestionaires writes them.
                if (selectAll || fmlist.Contains(form.FormId.ToString())) 
                    QuestionaireListB.SetSelected(i, true);
                else
                    QuestionaireListB.SetSelected(i, false);
            }
        }
        
        /// <summary>
        /// Builds the confirmation text in three parts: the item-specific warning, a fixed note
        /// about questionnaire forms, and a question such as "Continue and delete this Allergy?".
        /// </summary>
        private string CreateWarningString(string initial, string action, string type)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0} \n\nChanges to Health History Setup may result in an updated\nversion of any Questionnaire forms that include Health History.\n\nContinue and {1} this {2}?", initial, action, type);
            return sb.ToString();
        }
        
        /// <summary>
        /// Adds a condition once the add right is granted. AddEditHealthHistoryItem opens in add
        /// mode with a null record and, on OK, exposes the new record through Rec. That record is
        /// appended to both _condList and the list control and re-sorted, so no full repopulate is
        /// needed.
        /// </summary>
        private void CondAddBtn_Click(object sender, EventArgs e)
        {
            if (!Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupAdd))
                return;

            HealthHistItemRecord itmRec = null;

            AddEditHealthHistoryItem hhItmAdd = new AddEditHealthHistoryItem(HHTYPE.Condition, true, itmRec);
            
            if (hhItmAdd.ShowDialog() == DialogResult.OK)
            {
                _condList.Add(hhItmAdd.Rec);
                ConditionsWelvavelCtrl.AddObject(hhItmAdd.Rec);
                ConditionsWelvavelCtrl.Sort();
                EnableBtns();

                // A new item affects questionnaires only if it is flagged to show on them.
                if (hhItmAdd.Rec.ShowInQuestionaire)
                    _updateQuestionaires = true;
            }
        }

        /// <summary>
        /// Edits the selected condition in place. EnableBtns enables Edit only when exactly one
        /// active item is selected, so SelectedObject is expected to be set here.
        /// </summary>
        private void CondEditBtn_Click(object sender, EventArgs e)
        {
            if (!Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
                return;

            bool currentQuestionnaire = false;
            
            HealthHistItemRecord itmRec = (HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject;
            // Captured before the dialog, because the dialog edits itmRec directly and the old
            // value is needed to detect a toggle.
            currentQuestionnaire = itmRec.ShowInQuestionaire;

            AddEditHealthHistoryItem hhItmAdd = new AddEditHealthHistoryItem(HHTYPE.Condition, false, itmRec);
            if (hhItmAdd.ShowDialog() == DialogResult.OK)
            {
                // BuildList redraws the edited record within the existing list.
                ConditionsWelvavelCtrl.BuildList();
                EnableBtns();
                // Questionnaires need updating when the show flag flipped either way, or when the
                // description of an item that appears on them changed.
                if ((currentQuestionnaire != itmRec.ShowInQuestionaire) ||
                    (itmRec.ShowInQuestionaire && hhItmAdd.DescriptionChanged))
                    _updateQuestionaires = true;
            }
        }

        /// <summary>
        /// Inactivates one active condition after the rights check and a confirmation. The
        /// selection rules enforced by EnableBtns are checked again here. The change is saved at
        /// once, and the item drops out of the list unless ShowInactiveBtn is ticked.
        /// </summary>
        private void CondInactivateBtn_Click(object sender, EventArgs e)
        {
            if (this.ConditionsWelvavelCtrl.SelectedObjects.Count == 1 &&
                ((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject).Status &&
                Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
            {
                if (MessageBox.Show(CreateWarningString("You cannot reactivate a Medical Condition once it has been inactivated.  The Health History of existing patients will not be affected.", "inactivate", "Medical Condition"), "Health History - Inactivate", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    ((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject).Status = false;
                    ((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject).Update();
                    if (((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject).ShowInQuestionaire)
                        _updateQuestionaires = true;
                    PopulateConditions();
                }
            }
        }

        /// <summary>
        /// Deletes one condition only when CanRemove finds no patient links, and otherwise explains
        /// that inactivation is needed instead. The database link check runs before the rights
        /// check and the confirmation.
        /// </summary>
        private void CondRemoveBtn_Click(object sender, EventArgs e)
        {
            if (this.ConditionsWelvavelCtrl.SelectedObjects.Count == 1)
            {

                if (CanRemove((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject))
                {
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupDelete) && MessageBox.Show(CreateWarningString("Once a Medical Condition is deleted, you cannot get it back. ", "delete", "Medical Condition"), "Health History - Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        // The record leaves _condList before Delete, and its questionnaire flag is
                        // then read from the same in-memory object.
                        _condList.Remove((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject);
                        ((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject).Delete();
                        if (((HealthHistItemRecord)this.ConditionsWelvavelCtrl.SelectedObject).ShowInQuestionaire)
                            _updateQuestionaires = true;
                        PopulateConditions();
                    }
                }
                else
                {
                    MessageBox.Show("You cannot delete this Medical Condition because it is attached to a patient.\nThis Medical Condition will need to be inactivated.", "Health History - Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
            }
           
        }

        private void ConditionsWelvavelCtrl_SelectionChanged(object sender, EventArgs e)
        {
            EnableBtns();
        }

        /// <summary>
        /// Same flow as CondAddBtn_Click, for allergies. EnableBtns runs before the sort here,
        /// which changes nothing because it reads only the selection.
        /// </summary>
        private void AllerAddBtn_Click(object sender, EventArgs e)
        {
            if (!Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupAdd))
                return;

            HealthHistItemRecord itmRec = null;

            AddEditHealthHistoryItem hhItmAdd = new AddEditHealthHistoryItem(HHTYPE.Allergy, true, itmRec);
            if (hhItmAdd.ShowDialog() == DialogResult.OK)
            {
                _allerList.Add(hhItmAdd.Rec);
                AllergiesWelvavelCtrl.AddObject(hhItmAdd.Rec);
                EnableBtns();
                AllergiesWelvavelCtrl.Sort();

                if (hhItmAdd.Rec.ShowInQuestionaire)
                    _updateQuestionaires = true;
            }
        }

        /// <summary>
        /// Same flow as CondEditBtn_Click, applied to the selected allergy.
        /// </summary>
        private void AllerEditBtn_Click(object sender, EventArgs e)
        {
            if (!Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
                return;
            HealthHistItemRecord itmRec = (HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject;
            bool currentQuestionnaire = false;
            currentQuestionnaire = itmRec.ShowInQuestionaire;

            AddEditHealthHistoryItem hhItmAdd = new AddEditHealthHistoryItem(HHTYPE.Allergy, false, itmRec);
            if (hhItmAdd.ShowDialog() == DialogResult.OK)
            {
                AllergiesWelvavelCtrl.BuildList();
                EnableBtns();

                if ((currentQuestionnaire != itmRec.ShowInQuestionaire) ||
                    (itmRec.ShowInQuestionaire && hhItmAdd.DescriptionChanged))
                    _updateQuestionaires = true;
            }
        }

        /// <summary>
        /// Same single-item inactivation as for conditions, applied to allergies.
        /// </summary>
        private void AllerInactivateBtn_Click(object sender, EventArgs e)
        {
            if ((AllergiesWelvavelCtrl.SelectedObjects.Count == 1) && ((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject).Status && Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
            {
                if (MessageBox.Show(CreateWarningString("You cannot reactivate an Allergy once it has been inactivated.  The Health History of existing patients will not be affected.", "inactivate", "Allergy"), "Health History - Inactivate", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    ((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject).Status = false;
                    ((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject).Update();
                    if (((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject).ShowInQuestionaire)
                        _updateQuestionaires = true;
                    PopulateAllergies();
                }
            }
        }

        private void AllergiesWelvavelCtrl_SelectionChanged(object sender, EventArgs e)
        {
            EnableBtns();
        }

        /// <summary>
        /// Same delete flow as CondRemoveBtn_Click, for allergies.
        /// </summary>
        private void AllerRemoveBtn_Click(object sender, EventArgs e)
        {
            if (AllergiesWelvavelCtrl.SelectedObjects.Count == 1)
            {
                if (CanRemove((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject))
                {
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupDelete) && MessageBox.Show(CreateWarningString("Once an Allergy is deleted, you cannot get it back. ", "delete", "Allergy"), "Health History - Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        _allerList.Remove((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject);
                        ((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject).Delete();
                        if (((HealthHistItemRecord)this.AllergiesWelvavelCtrl.SelectedObject).ShowInQuestionaire)
                            _updateQuestionaires = true;
                        PopulateAllergies();
                    }
                }
                else
                {
                    MessageBox.Show("You cannot delete this Allergy because it is attached to a patient.\nThis Allergy will need to be inactivated.", "Health History - Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Adds a medication. Unlike the condition and allergy handlers, it never sets
        /// _updateQuestionaires, and EnableBtns runs whether or not the rights check passed.
        /// </summary>
        private void MedsAddBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupAdd))
            {
                HealthHistItemRecord itmRec = null;
            
                AddEditHealthHistoryItem hhItmAdd = new AddEditHealthHistoryItem(HHTYPE.Medication, true, itmRec);
                if (hhItmAdd.ShowDialog() == DialogResult.OK)
                {
                    _medsList.Add(hhItmAdd.Rec);
                    MedicationsWelvavelCtrl.AddObject(hhItmAdd.Rec);
                    MedicationsWelvavelCtrl.Sort();
                }
            }
            EnableBtns();
        }

        /// <summary>
        /// Edits the selected medication in place. No questionnaire tracking is done here,
        /// consistent with this list having no questionnaire column.
        /// </summary>
        private void MedsEditBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
            {
                HealthHistItemRecord itmRec = (HealthHistItemRecord)this.MedicationsWelvavelCtrl.SelectedObject;

                AddEditHealthHistoryItem hhItmAdd = new AddEditHealthHistoryItem(HHTYPE.Medication, false, itmRec);
                if (hhItmAdd.ShowDialog() == DialogResult.OK)
                {
                    MedicationsWelvavelCtrl.BuildList();
                }
            }
            EnableBtns();
        }

        /// <summary>
        /// Inactivates the selected medications in one transaction. It does not check the selection
        /// itself; EnableBtns enables this button only when exactly one active item is selected.
        /// </summary>
        private void MedsInactivateBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit) &&
                 MessageBox.Show(CreateWarningString("You cannot reactivate a Medication once it has been inactivated.  The Health History of existing patients will not be affected.", "inactivate", "Medication"), "Health History - Inactivate", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                List<HealthHistItemRecord> list = new List<HealthHistItemRecord>();

                foreach (HealthHistItemRecord recToInactivate in this.MedicationsWelvavelCtrl.SelectedObjects)
                {
                    // Status is inverted rather than set to false, so the outcome depends on the
                    // selection being active, as EnableBtns ensures.
                    recToInactivate.Status = !recToInactivate.Status;
                    list.Add(recToInactivate);
                }
                UpdateHealthHistoryRecords(list);

                PopulateMedications();
                EnableBtns();
            }
        }

        /// <summary>
        /// Same delete flow as for conditions, applied to medications, without questionnaire
        /// tracking.
        /// </summary>
        private void MedsRemoveBtn_Click(object sender, EventArgs e)
        {
            if (MedicationsWelvavelCtrl.SelectedObjects.Count == 1)
            {
                if (CanRemove((HealthHistItemRecord)this.MedicationsWelvavelCtrl.SelectedObject))
                {
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupDelete) && MessageBox.Show(CreateWarningString("Once a Medication is deleted, you cannot get it back. ", "delete", "Medication"), "Health History - Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        _medsList.Remove((HealthHistItemRecord)this.MedicationsWelvavelCtrl.SelectedObject);
                        ((HealthHistItemRecord)this.MedicationsWelvavelCtrl.SelectedObject).Delete();
                        PopulateMedications();
                    }
                }
                else
                {
                    MessageBox.Show("You cannot delete this Medication because it is attached to a patient.\nThis Medication will need to be inactivated.", "Health History - Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
            }
        }

        private void MedicationsWelvavelCtrl_SelectionChanged(object sender, EventArgs e)
        {
            EnableBtns();
        }
        /// <summary>
        /// Recomputes every action button from the current selections in all three lists. Edit,
        /// Inactivate and Delete need exactly one selected item that is active, while the move
        /// buttons need at least one selected item and none inactive. For example, two active
        /// conditions selected enables both move buttons but disables Edit, Inactivate and Delete.
        /// </summary>
        private void EnableBtns() {
            // Test if any of the selected items have a status of false            
            List<HealthHistItemRecord> collection = new List<HealthHistItemRecord>(from HealthHistItemRecord rec in this.ConditionsWelvavelCtrl.SelectedObjects
                                                                                   select rec);
            // test1 is true when any selected condition is inactive; test2 and test3 do the same
            // for allergies and medications.
            bool test1 = (collection != null) ? collection.Any(p => p.Status == false) : false;

            List<HealthHistItemRecord> collection2 = new List<HealthHistItemRecord>(from HealthHistItemRecord rec in this.AllergiesWelvavelCtrl.SelectedObjects
                                                                                    select rec);
            bool test2 = (collection2 != null) ? collection2.Any(p => p.Status == false) : false;

            List<HealthHistItemRecord> collection3 = new List<HealthHistItemRecord>(from HealthHistItemRecord rec in this.MedicationsWelvavelCtrl.SelectedObjects
                                                                                    select rec);
            bool test3 = (collection3 != null) ? collection3.Any(p => p.Status == false) : false;

            CondEditBtn.Enabled = (this.ConditionsWelvavelCtrl.SelectedObjects.Count == 1) && !test1;
            CondInactivateBtn.Enabled = (this.ConditionsWelvavelCtrl.SelectedObjects.Count == 1) && !test1;
            CondRemoveBtn.Enabled = (this.ConditionsWelvavelCtrl.SelectedObjects.Count == 1) && !test1;

            AllerEditBtn.Enabled = (this.AllergiesWelvavelCtrl.SelectedObjects.Count == 1) && !test2;
            AllerInactivateBtn.Enabled = (this.AllergiesWelvavelCtrl.SelectedObjects.Count == 1) && !test2;
            AllerRemoveBtn.Enabled = (this.AllergiesWelvavelCtrl.SelectedObjects.Count == 1) && !test2;

            MedsEditBtn.Enabled = (this.MedicationsWelvavelCtrl.SelectedObjects.Count == 1) && !test3;
            MedsInactivateBtn.Enabled = (this.MedicationsWelvavelCtrl.SelectedObjects.Count == 1) && !test3;
            MedsRemoveBtn.Enabled = (this.MedicationsWelvavelCtrl.SelectedObjects.Count == 1) && !test3;

            ToAllergiesBtn.Enabled = (this.ConditionsWelvavelCtrl.SelectedObjects.Count > 0) && !test1;
            ToMedicationsBtn.Enabled = (this.ConditionsWelvavelCtrl.SelectedObjects.Count > 0) && !test1;

            ToConditionsBtn.Enabled = (this.AllergiesWelvavelCtrl.SelectedObjects.Count > 0) && !test2;
            ToMedications2Btn.Enabled = (this.AllergiesWelvavelCtrl.SelectedObjects.Count > 0) && !test2;

            ToConditions2Btn.Enabled = (this.MedicationsWelvavelCtrl.SelectedObjects.Count > 0) && !test3;
            ToAllergies2Btn.Enabled = (this.MedicationsWelvavelCtrl.SelectedObjects.Count > 0) && !test3;
            
        }

        #region Option2-AllergyCheck

        /// <summary>
        /// Refilters all three lists whenever the shared Show Inactive box changes.
        /// </summary>
        private void ShowInactiveBtn_CheckedChanged(object sender, EventArgs e)
        {
            PopulateConditions();
            PopulateAllergies();
            PopulateMedications();
        }
        /// <summary>
        /// Applies the select-all toggle to the module list. The list's change handler is detached
        /// first, so the bulk SetSelected calls do not feed back into AlertAllChkB and retrigger
        /// this handler. Delegate equality compares target and method, so the removal matches the
        /// handler the designer attached.
        /// </summary>
        private void AlertAllChkB_CheckedChanged(object sender, EventArgs e)
        {
            ModuleListB.SelectedValueChanged -= new EventHandler(ModuleListB_SelectedValueChanged);

            // The selection is cleared in both cases, so unticking leaves nothing selected.
            ModuleListB.SelectedItems.Clear();
            if (AlertAllChkB.Checked)
            {
                // Image index 1 is shown while the box is ticked and index 2 while it is not, the
                // same as in ModuleListB_SelectedValueChanged.
                AlertAllChkB.ImageIndex = 1;
                for (int i = 0; i < ModuleListB.Items.Count; i++)
                {
                    ModuleListB.SetSelected(i, true);
                }
            }
            else
            {
                AlertAllChkB.ImageIndex = 2;
            }

            ModuleListB.SelectedValueChanged += new EventHandler(ModuleListB_SelectedValueChanged);
        }

        /// <summary>
        /// Same select-all logic as AlertAllChkB_CheckedChanged, applied to the questionnaire list.
        /// </summary>
        private void QuestionaireAllChkB_CheckedChanged(object sender, EventArgs e)
        {
            QuestionaireListB.SelectedValueChanged -= new EventHandler(QuestionaireListB_SelectedValueChanged);

            QuestionaireListB.SelectedItems.Clear();
            if (QuestionaireAllChkB.Checked)
            {
                QuestionaireAllChkB.ImageIndex = 1;
                for (int i = 0; i < QuestionaireListB.Items.Count; i++)
                {
                    QuestionaireListB.SetSelected(i, true);
                }
            }
            else
            {
                QuestionaireAllChkB.ImageIndex = 2;
            }

            QuestionaireListB.SelectedValueChanged += new EventHandler(QuestionaireListB_SelectedValueChanged);
        }
        /// <summary>
        /// Keeps the select-all box in step with manual selection. Its CheckedChanged handler is
        /// detached while Checked is assigned, otherwise unticking the box would clear the whole
        /// selection. For example, 14 of 15 modules selected leaves the box unticked with image 2
        /// and the 14 selections untouched.
        /// </summary>
        private void ModuleListB_SelectedValueChanged(object sender, EventArgs e)
        {
            AlertAllChkB.CheckedChanged -= new EventHandler(AlertAllChkB_CheckedChanged);

            AlertAllChkB.Checked = (ModuleListB.Items.Count == ModuleListB.SelectedItems.Count);
            if (AlertAllChkB.Checked)
            {
                AlertAllChkB.ImageIndex = 1;
            }
            else
            {
                AlertAllChkB.ImageIndex = 2;
            }
            AlertAllChkB.CheckedChanged += new EventHandler(AlertAllChkB_CheckedChanged);
        }
        /// <summary>
        /// Same synchronisation as ModuleListB_SelectedValueChanged, for the questionnaire list and
        /// its select-all box.
        /// </summary>
        private void QuestionaireListB_SelectedValueChanged(object sender, EventArgs e)
        {
            QuestionaireAllChkB.CheckedChanged -= new EventHandler(QuestionaireAllChkB_CheckedChanged);

            QuestionaireAllChkB.Checked = (QuestionaireListB.Items.Count == QuestionaireListB.SelectedItems.Count);
            if (QuestionaireAllChkB.Checked)
            {
                QuestionaireAllChkB.ImageIndex = 1;
            }
            else
            {
                QuestionaireAllChkB.ImageIndex = 2;
            }
            QuestionaireAllChkB.CheckedChanged += new EventHandler(QuestionaireAllChkB_CheckedChanged);
        }
        #endregion

        #region Move Item

        /// <summary>
        /// Each of the six move buttons calls MoveItem with its source and target types.
        /// </summary>
        private void ToAllergiesBtn_Click(object sender, EventArgs e)
        {
            MoveItem(HHTYPE.Condition, HHTYPE.Allergy);
        }
        private void ToMedicationsBtn_Click(object sender, EventArgs e)
        {
            MoveItem(HHTYPE.Condition, HHTYPE.Medication);
        }
        private void ToConditionsBtn_Click(object sender, EventArgs e)
        {
            MoveItem(HHTYPE.Allergy, HHTYPE.Condition);
        }

        private void ToMedications2Btn_Click(object sender, EventArgs e)
        {
            MoveItem(HHTYPE.Allergy, HHTYPE.Medication);
        }

        private void ToConditions2Btn_Click(object sender, EventArgs e)
        {
            MoveItem(HHTYPE.Medication, HHTYPE.Condition);
        }

        private void ToAllergies2Btn_Click(object sender, EventArgs e)
        {
            MoveItem(HHTYPE.Medication, HHTYPE.Allergy);
        }


        /// <summary>
        /// Changes the type of every selected source item to the target type; this requires the
        /// edit right. An item whose trimmed description matches one already in the target
        /// collection, ignoring case, is reported and skipped, so " Aspirin" is not moved into a
        /// list holding "aspirin". Each moved item is saved, transferred between the in-memory
        /// collections, and both collections are re-sorted before the affected lists are refilled.
        /// </summary>
        private void MoveItem(HHTYPE fromType, HHTYPE toType)
        {
            if (!Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
                return;

            // Both switches below replace these initial values, and any other type falls to the
            // conditions defaults.
            EntityCollection<HealthHistItemRecord> recListFrom = _condList;
            EntityCollection<HealthHistItemRecord> recListTo = _allerList;

            Rallato.Controls.Welvavel.WelvavelControl welvavelCtrlFrom = ConditionsWelvavelCtrl;

            switch (fromType)
            {
                case HHTYPE.Allergy:
                    recListFrom = _allerList;
                    welvavelCtrlFrom = this.AllergiesWelvavelCtrl;
                    break;
                case HHTYPE.Medication:
                    recListFrom = _medsList;
                    welvavelCtrlFrom = this.MedicationsWelvavelCtrl;
                    break;
                case HHTYPE.Condition:
                default:
                    recListFrom = _condList;
                    welvavelCtrlFrom = this.ConditionsWelvavelCtrl;
                    break;
            }
            switch (toType)
            {
                case HHTYPE.Allergy:
                    recListTo = _allerList;
                    break;
                case HHTYPE.Medication:
                    recListTo = _medsList;
                    break;
                case HHTYPE.Condition:
                default:
                    recListTo = _condList;
                    break;
            }

            foreach (HealthHistItemRecord rec in welvavelCtrlFrom.SelectedObjects)
            {
                bool copy = false;
                // The duplicate test covers the whole target collection, including inactive items
                // and items already moved earlier in this call.
                foreach (HealthHistItemRecord item in recListTo)
                {

                    if (String.Compare(item.Description.Trim(), rec.Description.Trim(), true) == 0)
                    {
                        copy = true;
                        break;
                    }
                }

                if (copy)
                {
                    // Each duplicate gets its own message box, and the loop continues with the
                    // remaining items.
                    MessageBox.Show(rec.Description + " is a duplicate and will not be moved.", "Health History", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                

                    // The type change is saved before the in-memory transfer, so an exception from
                    // Update stops the loop with this record still in its source collection.
                    rec.Hhtype = toType;
					rec.Update();
                    recListTo.Add(rec);
                    recListFrom.Remove(rec);
                    if (rec.ShowInQuestionaire)
                        _updateQuestionaires = true;
            }

            // Both collections are sorted by description, so the Populate methods add items in
            // that order.
            recListTo.Sort((x, y) => x.Description.CompareTo(y.Description));
            recListFrom.Sort((x, y) => x.Description.CompareTo(y.Description));
            // Only the lists involved in the move are rebuilt, and each Populate call also
            // refreshes the buttons.
            if (fromType == HHTYPE.Condition || toType == HHTYPE.Condition)
                PopulateConditions();
            if (fromType == HHTYPE.Medication || toType == HHTYPE.Medication)
                PopulateMedications();
            if (fromType == HHTYPE.Allergy || toType == HHTYPE.Allergy)
                PopulateAllergies();
        }

        /// <summary>
        /// Returns true only when the count query on admin.HHLinkPat_Item finds 0 rows for the
        /// item. The delete handlers use it to choose between deleting and telling the user to
        /// inactivate.
        /// </summary>
        private bool CanRemove(HealthHistItemRecord rec)
        {
            Manager mgr = new Manager();
            object objval;
            using (Connection conn = mgr.CreateConnection())
                objval = conn.ExecuteSQLScalarQuery("select count(*) from admin.HHLinkPat_Item where HHItemId = " + rec.Itemid.ToString());
            int count = (int)objval;

            return (count == 0);

        }

        #endregion

        #region FormClosing Popup
        /// <summary>
        /// On close, the module selection is saved first, then questionnaires are regenerated only
        /// if a relevant change was tracked, and then the questionnaire-form selection is saved.
        /// FormClosing runs on every close path, including CloseBtn.
        /// </summary>
        private void HealthHistSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSelectedPopups();

            // Regeneration runs before this session's questionnaire-form selection is written.
            if (_updateQuestionaires)
                Rallato.Questionnaire.Questionnaire.UpdateQuestionnairesWithMedicalAlertQuestions();

            SaveSelectedQuestionaires();

        }
        #endregion
        /// <summary>
        /// The shared Show Inactive box applies only to the item lists, so it is hidden on the
        /// General Settings tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowInactiveBtn.Visible = (tabControl1.SelectedTab != GeneralSettingsPage);
        }
        #region Critical Status
        // This code handles passing the value back to the currently selected items.  It determins which type of item to update from, creates a collection, and then passes
        // it off to a general handler
        private void UpdateCriticalStatus(bool setTo, HHTYPE fromType)
        {
            // After the edit-right check, the selected items of the chosen list are gathered. A
            // confirmation form then asks whether to proceed and whether to update existing
            // patients as well.
            if (!Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
                return;

            List<HealthHistItemRecord> collection = new List<HealthHistItemRecord>();
            WelvavelControl control = ConditionsWelvavelCtrl;
            if (fromType == HHTYPE.Allergy)
                control = AllergiesWelvavelCtrl;
            else if (fromType == HHTYPE.Medication)
                control = MedicationsWelvavelCtrl;

            foreach (Object o in control.SelectedObjects)
                collection.Add((HealthHistItemRecord)o);

            // The form is given (true, false) here and (false, true) in UpdatePopupStatus, plus
            // the type label for its wording. Its UpdateForAllExisting answer decides whether
            // patient links change too.
            HealthHistory.Forms.UpdateHealthHistoryItemForm confirm = new HealthHistory.Forms.UpdateHealthHistoryItemForm(true, false, GetTypeStr(fromType));
            DialogResult resp = confirm.ShowDialog();

            // Resetting this form's own DialogResult to None keeps the modal setup form open after
            // the cancel.
            if (resp == DialogResult.Cancel)
            {

                // Abort!  Abort!
                DialogResult = DialogResult.None;
                return;
            }
            if (resp == DialogResult.OK)
            {
                // For example, with UpdateForAllExisting set, the pacifier reads "Updating Health
                // History Flags for all patients".
                string forAll = (confirm.UpdateForAllExisting) ? " for all patients" : "";
                GenericPacifier pac = new GenericPacifier("Updating Health History Flags" + forAll, string.Empty);
                pac.Start();
                // All record updates share one transaction. Open(true) begins it, Commit runs only
                // after every record is saved, and any exception triggers a rollback that is only
                // logged to the console.
                using (Connection conn = new Manager().CreateConnection())
                {
                    try
                    {
                        conn.Open(true);
                        foreach (HealthHistItemRecord rec in collection)
                        {
                            rec.Critical = setTo;
                            // UpdateFlagForAllExistingPatients uses its own connection, outside
                            // this transaction, so a rollback here does not undo its changes.
                            if (confirm.UpdateForAllExisting)
                                UpdateFlagForAllExistingPatients(rec.Itemid, "critical", setTo);
                            rec.Update(conn);
                        }
                        conn.Commit();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[E]Unable to update health history : " + e.Message);
                        conn.Rollback();
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                pac.End();
                
            }
            
        }

        // This method is nearly identical to Update Critical, except it modifies the value of the popup data member instead
        private void UpdatePopupStatus(bool setTo, HHTYPE fromType)
        {
            // Same flow as UpdateCriticalStatus, but it sets Popup and passes "popup" as the
            // patient column to update.
            if (!Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
                return;

            List<HealthHistItemRecord> collection = new List<HealthHistItemRecord>();
            WelvavelControl control = ConditionsWelvavelCtrl;
            if (fromType == HHTYPE.Allergy)
                control = AllergiesWelvavelCtrl;
            else if (fromType == HHTYPE.Medication)
                control = MedicationsWelvavelCtrl;

            foreach (Object o in control.SelectedObjects)
                collection.Add((HealthHistItemRecord)o);

            HealthHistory.Forms.UpdateHealthHistoryItemForm confirm = new HealthHistory.Forms.UpdateHealthHistoryItemForm(false, true, GetTypeStr(fromType));
            DialogResult resp = confirm.ShowDialog();

            if (resp == DialogResult.Cancel)
            {

                // Abort!  Abort!
                DialogResult = DialogResult.None;
                return;
            }
            if (resp == DialogResult.OK)
            {
                string forAll = (confirm.UpdateForAllExisting) ? " for all patients" : "";

                GenericPacifier pac = new GenericPacifier("Updating Health History Flags" + forAll, string.Empty);
                pac.Start();
                using (Connection conn = new Manager().CreateConnection())
                {
                    conn.Open(true);
                    try
                    {
                        foreach (HealthHistItemRecord hhItemRec in collection)
                        {
                            hhItemRec.Popup = setTo;
                            // resp is always OK at this point, so only UpdateForAllExisting
                            // decides.
                            if (resp == DialogResult.OK && confirm.UpdateForAllExisting)
                                UpdateFlagForAllExistingPatients(hhItemRec.Itemid, "popup", setTo);
                            hhItemRec.Update(conn);
                        }
                        conn.Commit();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[E]Unable to update health history :" + e.Message);
                        conn.Rollback();
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                pac.End();
                
            }
            
        }

        /// <summary>
        /// Maps the type to the plural label used in dialog titles and the confirmation form. Any
        /// type other than Allergy or Medication reads as conditions.
        /// </summary>
        private static string GetTypeStr(HHTYPE fromType)
        {
            string itemClass = "Medical Condition(s)";

            if (fromType == HHTYPE.Allergy)
                itemClass = "Allergy(s)";
            else if (fromType == HHTYPE.Medication)
                itemClass = "Medication(s)";

            return (itemClass);
        }

        // Update the Show on Questionnaire flag in the database to reflect the toggle here on the form.
        private void UpdateShowInQuestionnaireStatus(bool setTo, HHTYPE fromType)
        {
            // Sets or clears ShowInQuestionaire on the selected items after a rights check and an
            // OK/Cancel warning. It uses the allergies list for Allergy and the conditions list
            // for any other type. Only items whose flag actually changes are collected and saved
            // together, and only those set _updateQuestionaires.
            if (!Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.HealthHistorySetupEdit))
                return;
            
            List<HealthHistItemRecord> collection = new List<HealthHistItemRecord>();
            WelvavelControl control = ConditionsWelvavelCtrl;
            if (fromType == HHTYPE.Allergy)
                control = AllergiesWelvavelCtrl;

            if (MessageBox.Show("Adding or removing Health History items from Questionnaires will result in an updated version of any Questionnaire forms that include Health History items.", "Update " + GetTypeStr(fromType), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                    foreach (Object o in control.SelectedObjects)
                    {
                        HealthHistItemRecord tempRec = (HealthHistItemRecord)o;
                        if (tempRec.ShowInQuestionaire != setTo)
                        {
                            tempRec.ShowInQuestionaire = setTo;
                            collection.Add(tempRec);
                            _updateQuestionaires = true;
                        }
                    }
                    // Nothing is saved when every selected item already had the requested value.
                    if (collection.Count > 0)
                        UpdateHealthHistoryRecords(collection);
            }
        }
        #region Conditions
        // Handles triggering the update method in a value of TRUE is passed
        private void SetConditionsCriticalStatus_Click(object sender, EventArgs e)
        {
            UpdateCriticalStatus(true, HHTYPE.Condition);
        }

        // Handles triggering the update method in a value of FALSE is passed
        private void ClearConditionsCriticalStatus_Click(object sender, EventArgs e)
        {
            UpdateCriticalStatus(false, HHTYPE.Condition);
        }

        // Handles triggering the update method in a value of TRUE is passed
        private void SetConditionsPopupStatus_Click(object sender, EventArgs e)
        {
            UpdatePopupStatus(true, HHTYPE.Condition);
        }

        // Handles triggering the update method in a value of FALSE is passed
        private void ClearConditionsPopupStatus_Click(object sender, EventArgs e)
        {
            UpdatePopupStatus(false, HHTYPE.Condition);
        }
        private void SetConditionsShowInQuestionnaireStatus_Click(object sender, EventArgs e)
        {
            UpdateShowInQuestionnaireStatus(true, HHTYPE.Condition);
            // Refresh redraws the list so the questionnaire column shows the new flags.
            this.ConditionsWelvavelCtrl.Refresh();
        }

        private void ClearConditionsShowInQuestionnaireStatus_Click(object sender, EventArgs e)
        {
            UpdateShowInQuestionnaireStatus(false, HHTYPE.Condition);
            this.ConditionsWelvavelCtrl.Refresh();
        }
        #endregion
        #region Allergies
        // Handles triggering the update method in a value of TRUE is passed
        private void SetAllergiesCriticalStatus_Click(object sender, EventArgs e)
        {
            UpdateCriticalStatus(true, HHTYPE.Allergy);
        }

        // Handles triggering the update method in a value of FALSE is passed
        private void ClearAllergiesCriticalStatus_Click(object sender, EventArgs e)
        {
            UpdateCriticalStatus(false, HHTYPE.Allergy);
        }

        // Handles triggering the update method in a value of TRUE is passed
        private void SetAllergiesPopupStatus_Click(object sender, EventArgs e)
        {
            UpdatePopupStatus(true, HHTYPE.Allergy);
        }

        // Handles triggering the update method in a value of FALSE is passed
        private void ClearAllergiesPopupStatus_Click(object sender, EventArgs e)
        {
            UpdatePopupStatus(false, HHTYPE.Allergy);
        }
        private void SetAllergiesShowIQuestionnaireStatus_Click(object sender, EventArgs e)
        {
            UpdateShowInQuestionnaireStatus(true, HHTYPE.Allergy);
            this.AllergiesWelvavelCtrl.Refresh();
        }

        private void ClearAllergiesShowIQuestionnaireStatus_Click(object sender, EventArgs e)
        {
            UpdateShowInQuestionnaireStatus(false, HHTYPE.Allergy);
            this.AllergiesWelvavelCtrl.Refresh();
        }
        #endregion
        #region Medications
        // Handles triggering the update method in a value of TRUE is passed
        private void SetMedicationsCriticalStatus_Click(object sender, EventArgs e)
        {
            UpdateCriticalStatus(true, HHTYPE.Medication);
        }

        // Handles triggering the update method in a value of FALSE is passed
        private void ClearMedicationsCriticalStatus_Click(object sender, EventArgs e)
        {
            UpdateCriticalStatus(false, HHTYPE.Medication);
        }

        // Handles triggering the update method in a value of FALSE is passed
        private void ClearMedicationsPopupStatus_Click(object sender, EventArgs e)
        {
            UpdatePopupStatus(false, HHTYPE.Medication);
        }

        // Handles triggering the update method in a value of TRUE is passed
        private void SetMedicationsPopupStatus_Click(object sender, EventArgs e)
        {
            UpdatePopupStatus(true, HHTYPE.Medication);
        }
        #endregion
        #endregion

        #region Update Flag for all existing Patients
        /// <summary>
        /// Copies a flag value onto every active patient link for one item. flagName is formatted
        /// into the UPDATE as a column name, so it must be non-empty letters, digits or
        /// underscores; anything else is logged and ignored. For example, ("critical", true) on
        /// item 7 sets critical = 1 where hhitemid = 7 and status = 1.
        /// </summary>
        public void UpdateFlagForAllExistingPatients(int itemId, string flagName, bool value)
        {
            int valueInt = (value == true) ? 1 : 0;

            if (string.IsNullOrEmpty(flagName) || !flagName.All(c => char.IsLetterOrDigit(c) || c == '_'))
            {
                Console.WriteLine("[E]UpdateFlagForAllExistingPatients(): invalid flag name");
                return;
            }

            try
            {
                using (Connection conn = new Manager().CreateConnection())
                {

                    // Only the column name goes into the SQL text; the value and the item id are
                    // passed as parameters.
                    string sql = String.Format("UPDATE admin.hhlinkpat_item SET {0} = ? WHERE hhitemid=? AND status=1", flagName);
                    int numRows = conn.ExecuteSQLNonQuery(sql, new SPParamTuple("fieldNameValue", valueInt), new SPParamTuple("itemid", itemId));    
                    Console.WriteLine("[D]UpdateFlagForAllExistingPatients() updated number of records: " + numRows);
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, so callers cannot tell whether any patient rows
                // changed.
                Console.WriteLine("[E]UpdateFlagForAllExistingPatients(): " + e.Message);
            }
        }

        #endregion



        /// <summary>
        /// Saves each record over one shared connection in a single transaction, with a progress
        /// pacifier shown throughout. Any failing record rolls back all of them and the error is
        /// only logged. The in-memory records keep their changed values either way.
        /// </summary>
        private static void UpdateHealthHistoryRecords(List<HealthHistItemRecord> fromList)
        {
            GenericPacifier pac = new GenericPacifier("Updating Health History", string.Empty);
			pac.Start();
            using (Connection conn = new Manager().CreateConnection())
            {
                try
                {
                    conn.Open(true);
                    foreach (HealthHistItemRecord rec in fromList)
                    {
                        rec.Update(conn);
                    }
                    conn.Commit();
                }
                catch (Exception e)
                {
                    conn.Rollback();
                    Console.WriteLine("[E]UpdateHealthHistoryRecords(): " + e.Message);
                }
                finally
                {
                    conn.Close();
                }
            }
            pac.End();
        }
	}
}
