/*
 * Shows the user presets in a tree and lets the user pick one, set the charge and insurance flags
 * and choose a provider before confirming. The caller fills the dialog through
 * ReadAcquisitionPresets, AddConnector and InitializeProviders, shows it, and then reads the
 * choice back through GetSelectedAcquisitionPreset and GetSelectedProviderId. Selecting a tree
 * node looks the preset up by its node text and refreshes the right-hand fields. The Post button
 * is enabled only while a node matching a user preset is selected. Rule the checkboxes keep: when
 * "Do Not Apply" is checked, "Do Not Bill" is also checked and locked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Pelnero;
using Automator.Properties;

namespace Automator.Dialogs
{
    public class AcquisitionOccurredCodePostDialog : Form
    {
        /// <summary>
        /// Set while the AfterSelect handler assigns checkbox values, so the DoNotApply
        /// CheckedChanged handler skips its coupling logic and does not overwrite the preset's
        /// DoNotBillInsurance value.
        /// </summary>
        private bool _updatingCheckboxes;

        private IContainer components = null;
        private Button buttonCancel;
        private Button buttonPost;
        private ToolTip toolTip;
        private Label labelPreset;
        private TreeView treeViewPresets;
        private GroupBox groupBoxPreset;
        private TextBox textBoxPreset;
        private Label labelConnector;
        private TextBox textBoxConnector;
        private GroupBox groupBoxNotice;
        private Label labelNotice;
        private GroupBox groupBoxCodes;
        private TextBox textBoxCodes;
        private CheckBox checkBoxDoNotApply;
        private CheckBox checkBoxDoNotBill;
        private ComboBox comboBoxProvider;
        private Label labelProvider;

        /// <summary>
        /// Maps a combo box item index to that provider's id; keys are unique because each is the
        /// item count right after an Add.
        /// </summary>
        private readonly Dictionary<int, string> _providers =
            new Dictionary<int, string>();

        /// <summary>
        /// Combo index applied whenever a preset is selected; -1 leaves nothing selected and stays
        /// -1 only when the provider list is empty.
        /// </summary>
        private int _currentProviderIndex = -1;

        public AcquisitionOccurredCodePostDialog()
        {
            InitializeComponent();
        }

        public void ReadAcquisitionPresets()
        {
            AddPresetCategory(AssetCategory.IntraoralXray);
            AddPresetCategory(AssetCategory.ExtraoralXray);
            AddPresetCategory(AssetCategory.IntraoralColor);
            AddPresetCategory(AssetCategory.ExtraoralColor);
            AddPresetCategory(AssetCategory.ThreeDeeModel);
            AddPresetCategory(AssetCategory.ThreeDeeVolume);

            // Inserted at index 0 after the categories are added, so Favorites appears first; its
            // items keep UserPresets order instead of being sorted by name.
            var favoritesNode = treeViewPresets.Nodes.Insert(0, Resources.StringFavorites);

            foreach (var preset in AcquisitionPreset.UserPresets.Where(p => p.IsFavorite))
            {
                favoritesNode.Nodes.Add(preset.Name).ToolTipText = preset.Description;
            }

            // Expanded only when it has children, so an empty Favorites node stays collapsed.
            if (favoritesNode.Nodes.Count > 0)
            {
                favoritesNode.Expand();
            }
        }

        public void AddConnector(IConnector connector)
        {
            textBoxConnector.Text = connector.LongName;
        }

        public void InitializeProviders(Provider[] providers,
            string currentProviderId)
        {
            foreach (var provider in providers)
            {
                // Example: id "P1", last "Smith", first "Ann", initial "B" gives "P1 Smith, Ann
                // B."; with an empty last name it gives "P1 Ann B.".
                var item = provider.ProviderId + " " + provider.LastName;
                item += string.IsNullOrEmpty(provider.LastName) ? provider.FirstName :
                    ", " + provider.FirstName;

                if (!string.IsNullOrEmpty(provider.MiddleInitial))
                {
                    item = item + " " + provider.MiddleInitial + ".";
                }

                comboBoxProvider.Items.Add(item);
                _providers.Add(comboBoxProvider.Items.Count - 1, provider.ProviderId);

                // If several providers share the id, the last match wins.
                if (provider.ProviderId == currentProviderId)
                {
                    _currentProviderIndex = comboBoxProvider.Items.Count - 1;
                }
            }

            // With no matching provider, the first item is used as the default.
            if (_currentProviderIndex == -1 && comboBoxProvider.Items.Count > 0)
            {
                _currentProviderIndex = 0;
            }
        }

        public AcquisitionPreset GetSelectedAcquisitionPreset()
        {
            // Requires a selected node whose text equals a user preset name; First throws
            // otherwise, which the Post button's enabled state is meant to avoid.
            var preset = AcquisitionPreset.UserPresets.First
                (p => p.Name == treeViewPresets.SelectedNode.Text);

            // A new object is built so the checkbox choices do not change the flags on the stored
            // user preset.
            var selectedPreset = new AcquisitionPreset
            {
                Name = preset.Name,
                Description = preset.Description,
                AssetCategory = preset.AssetCategory,
                Codes = preset.Codes,
                AdditionalDataKeys = preset.AdditionalDataKeys,
                AdditionalDataValues = preset.AdditionalDataValues,
                DoNotBillInsurance = checkBoxDoNotBill.Checked,
                DoNotApplyCharges = checkBoxDoNotApply.Checked
            };

            return selectedPreset;
        }

        public string GetSelectedProviderId()
        {
            if (comboBoxProvider.SelectedIndex != -1)
            {
                return _providers[comboBoxProvider.SelectedIndex];
            }

            // Returned when nothing is selected, e.g. when no providers were loaded.
            return string.Empty;
        }

        private void AddPresetCategory(AssetCategory category)
        {
            var categoryNode = treeViewPresets.Nodes.Add(category.ToUserString());

            foreach (var preset in AcquisitionPreset.UserPresets.Where
                (p => p.AssetCategory == category).OrderBy(p => p.Name))
            {
                categoryNode.Nodes.Add(preset.Name).ToolTipText = preset.Description;
            }
        }

        private void treeViewPresets_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Category and Favorites header nodes normally match no preset name and fall into the
            // null branch; with duplicate names, the first preset wins.
            var selectedPreset =
                AcquisitionPreset.UserPresets.FirstOrDefault(p => p.Name == e.Node.Text);

            _updatingCheckboxes = true;

            if (selectedPreset == null)
            {
                textBoxPreset.Text = string.Empty;
                textBoxCodes.Text = string.Empty;
                checkBoxDoNotApply.Checked = false;
                checkBoxDoNotBill.Checked = false;
                comboBoxProvider.SelectedIndex = -1;
                checkBoxDoNotApply.Enabled = false;
                checkBoxDoNotBill.Enabled = false;
                comboBoxProvider.Enabled = false;
                buttonPost.Enabled = false;
            }
            else
            {
                textBoxPreset.Text = selectedPreset.Description;
                textBoxCodes.Text = string.Join(", ", selectedPreset.Codes);
                comboBoxProvider.SelectedIndex = _currentProviderIndex;
                comboBoxProvider.Enabled = true;
                buttonPost.Enabled = true;
                checkBoxDoNotApply.Checked = selectedPreset.DoNotApplyCharges;
                checkBoxDoNotApply.Enabled = true;
                // DoNotApply is assigned first so this line can force DoNotBill on whenever
                // charges are not applied.
                checkBoxDoNotBill.Checked = checkBoxDoNotApply.Checked ||
                    selectedPreset.DoNotBillInsurance;
                checkBoxDoNotBill.Enabled = !checkBoxDoNotApply.Checked;
            }

            _updatingCheckboxes = false;
        }

        private void checkBoxDoNotApply_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingCheckboxes)
            {
                return;
            }

            // Unchecking clears DoNotBill instead of restoring the preset's own value.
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The Post button, checkboxes and provider combo start disabled until a preset is
        /// selected; Post and Cancel close the dialog through their DialogResult values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(AcquisitionOccurredCodePostDialog));
            this.buttonCancel = new Button();
            this.buttonPost = new Button();
            this.toolTip = new ToolTip(this.components);
            this.checkBoxDoNotApply = new CheckBox();
            this.checkBoxDoNotBill = new CheckBox();
            this.comboBoxProvider = new ComboBox();
            this.labelPreset = new Label();
            this.treeViewPresets = new TreeView();
            this.groupBoxPreset = new GroupBox();
            this.textBoxConnector = new TextBox();
            this.textBoxPreset = new TextBox();
            this.labelConnector = new Label();
            this.groupBoxNotice = new GroupBox();
            this.labelNotice = new Label();
            this.groupBoxCodes = new GroupBox();
            this.textBoxCodes = new TextBox();
            this.labelProvider = new Label();
            this.groupBoxPreset.SuspendLayout();
            this.groupBoxNotice.SuspendLayout();
            this.groupBoxCodes.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(583, 377);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 23);
            this.buttonCancel.TabIndex = 21;
            this.buttonCancel.Text = "Don't Post";
            this.toolTip.SetToolTip(this.buttonCancel, "Do not post codes");
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonPost
            //
            this.buttonPost.DialogResult = DialogResult.OK;
            this.buttonPost.Enabled = false;
            this.buttonPost.Location = new Point(487, 377);
            this.buttonPost.Name = "buttonPost";
            this.buttonPost.Size = new Size(90, 23);
            this.buttonPost.TabIndex = 20;
            this.buttonPost.Text = "Post Codes";
            this.toolTip.SetToolTip(this.buttonPost, "Post codes for the selected preset");
            this.buttonPost.UseVisualStyleBackColor = true;
            //
            // checkBoxDoNotApply
            //
            this.checkBoxDoNotApply.AutoSize = true;
            this.checkBoxDoNotApply.Enabled = false;
            this.checkBoxDoNotApply.Location = new Point(6, 49);
            this.checkBoxDoNotApply.Name = "checkBoxDoNotApply";
            this.checkBoxDoNotApply.Size = new Size(131, 17);
            this.checkBoxDoNotApply.TabIndex = 2;
            this.checkBoxDoNotApply.Text = "Do Not Apply Charges";
            this.toolTip.SetToolTip(this.checkBoxDoNotApply, "Do not apply charges to the posted codes");
            this.checkBoxDoNotApply.UseVisualStyleBackColor = true;
            this.checkBoxDoNotApply.CheckedChanged += this.checkBoxDoNotApply_CheckedChanged;
            //
            // checkBoxDoNotBill
            //
            this.checkBoxDoNotBill.AutoSize = true;
            this.checkBoxDoNotBill.Enabled = false;
            this.checkBoxDoNotBill.Location = new Point(6, 72);
            this.checkBoxDoNotBill.Name = "checkBoxDoNotBill";
            this.checkBoxDoNotBill.Size = new Size(138, 17);
            this.checkBoxDoNotBill.TabIndex = 3;
            this.checkBoxDoNotBill.Text = "Do Not Bill to Insurance";
            this.toolTip.SetToolTip(this.checkBoxDoNotBill, "Do not bill insurance for the posted codes");
            this.checkBoxDoNotBill.UseVisualStyleBackColor = true;
            //
            // comboBoxProvider
            //
            this.comboBoxProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProvider.Enabled = false;
            this.comboBoxProvider.FormattingEnabled = true;
            this.comboBoxProvider.Location = new Point(61, 99);
            this.comboBoxProvider.Name = "comboBoxProvider";
            this.comboBoxProvider.Size = new Size(313, 21);
            this.comboBoxProvider.TabIndex = 7;
            this.toolTip.SetToolTip(this.comboBoxProvider, "Select the associated provider to post codes from");
            //
            // labelPreset
            //
            this.labelPreset.AutoSize = true;
            this.labelPreset.Location = new Point(12, 9);
            this.labelPreset.Name = "labelPreset";
            this.labelPreset.Size = new Size(82, 13);
            this.labelPreset.TabIndex = 24;
            this.labelPreset.Text = "Select a Preset:";
            //
            // treeViewPresets
            //
            this.treeViewPresets.HideSelection = false;
            this.treeViewPresets.Location = new Point(12, 28);
            this.treeViewPresets.Name = "treeViewPresets";
            this.treeViewPresets.ShowNodeToolTips = true;
            this.treeViewPresets.Size = new Size(275, 343);
            this.treeViewPresets.TabIndex = 23;
            this.treeViewPresets.AfterSelect += this.treeViewPresets_AfterSelect;
            //
            // groupBoxPreset
            //
            this.groupBoxPreset.Controls.Add(this.textBoxConnector);
            this.groupBoxPreset.Controls.Add(this.textBoxPreset);
            this.groupBoxPreset.Controls.Add(this.labelConnector);
            this.groupBoxPreset.Location = new Point(293, 28);
            this.groupBoxPreset.Name = "groupBoxPreset";
            this.groupBoxPreset.Size = new Size(380, 91);
            this.groupBoxPreset.TabIndex = 25;
            this.groupBoxPreset.TabStop = false;
            this.groupBoxPreset.Text = "Selected Preset:";
            //
            // textBoxConnector
            //
            this.textBoxConnector.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.textBoxConnector.Location = new Point(104, 53);
            this.textBoxConnector.Name = "textBoxConnector";
            this.textBoxConnector.ReadOnly = true;
            this.textBoxConnector.Size = new Size(270, 20);
            this.textBoxConnector.TabIndex = 15;
            //
            // textBoxPreset
            //
            this.textBoxPreset.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.textBoxPreset.Location = new Point(6, 19);
            this.textBoxPreset.Name = "textBoxPreset";
            this.textBoxPreset.ReadOnly = true;
            this.textBoxPreset.Size = new Size(368, 20);
            this.textBoxPreset.TabIndex = 9;
            //
            // labelConnector
            //
            this.labelConnector.AutoSize = true;
            this.labelConnector.Location = new Point(6, 56);
            this.labelConnector.Name = "labelConnector";
            this.labelConnector.Size = new Size(92, 13);
            this.labelConnector.TabIndex = 14;
            this.labelConnector.Text = "Imaging Software:";
            //
            // groupBoxNotice
            //
            this.groupBoxNotice.Controls.Add(this.labelNotice);
            this.groupBoxNotice.Location = new Point(293, 267);
            this.groupBoxNotice.Name = "groupBoxNotice";
            this.groupBoxNotice.Size = new Size(380, 104);
            this.groupBoxNotice.TabIndex = 26;
            this.groupBoxNotice.TabStop = false;
            this.groupBoxNotice.Text = "Notice";
            //
            // labelNotice
            //
            this.labelNotice.Location = new Point(6, 16);
            this.labelNotice.Name = "labelNotice";
            this.labelNotice.Size = new Size(368, 85);
            this.labelNotice.TabIndex = 0;
            this.labelNotice.Text = resources.GetString("labelNotice.Text");
            //
            // groupBoxCodes
            //
            this.groupBoxCodes.Controls.Add(this.textBoxCodes);
            this.groupBoxCodes.Controls.Add(this.checkBoxDoNotApply);
            this.groupBoxCodes.Controls.Add(this.checkBoxDoNotBill);
            this.groupBoxCodes.Controls.Add(this.comboBoxProvider);
            this.groupBoxCodes.Controls.Add(this.labelProvider);
            this.groupBoxCodes.Location = new Point(293, 125);
            this.groupBoxCodes.Name = "groupBoxCodes";
            this.groupBoxCodes.Size = new Size(380, 136);
            this.groupBoxCodes.TabIndex = 27;
            this.groupBoxCodes.TabStop = false;
            this.groupBoxCodes.Text = "Associated Codes:";
            //
            // textBoxCodes
            //
            this.textBoxCodes.Location = new Point(6, 19);
            this.textBoxCodes.Name = "textBoxCodes";
            this.textBoxCodes.ReadOnly = true;
            this.textBoxCodes.Size = new Size(368, 20);
            this.textBoxCodes.TabIndex = 11;
            //
            // labelProvider
            //
            this.labelProvider.AutoSize = true;
            this.labelProvider.Location = new Point(6, 102);
            this.labelProvider.Name = "labelProvider";
            this.labelProvider.Size = new Size(49, 13);
            this.labelProvider.TabIndex = 6;
            this.labelProvider.Text = "Provider:";
            //
            // AcquisitionOccurredCodePostDialog
            //
            this.AcceptButton = this.buttonPost;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(684, 414);
            this.Controls.Add(this.groupBoxCodes);
            this.Controls.Add(this.groupBoxNotice);
            this.Controls.Add(this.groupBoxPreset);
            this.Controls.Add(this.labelPreset);
            this.Controls.Add(this.treeViewPresets);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonPost);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcquisitionOccurredCodePostDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Smart Image Acquisition";
            this.groupBoxPreset.ResumeLayout(false);
            this.groupBoxPreset.PerformLayout();
            this.groupBoxNotice.ResumeLayout(false);
            this.groupBoxCodes.ResumeLayout(false);
            this.groupBoxCodes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
