/*
 * A Windows Forms dialog for viewing, creating, editing and deleting acquisition presets, each
 * kept as a JSON file on disk. The tree lists a Favorites group followed by one group per asset
 * category, and selecting a preset node copies its values into the edit fields. Any user edit
 * locks the tree and the New and Delete buttons until the user saves or discards. Saving and
 * deleting back up the existing file, write or remove it, reload every preset from disk and
 * rebuild the tree. Two flags are shared across the handlers: one silences change events while
 * code fills the fields, and one records that files changed so Done can show a notice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Automator.Connector;
using BitFactory.Logging;

namespace Automator.Dialogs
{
    public class PresetEditorDialog : Form
    {
        /// <summary>
        /// True while code, not the user, is filling or clearing the controls, so the change
        /// handlers do not switch the dialog into editing mode.
        /// </summary>
        private bool _updatingUserInterface;
        /// <summary>
        /// Set once any preset file has been written or deleted; Done then shows the reload notice.
        /// </summary>
        private bool _showReloadWarning;

        /// <summary>
        /// Passed to the preset backup and reload calls and used for error logging.
        /// </summary>
        private CompositeLogger Logger { get; }

        /// <summary>
        /// The combo box items are added in a fixed order because SelectedIndex is cast directly to
        /// and from AssetCategory when loading and saving. The six items are right only if this
        /// order follows the enum's numeric values.
        /// </summary>
        public PresetEditorDialog(CompositeLogger logger)
        {
            InitializeComponent();

            Logger = logger;

            comboBoxAssetCategory.Items.Add(AssetCategory.IntraoralXray.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ExtraoralXray.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.IntraoralColor.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ExtraoralColor.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ThreeDeeModel.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ThreeDeeVolume.ToUserString());

            // Opens the dialog with the Favorites group selected.
            ReadAcquisitionPresets(Properties.Resources.StringFavorites);
        }

        /// <summary>
        /// Rebuilds the whole tree from AcquisitionPreset.UserPresets and selects the first node
        /// whose text equals name. The search checks each top-level node and then its direct
        /// children. A favorite preset appears both under Favorites and under its category, and the
        /// Favorites copy is found first.
        /// </summary>
        private void ReadAcquisitionPresets(string name)
        {
            treeViewPresets.Nodes.Clear();
            AddPresetCategory(AssetCategory.IntraoralXray);
            AddPresetCategory(AssetCategory.ExtraoralXray);
            AddPresetCategory(AssetCategory.IntraoralColor);
            AddPresetCategory(AssetCategory.ExtraoralColor);
            AddPresetCategory(AssetCategory.ThreeDeeModel);
            AddPresetCategory(AssetCategory.ThreeDeeVolume);

            // Inserted at index 0 after the category groups are built, so Favorites is the first
            // node and is searched first. Its children keep the UserPresets order and are not
            // sorted.
            TreeNode firstNode = treeViewPresets.Nodes.Insert(0, Properties.Resources.StringFavorites);
            foreach (AcquisitionPreset preset in AcquisitionPreset.UserPresets.Where(p => p.IsFavorite))
            {
                firstNode.Nodes.Add(preset.Name).ToolTipText = preset.Description;
            }

            TreeNode targetNode = null;

            foreach (TreeNode node in treeViewPresets.Nodes)
            {
                if (node.Text == name)
                {
                    targetNode = node;
                    break;
                }

                foreach (TreeNode childNode in node.Nodes)
                {
                    if (childNode.Text == name)
                    {
                        targetNode = childNode;
                        break;
                    }
                }

                if (targetNode != null)
                    break;
            }

            // Setting SelectedNode raises AfterSelect, which fills the edit fields for the chosen
            // node.
            treeViewPresets.SelectedNode = targetNode;

            // A group node with children is expanded itself. A preset leaf has no children, so its
            // parent group is expanded to show it.
            if (targetNode.Nodes.Count > 0)
            {
                targetNode.Expand();
            }
            else
            {
                // Parent is null for a top-level node, such as an empty category group, so nothing
                // is expanded in that case.
                targetNode.Parent?.Expand();
            }
        }

        /// <summary>
        /// Adds a top-level group for the category, with its presets sorted by name. A category
        /// with no presets still gets an empty group node.
        /// </summary>
        private void AddPresetCategory(AssetCategory category)
        {
            TreeNode node = treeViewPresets.Nodes.Add(category.ToUserString());

            foreach (AcquisitionPreset preset in AcquisitionPreset.UserPresets.Where(p => p.AssetCategory == category).OrderBy(p => p.Name))
            {
                node.Nodes.Add(preset.Name).ToolTipText = preset.Description;
            }
        }

        /// <summary>
        /// Puts the dialog into editing mode. The tree, New and Delete stay locked so the user
        /// cannot leave the pending changes until Save or Discard.
        /// </summary>
        private void UpdateUserInterfaceForEditing()
        {
            treeViewPresets.Enabled = false;
            buttonNew.Enabled = false;
            buttonDelete.Enabled = false;
            buttonSave.Enabled = true;
            buttonDiscard.Enabled = true;
        }

        /// <summary>
        /// Looks up the preset whose Name equals the node text. Group nodes such as Favorites or a
        /// category match no preset, so the fields are cleared and disabled. A preset node fills
        /// the fields and returns the dialog to view mode with Save and Discard disabled.
        /// </summary>
        private void treeViewPresets_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AcquisitionPreset preset = e.Node == null ? null : 
                AcquisitionPreset.UserPresets.FirstOrDefault(p => p.Name == e.Node.Text);

            // Suppresses the change handlers so filling the fields does not count as a user edit.
            _updatingUserInterface = true;
            
            if (preset == null)
            {
                textBoxName.Text = string.Empty;
                textBoxDescription.Text = string.Empty;
                comboBoxAssetCategory.SelectedIndex = -1;
                checkBoxIsFavorite.Checked = false;
                textBoxCodes.Text = string.Empty;
                checkBoxDoNotPost.Checked = false;
                checkBoxDoNotApply.Checked = false;
                checkBoxDoNotBill.Checked = false;

                treeViewPresets.Enabled = true;
                textBoxName.Enabled = false;
                textBoxName.ReadOnly = true;
                textBoxDescription.Enabled = false;
                comboBoxAssetCategory.Enabled = false;
                checkBoxIsFavorite.Enabled = false;
                textBoxCodes.Enabled = false;
                checkBoxDoNotPost.Enabled = false;
                checkBoxDoNotApply.Enabled = false;
                checkBoxDoNotBill.Enabled = false;
                buttonNew.Enabled = true;
                buttonDelete.Enabled = false;
                buttonSave.Enabled = false;
                buttonDiscard.Enabled = false;
            }
            else
            {
                textBoxName.Text = preset.Name;
                textBoxDescription.Text = preset.Description;
                // Relies on the combo box items following the enum order set in the constructor.
                comboBoxAssetCategory.SelectedIndex = (int)preset.AssetCategory;
                checkBoxIsFavorite.Checked = preset.IsFavorite;
                // Codes are joined with ", ". Save splits on commas and trims, so ["A1","B2"]
                // shows as "A1, B2" and is read back as ["A1","B2"].
                textBoxCodes.Text = string.Join(", ", preset.Codes);
                checkBoxDoNotPost.Checked = preset.DoNotPostCodes;
                // The flags cascade downward: not posting implies not applying charges, which
                // implies not billing. A preset with only DoNotPostCodes true shows all three
                // boxes checked.
                checkBoxDoNotApply.Checked = checkBoxDoNotPost.Checked || preset.DoNotApplyCharges;
                checkBoxDoNotBill.Checked = checkBoxDoNotApply.Checked || preset.DoNotBillInsurance;

                treeViewPresets.Enabled = true;
                textBoxName.Enabled = true;
                // Existing presets keep a read-only name because the name is the key used to find
                // the preset and its file path. Save treats an editable name as the sign of a new
                // preset.
                textBoxName.ReadOnly = true;
                textBoxDescription.Enabled = true;
                comboBoxAssetCategory.Enabled = true;
                checkBoxIsFavorite.Enabled = true;
                textBoxCodes.Enabled = true;
                checkBoxDoNotPost.Enabled = true;
                // A box that is forced on by the box above it is disabled so it cannot be
                // unchecked on its own.
                checkBoxDoNotApply.Enabled = !checkBoxDoNotPost.Checked;
                checkBoxDoNotBill.Enabled = !checkBoxDoNotApply.Checked;
                buttonNew.Enabled = true;
                buttonDelete.Enabled = true;
                buttonSave.Enabled = false;
                buttonDiscard.Enabled = false;
            }

            _updatingUserInterface = false;
        }

        /// <summary>
        /// This handler and the next four share one pattern: ignore changes made by code and treat
        /// any user change as the start of an edit.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();
        }

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();
        }

        private void comboBoxAssetCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();
        }

        private void checkBoxIsFavorite_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();
        }

        private void textBoxCodes_TextChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();
        }

        /// <summary>
        /// After entering editing mode, applies the cascade to the two lower boxes. Setting
        /// DoNotApply raises its own handler, which sets DoNotBill the same way. Unchecking clears
        /// both lower boxes, even if the user had checked them separately.
        /// </summary>
        private void checkBoxDoNotPost_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();

            if (checkBoxDoNotPost.Checked)
            {
                checkBoxDoNotApply.Checked = true;
                checkBoxDoNotApply.Enabled = false;

                checkBoxDoNotBill.Checked = true;
                checkBoxDoNotBill.Enabled = false;
            }
            else
            {
                checkBoxDoNotApply.Checked = false;
                checkBoxDoNotApply.Enabled = true;

                checkBoxDoNotBill.Checked = false;
                checkBoxDoNotBill.Enabled = true;
            }
        }

        /// <summary>
        /// Same cascade one level down: checking forces and locks DoNotBill, and unchecking clears
        /// and unlocks it.
        /// </summary>
        private void checkBoxDoNotApply_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();

            if (checkBoxDoNotApply.Checked)
            {
                checkBoxDoNotBill.Checked = true;
                checkBoxDoNotBill.Enabled = false;
            }
            else
            {
                checkBoxDoNotBill.Checked = false;
                checkBoxDoNotBill.Enabled = true;
            }
        }

        private void checkBoxDoNotBill_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingUserInterface)
                return;
            UpdateUserInterfaceForEditing();
        }

        /// <summary>
        /// Clears the form for a new preset while change events are suppressed. Save therefore
        /// stays disabled until the user's first edit raises a handler. The name box becomes
        /// editable, which is how Save recognizes a new preset.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            _updatingUserInterface = true;

            textBoxName.Text = string.Empty;
            textBoxDescription.Text = string.Empty;
            comboBoxAssetCategory.SelectedIndex = -1;
            checkBoxIsFavorite.Checked = false;
            textBoxCodes.Text = string.Empty;
            checkBoxDoNotPost.Checked = false;
            checkBoxDoNotApply.Checked = false;
            checkBoxDoNotBill.Checked = false;

            treeViewPresets.Enabled = false;
            textBoxName.Enabled = true;
            textBoxName.ReadOnly = false;
            textBoxDescription.Enabled = true;
            comboBoxAssetCategory.Enabled = true;
            checkBoxIsFavorite.Enabled = true;
            textBoxCodes.Enabled = true;
            checkBoxDoNotPost.Enabled = true;
            checkBoxDoNotApply.Enabled = true;
            checkBoxDoNotBill.Enabled = true;
            buttonNew.Enabled = false;
            buttonDelete.Enabled = false;
            buttonSave.Enabled = false;
            buttonDiscard.Enabled = true;

            _updatingUserInterface = false;
        }

        /// <summary>
        /// Deletes the preset behind the selected node after confirmation. Delete is enabled only
        /// while a preset node is selected, so the lookup by node text finds a preset.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Properties.Resources.StringDeletePresetWarning, Properties.Resources.StringWarning,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            AcquisitionPreset preset = AcquisitionPreset.UserPresets.First(p => p.Name == treeViewPresets.SelectedNode.Text);
            string path = AcquisitionPreset.PresetPathDictionary[preset.Name];

            // The file is deleted only after the backup succeeds. If the backup fails, the dialog
            // stops and leaves the file in place.
            if (!AcquisitionPreset.BackupUserPreset(Logger, path))
            {
                MessageBox.Show(this, Properties.Resources.StringBackupPresetWarning, Properties.Resources.StringError);
                return;
            }

            try
            {
                File.Delete(path);
                _showReloadWarning = true;
                // Reloads presets from disk, shows an error if that fails, and rebuilds the tree
                // on Favorites either way.
                if (!AcquisitionPreset.LoadUserPresets(Logger))
                    MessageBox.Show(this, Properties.Resources.StringPresetReadError, Properties.Resources.StringError);
                ReadAcquisitionPresets(Properties.Resources.StringFavorites);
            }
            catch (Exception ex)
            {
                // Failures here are only logged, and no message is shown to the user.
                Logger.LogError($"Error deleting: {path} Message: {ex.Message}");
            }
        }

        /// <summary>
        /// Validates the fields in order, stopping at the first failure with a message. The name
        /// checks run only for a new preset, whose name box is editable. It then updates or creates
        /// the preset, writes its JSON file and reloads the presets.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Properties.Resources.StringSavePresetWarning, Properties.Resources.StringWarning,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            if (!textBoxName.ReadOnly)
            {
                if (string.IsNullOrEmpty(textBoxName.Text))
                {
                    MessageBox.Show(this, "Enter a preset name.", Properties.Resources.StringError);
                    return;
                }

                // The duplicate check uses exact, case-sensitive string equality with existing
                // names.
                if (AcquisitionPreset.UserPresets.Any(p => p.Name == textBoxName.Text))
                {
                    MessageBox.Show(this, Properties.Resources.StringPresetDuplicateNameWarning, Properties.Resources.StringError);
                    return;
                }
            }

            if (string.IsNullOrEmpty(textBoxDescription.Text))
            {
                MessageBox.Show(this, Properties.Resources.StringPresetEmptyDescriptionWarning, Properties.Resources.StringError);
                return;
            }

            if (comboBoxAssetCategory.SelectedIndex == -1)
            {
                MessageBox.Show(this, Properties.Resources.StringPresetNoCategoryWarning, Properties.Resources.StringError);
                return;
            }

            // Codes may be empty only when Do Not Post Codes is checked.
            if (string.IsNullOrEmpty(textBoxCodes.Text) && !checkBoxDoNotPost.Checked)
            {
                MessageBox.Show(this, Properties.Resources.StringPresetNoCodesWarning, Properties.Resources.StringError);
                return;
            }

            // For an existing preset the name box is read-only, so this finds that preset and the
            // assignments below change it in place. For a new preset the duplicate check has
            // already passed, so this returns null.
            AcquisitionPreset preset = AcquisitionPreset.UserPresets.FirstOrDefault(p => p.Name == textBoxName.Text);
            string path;

            if (preset != null)
            {
                path = AcquisitionPreset.PresetPathDictionary[preset.Name];

                // The existing file is overwritten only after a successful backup.
                if (!AcquisitionPreset.BackupUserPreset(Logger, path))
                {
                    MessageBox.Show(this, Properties.Resources.StringBackupPresetWarning, Properties.Resources.StringError);
                    return;
                }
            }
            else
            {
                preset = new AcquisitionPreset();
                // A new preset's file is named after the preset, for example "Bitewing" becomes
                // Bitewing.json in the presets folder.
                path = Path.Combine(AutomatorSettings.AcquisitionPresetsPath, textBoxName.Text + ".json");
            }

            preset.Name = textBoxName.Text;
            preset.Description = textBoxDescription.Text;
            preset.AssetCategory = (AssetCategory) comboBoxAssetCategory.SelectedIndex;
            preset.IsFavorite = checkBoxIsFavorite.Checked;
            // Splits on commas, drops empty pieces, then trims each piece. For example "A1,
            // B2,,C3" becomes ["A1", " B2", "C3"] and then ["A1", "B2", "C3"].
            preset.Codes = textBoxCodes.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < preset.Codes.Length; i++)
            {
                preset.Codes[i] = preset.Codes[i].Trim();
            }
            preset.DoNotPostCodes = checkBoxDoNotPost.Checked;
            preset.DoNotApplyCharges = checkBoxDoNotApply.Checked;
            preset.DoNotBillInsurance = checkBoxDoNotBill.Checked;

            try
            {
                // JavaScriptSerializer writes the preset's public properties as JSON, and the file
                // is saved as UTF-8.
                JavaScriptSerializer jss = new JavaScriptSerializer();
                string presetJson = jss.Serialize(preset);
                File.WriteAllText(path, presetJson, Encoding.UTF8);
                _showReloadWarning = true;
                if (!AcquisitionPreset.LoadUserPresets(Logger))
                    MessageBox.Show(this, Properties.Resources.StringPresetReadError, Properties.Resources.StringError);
                // Rebuilding with the saved name reselects that preset, which runs AfterSelect and
                // returns the dialog to view mode.
                ReadAcquisitionPresets(preset.Name);
            }
            catch (Exception ex)
            {
                Logger.LogError($"Error saving: {path} Message: {ex.Message}");
                MessageBox.Show(this, ex.Message, Properties.Resources.StringError);
                // Reloads from disk so the in-memory presets, which may already hold the unsaved
                // edits applied above, match the files again. The dialog stays in editing mode.
                AcquisitionPreset.LoadUserPresets(Logger);
            }
        }

        /// <summary>
        /// Discarding re-runs the selection handler for the current node, which reloads the stored
        /// values and restores the view-mode buttons.
        /// </summary>
        private void buttonDiscard_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Properties.Resources.StringDiscardPresetWarning, Properties.Resources.StringWarning,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            treeViewPresets_AfterSelect(treeViewPresets, new TreeViewEventArgs(treeViewPresets.SelectedNode));
        }

        /// <summary>
        /// Discard is enabled only during an edit, so the prompt appears only when there are
        /// unsaved changes. Answering Yes closes without saving. Setting DialogResult closes the
        /// modal dialog.
        /// </summary>
        private void buttonDone_Click(object sender, EventArgs e)
        {
            if (buttonDiscard.Enabled &&
                MessageBox.Show(this, Properties.Resources.StringDiscardPresetWarning, Properties.Resources.StringWarning,
                    MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            if (_showReloadWarning)
            {
                MessageBox.Show(this, Properties.Resources.StringReloadPresetsWarning, Properties.Resources.StringInformation);
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every change and click handler. All edit
        /// fields and the Save, Delete and Discard buttons start disabled, matching the state for a
        /// selected group node.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.comboBoxAssetCategory = new System.Windows.Forms.ComboBox();
            this.checkBoxIsFavorite = new System.Windows.Forms.CheckBox();
            this.textBoxCodes = new System.Windows.Forms.TextBox();
            this.checkBoxDoNotApply = new System.Windows.Forms.CheckBox();
            this.checkBoxDoNotBill = new System.Windows.Forms.CheckBox();
            this.checkBoxDoNotPost = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelPreset = new System.Windows.Forms.Label();
            this.treeViewPresets = new System.Windows.Forms.TreeView();
            this.groupBoxPreset = new System.Windows.Forms.GroupBox();
            this.labelCodes = new System.Windows.Forms.Label();
            this.labelCategory = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonDone = new System.Windows.Forms.Button();
            this.buttonDiscard = new System.Windows.Forms.Button();
            this.groupBoxPreset.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Enabled = false;
            this.textBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxName.Location = new System.Drawing.Point(75, 19);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new System.Drawing.Size(299, 20);
            this.textBoxName.TabIndex = 1;
            this.toolTip.SetToolTip(this.textBoxName, "Enter the preset name. Existing presets cannot be renamed.");
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Enabled = false;
            this.textBoxDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDescription.Location = new System.Drawing.Point(75, 45);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(299, 20);
            this.textBoxDescription.TabIndex = 3;
            this.toolTip.SetToolTip(this.textBoxDescription, "Enter the preset description.");
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // comboBoxAssetCategory
            // 
            this.comboBoxAssetCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAssetCategory.Enabled = false;
            this.comboBoxAssetCategory.FormattingEnabled = true;
            this.comboBoxAssetCategory.Location = new System.Drawing.Point(75, 71);
            this.comboBoxAssetCategory.Name = "comboBoxAssetCategory";
            this.comboBoxAssetCategory.Size = new System.Drawing.Size(192, 21);
            this.comboBoxAssetCategory.TabIndex = 5;
            this.toolTip.SetToolTip(this.comboBoxAssetCategory, "Choose the type of acquisition for the preset");
            this.comboBoxAssetCategory.SelectedIndexChanged += new System.EventHandler(this.comboBoxAssetCategory_SelectedIndexChanged);
            // 
            // checkBoxIsFavorite
            // 
            this.checkBoxIsFavorite.AutoSize = true;
            this.checkBoxIsFavorite.Enabled = false;
            this.checkBoxIsFavorite.Location = new System.Drawing.Point(271, 73);
            this.checkBoxIsFavorite.Name = "checkBoxIsFavorite";
            this.checkBoxIsFavorite.Size = new System.Drawing.Size(103, 17);
            this.checkBoxIsFavorite.TabIndex = 6;
            this.checkBoxIsFavorite.Text = "Add to Favorites";
            this.toolTip.SetToolTip(this.checkBoxIsFavorite, "Select to add this preset to the favorites list");
            this.checkBoxIsFavorite.UseVisualStyleBackColor = true;
            this.checkBoxIsFavorite.CheckedChanged += new System.EventHandler(this.checkBoxIsFavorite_CheckedChanged);
            // 
            // textBoxCodes
            // 
            this.textBoxCodes.Enabled = false;
            this.textBoxCodes.Location = new System.Drawing.Point(75, 98);
            this.textBoxCodes.Name = "textBoxCodes";
            this.textBoxCodes.Size = new System.Drawing.Size(299, 20);
            this.textBoxCodes.TabIndex = 8;
            this.toolTip.SetToolTip(this.textBoxCodes, "Enter the associated procedure codes");
            this.textBoxCodes.TextChanged += new System.EventHandler(this.textBoxCodes_TextChanged);
            // 
            // checkBoxDoNotApply
            // 
            this.checkBoxDoNotApply.AutoSize = true;
            this.checkBoxDoNotApply.Enabled = false;
            this.checkBoxDoNotApply.Location = new System.Drawing.Point(75, 147);
            this.checkBoxDoNotApply.Name = "checkBoxDoNotApply";
            this.checkBoxDoNotApply.Size = new System.Drawing.Size(131, 17);
            this.checkBoxDoNotApply.TabIndex = 10;
            this.checkBoxDoNotApply.Text = "Do Not Apply Charges";
            this.toolTip.SetToolTip(this.checkBoxDoNotApply, "Do not apply charges to the posted codes by default");
            this.checkBoxDoNotApply.UseVisualStyleBackColor = true;
            this.checkBoxDoNotApply.CheckedChanged += new System.EventHandler(this.checkBoxDoNotApply_CheckedChanged);
            // 
            // checkBoxDoNotBill
            // 
            this.checkBoxDoNotBill.AutoSize = true;
            this.checkBoxDoNotBill.Enabled = false;
            this.checkBoxDoNotBill.Location = new System.Drawing.Point(75, 170);
            this.checkBoxDoNotBill.Name = "checkBoxDoNotBill";
            this.checkBoxDoNotBill.Size = new System.Drawing.Size(138, 17);
            this.checkBoxDoNotBill.TabIndex = 11;
            this.checkBoxDoNotBill.Text = "Do Not Bill to Insurance";
            this.toolTip.SetToolTip(this.checkBoxDoNotBill, "Do not bill insurance for the posted codes by default");
            this.checkBoxDoNotBill.UseVisualStyleBackColor = true;
            this.checkBoxDoNotBill.CheckedChanged += new System.EventHandler(this.checkBoxDoNotBill_CheckedChanged);
            // 
            // checkBoxDoNotPost
            // 
            this.checkBoxDoNotPost.AutoSize = true;
            this.checkBoxDoNotPost.Enabled = false;
            this.checkBoxDoNotPost.Location = new System.Drawing.Point(75, 124);
            this.checkBoxDoNotPost.Name = "checkBoxDoNotPost";
            this.checkBoxDoNotPost.Size = new System.Drawing.Size(117, 17);
            this.checkBoxDoNotPost.TabIndex = 9;
            this.checkBoxDoNotPost.Text = "Do Not Post Codes";
            this.toolTip.SetToolTip(this.checkBoxDoNotPost, "Do not post the associated codes by default");
            this.checkBoxDoNotPost.UseVisualStyleBackColor = true;
            this.checkBoxDoNotPost.CheckedChanged += new System.EventHandler(this.checkBoxDoNotPost_CheckedChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(218, 193);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 14;
            this.buttonSave.Text = "Save";
            this.toolTip.SetToolTip(this.buttonSave, "Save changes made to the currently selected preset");
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(6, 193);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 12;
            this.buttonNew.Text = "New";
            this.toolTip.SetToolTip(this.buttonNew, "Create a new preset");
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(87, 193);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "Delete";
            this.toolTip.SetToolTip(this.buttonDelete, "Delete the currently selected preset");
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelPreset
            // 
            this.labelPreset.AutoSize = true;
            this.labelPreset.Location = new System.Drawing.Point(12, 9);
            this.labelPreset.Name = "labelPreset";
            this.labelPreset.Size = new System.Drawing.Size(82, 13);
            this.labelPreset.TabIndex = 1;
            this.labelPreset.Text = "Select a Preset:";
            // 
            // treeViewPresets
            // 
            this.treeViewPresets.HideSelection = false;
            this.treeViewPresets.Location = new System.Drawing.Point(12, 28);
            this.treeViewPresets.Name = "treeViewPresets";
            this.treeViewPresets.ShowNodeToolTips = true;
            this.treeViewPresets.Size = new System.Drawing.Size(275, 318);
            this.treeViewPresets.TabIndex = 2;
            this.treeViewPresets.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPresets_AfterSelect);
            // 
            // groupBoxPreset
            // 
            this.groupBoxPreset.Controls.Add(this.buttonDiscard);
            this.groupBoxPreset.Controls.Add(this.buttonDelete);
            this.groupBoxPreset.Controls.Add(this.buttonNew);
            this.groupBoxPreset.Controls.Add(this.buttonSave);
            this.groupBoxPreset.Controls.Add(this.labelCodes);
            this.groupBoxPreset.Controls.Add(this.textBoxCodes);
            this.groupBoxPreset.Controls.Add(this.checkBoxDoNotApply);
            this.groupBoxPreset.Controls.Add(this.checkBoxIsFavorite);
            this.groupBoxPreset.Controls.Add(this.checkBoxDoNotBill);
            this.groupBoxPreset.Controls.Add(this.labelCategory);
            this.groupBoxPreset.Controls.Add(this.checkBoxDoNotPost);
            this.groupBoxPreset.Controls.Add(this.comboBoxAssetCategory);
            this.groupBoxPreset.Controls.Add(this.labelDescription);
            this.groupBoxPreset.Controls.Add(this.labelName);
            this.groupBoxPreset.Controls.Add(this.textBoxDescription);
            this.groupBoxPreset.Controls.Add(this.textBoxName);
            this.groupBoxPreset.Location = new System.Drawing.Point(293, 28);
            this.groupBoxPreset.Name = "groupBoxPreset";
            this.groupBoxPreset.Size = new System.Drawing.Size(380, 227);
            this.groupBoxPreset.TabIndex = 3;
            this.groupBoxPreset.TabStop = false;
            this.groupBoxPreset.Text = "Selected Preset:";
            // 
            // labelCodes
            // 
            this.labelCodes.AutoSize = true;
            this.labelCodes.Location = new System.Drawing.Point(29, 105);
            this.labelCodes.Name = "labelCodes";
            this.labelCodes.Size = new System.Drawing.Size(40, 13);
            this.labelCodes.TabIndex = 7;
            this.labelCodes.Text = "Codes:";
            // 
            // labelCategory
            // 
            this.labelCategory.AutoSize = true;
            this.labelCategory.Location = new System.Drawing.Point(17, 79);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(52, 13);
            this.labelCategory.TabIndex = 4;
            this.labelCategory.Text = "Category:";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(6, 52);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 2;
            this.labelDescription.Text = "Description:";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(31, 26);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // buttonDone
            // 
            this.buttonDone.Location = new System.Drawing.Point(598, 323);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(75, 23);
            this.buttonDone.TabIndex = 0;
            this.buttonDone.Text = "Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // buttonDiscard
            // 
            this.buttonDiscard.Enabled = false;
            this.buttonDiscard.Location = new System.Drawing.Point(299, 193);
            this.buttonDiscard.Name = "buttonDiscard";
            this.buttonDiscard.Size = new System.Drawing.Size(75, 23);
            this.buttonDiscard.TabIndex = 15;
            this.buttonDiscard.Text = "Discard";
            this.toolTip.SetToolTip(this.buttonDiscard, "Discard the changes made to the selected preset");
            this.buttonDiscard.UseVisualStyleBackColor = true;
            this.buttonDiscard.Click += new System.EventHandler(this.buttonDiscard_Click);
            // 
            // PresetEditorDialog
            // 
            this.AcceptButton = this.buttonDone;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(684, 361);
            this.Controls.Add(this.buttonDone);
            this.Controls.Add(this.groupBoxPreset);
            this.Controls.Add(this.labelPreset);
            this.Controls.Add(this.treeViewPresets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetEditorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Acquisition Preset Editor";
            this.groupBoxPreset.ResumeLayout(false);
            this.groupBoxPreset.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label labelPreset;
        private System.Windows.Forms.TreeView treeViewPresets;
        private System.Windows.Forms.GroupBox groupBoxPreset;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.CheckBox checkBoxIsFavorite;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.ComboBox comboBoxAssetCategory;
        private System.Windows.Forms.Label labelCodes;
        private System.Windows.Forms.TextBox textBoxCodes;
        private System.Windows.Forms.CheckBox checkBoxDoNotApply;
        private System.Windows.Forms.CheckBox checkBoxDoNotBill;
        private System.Windows.Forms.CheckBox checkBoxDoNotPost;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonDone;
        private System.Windows.Forms.Button buttonDiscard;
    }
}
