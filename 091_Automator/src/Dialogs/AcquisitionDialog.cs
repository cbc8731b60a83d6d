/*
 * Shows the user's acquisition presets in a tree. When a preset is picked, it fills in the
 * preset's description and codes, the imaging connectors that can acquire its asset category, a
 * provider and the posting flags, and the public getters return those choices. Callers fill it
 * through ReadAcquisitionPresets, AddAvailableConnectors and InitializeProviders before the user
 * selects a preset, because the selection handler reads the stored connectors, premier GUIDs and
 * provider index. Two index-keyed dictionaries map combo box positions back to connectors and
 * provider IDs. The three posting checkboxes keep the rule that "do not post" implies "do not
 * apply charges", which in turn implies "do not bill insurance". A flag stops their change
 * handlers from running while the selection handler sets them itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Pelnero;
using Automator.Properties;
using BitFactory.Logging;

namespace Automator.Dialogs
{
    public partial class AcquisitionDialog : Form
    {
        private CompositeLogger Logger { get; }
        /// <summary>
        /// Maps each position in the connector combo box to its connector. It is cleared and
        /// rebuilt on every preset selection, so its keys are always 0 to Count-1 of the current
        /// list.
        /// </summary>
        private readonly Dictionary<int, IConnector> _availableConnectors = new Dictionary<int, IConnector>();
        /// <summary>
        /// Maps each provider combo box position to that provider's ID; it is filled by
        /// InitializeProviders.
        /// </summary>
        private readonly Dictionary<int, string> _providers = new Dictionary<int, string>();

        private IConnector[] _connectors;
        /// <summary>
        /// GUIDs of connectors that let the user choose whether codes are posted; any other
        /// connector forces "do not post".
        /// </summary>
        private string[] _premierGuids;
        /// <summary>
        /// Position preselected in the provider combo on each preset selection; it stays -1 only
        /// when no providers were added.
        /// </summary>
        private int _currentProviderIndex = -1;
        /// <summary>
        /// True while the code itself sets the connector and checkboxes, so the change handlers
        /// below return early and do not overwrite the values being applied.
        /// </summary>
        private bool _updatingCheckboxes;

        public AcquisitionDialog(CompositeLogger logger)
        {
            InitializeComponent();
            Logger = logger;
        }

        public void ReadAcquisitionPresets()
        {
            AddPresetCategory(AssetCategory.IntraoralXray);
            AddPresetCategory(AssetCategory.ExtraoralXray);
            AddPresetCategory(AssetCategory.IntraoralColor);
            AddPresetCategory(AssetCategory.ExtraoralColor);
            AddPresetCategory(AssetCategory.ThreeDeeModel);
            AddPresetCategory(AssetCategory.ThreeDeeVolume);

            // Inserted at position 0 after the categories, so Favorites appears first. Favorite
            // presets stay listed under their category too, and both nodes resolve to the same
            // preset because lookup is by node text.
            var favoriteNode = treeViewPresets.Nodes.Insert(0, Resources.StringFavorites);
            foreach (var fav in AcquisitionPreset.UserPresets.Where(p => p.IsFavorite))
            {
                var node = favoriteNode.Nodes.Add(fav.Name);
                node.ToolTipText = fav.Description;
            }

            // An empty Favorites node is left collapsed.
            if (favoriteNode.Nodes.Count > 0)
            {
                favoriteNode.Expand();
            }
        }

        public void AddAvailableConnectors(IConnector[] connectors, string[] premierGuids)
        {
            _connectors = connectors;
            _premierGuids = premierGuids;
        }

        public void InitializeProviders(Provider[] providers, string currentProviderId)
        {
            foreach (var provider in providers)
            {
                // Builds labels such that ID 7, last name L, first name F and middle initial M
                // give "7 L, F M."; with no last name the comma is dropped, giving "7 F".
                var name = provider.ProviderId + " " + provider.LastName;
                name += string.IsNullOrEmpty(provider.LastName) ? provider.FirstName : ", " + provider.FirstName;
                if (!string.IsNullOrEmpty(provider.MiddleInitial))
                {
                    name += " " + provider.MiddleInitial + ".";
                }

                comboBoxProvider.Items.Add(name);

                // The key is the position of the item just added, which matches SelectedIndex
                // later.
                _providers.Add(comboBoxProvider.Items.Count - 1, provider.ProviderId);
                if (provider.ProviderId == currentProviderId)
                {
                    _currentProviderIndex = comboBoxProvider.Items.Count - 1;
                }
            }

            // When no provider matches currentProviderId, the first provider is preselected.
            if (_currentProviderIndex == -1 && comboBoxProvider.Items.Count > 0)
            {
                _currentProviderIndex = 0;
            }
        }

        public AcquisitionPreset GetSelectedAcquisitionPreset()
        {
            // Looks up the preset by the selected node's text, so it needs a preset node to be
            // selected, which is the only state in which Acquire is enabled; First throws
            // otherwise.
            var preset = AcquisitionPreset.UserPresets.First(p => p.Name == treeViewPresets.SelectedNode.Text);
            // Returns a new preset whose descriptive fields come from the stored preset, while the
            // three posting flags come from the checkboxes as the user left them.
            return new AcquisitionPreset
            {
                Name = preset.Name,
                Description = preset.Description,
                AssetCategory = preset.AssetCategory,
                Codes = preset.Codes,
                AdditionalDataKeys = preset.AdditionalDataKeys,
                AdditionalDataValues = preset.AdditionalDataValues,
                DoNotPostCodes = checkBoxDoNotPost.Checked,
                DoNotBillInsurance = checkBoxDoNotBill.Checked,
                DoNotApplyCharges = checkBoxDoNotApply.Checked
            };
        }

        public bool GetCreateValdetiaCase()
        {
            return checkBoxCreateVALDETIACase.Checked;
        }

        public IConnector GetSelectedConnector()
        {
            // Translates the combo position through the dictionary rebuilt on the last preset
            // selection, so a connector must be selected.
            return _availableConnectors[comboBoxConnector.SelectedIndex];
        }

        public string GetSelectedProviderId()
        {
            if (comboBoxProvider.SelectedIndex != -1)
            {
                return _providers[comboBoxProvider.SelectedIndex];
            }

            // An empty string signals that no provider is selected.
            return string.Empty;
        }

        private void AddPresetCategory(AssetCategory category)
        {
            // Category nodes carry no preset; selecting one clears the fields unless some preset
            // has the same name.
            var node = treeViewPresets.Nodes.Add(category.ToUserString());
            foreach (var preset in AcquisitionPreset.UserPresets.Where(p => p.AssetCategory == category).OrderBy(p => p.Name))
            {
                var presetNode = node.Nodes.Add(preset.Name);
                presetNode.ToolTipText = preset.Description;
            }
        }

        private void treeViewPresets_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Category and Favorites nodes normally have no matching preset and take the clearing
            // branch.
            var preset = AcquisitionPreset.UserPresets.FirstOrDefault(p => p.Name == e.Node.Text);

            // Set before any field changes, so the connector and checkbox handlers skip while this
            // method applies the preset's values itself.
            _updatingCheckboxes = true;

            if (preset == null)
            {
                ClearPresetFields();
            }
            else
            {
                string defaultConnector;
                // Picks the configured default connector GUID for the preset's category; an
                // unrecognized category throws.
                switch (preset.AssetCategory)
                {
                    case AssetCategory.IntraoralXray:
                        defaultConnector = AutomatorSettings.IntraoralXrayDefaultConnector;
                        break;

                    case AssetCategory.ExtraoralXray:
                        defaultConnector = AutomatorSettings.ExtraoralXrayDefaultConnector;
                        break;

                    case AssetCategory.IntraoralColor:
                        defaultConnector = AutomatorSettings.IntraoralColorDefaultConnector;
                        break;

                    case AssetCategory.ExtraoralColor:
                        defaultConnector = AutomatorSettings.ExtraoralColorDefaultConnector;
                        break;

                    case AssetCategory.ThreeDeeModel:
                        defaultConnector = AutomatorSettings.ThreeDeeModelDefaultConnector;
                        break;

                    case AssetCategory.ThreeDeeVolume:
                        defaultConnector = AutomatorSettings.ThreeDeeVolumeDefaultConnector;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Rebuilds the connector list with only the connectors whose capabilities include
                // this category, preselecting the one that matches the default GUID.
                comboBoxConnector.Items.Clear();
                _availableConnectors.Clear();
                foreach (var connector in _connectors.Where(c => c.AcquisitionCapabilities.Contains(preset.AssetCategory)))
                {
                    comboBoxConnector.Items.Add(connector.LongName);
                    _availableConnectors.Add(comboBoxConnector.Items.Count - 1, connector);

                    if (connector.Guid == defaultConnector)
                    {
                        comboBoxConnector.SelectedIndex = comboBoxConnector.Items.Count - 1;
                    }
                }

                if (comboBoxConnector.Items.Count > 0)
                {
                    // Falls back to the first listed connector when the default is not among them.
                    if (comboBoxConnector.SelectedIndex == -1)
                    {
                        comboBoxConnector.SelectedIndex = 0;
                    }
                    comboBoxConnector.Enabled = true;
                }
                else
                {
                    // No connector can acquire this category, so the selection is undone. The flag
                    // is reset here because the method returns early.
                    Utility.MessageBox.Show(Resources.StringAcquisitionNotSupportedError, Resources.StringError, this);
                    treeViewPresets.SelectedNode = null;
                    ClearPresetFields();
                    _updatingCheckboxes = false;
                    return;
                }

                textBoxPreset.Text = preset.Description;
                textBoxCodes.Text = string.Join(", ", preset.Codes);
                // May be -1 when no providers exist, which leaves the provider unselected.
                comboBoxProvider.SelectedIndex = _currentProviderIndex;

                comboBoxProvider.Enabled = true;

                buttonAcquire.Enabled = true;

                // Runs before the cascade below because DoNotApply depends on the DoNotPost value
                // set here.
                UpdateCheckBoxesForPremierConnector();

                // With the handlers suppressed, the post, apply, bill cascade is reproduced here.
                // For example, DoNotPost checked makes both other boxes checked and disabled;
                // DoNotPost unchecked with preset DoNotApplyCharges true gives Apply checked and
                // Bill checked and locked.
                checkBoxDoNotApply.Checked = checkBoxDoNotPost.Checked || preset.DoNotApplyCharges;
                checkBoxDoNotApply.Enabled = !checkBoxDoNotPost.Checked;
                checkBoxDoNotBill.Checked = checkBoxDoNotApply.Checked || preset.DoNotBillInsurance;
                checkBoxDoNotBill.Enabled = !checkBoxDoNotApply.Checked;

                checkBoxCreateVALDETIACase.Checked = false;
                // The lab case option is offered only for 3D models when VALDETIA is installed. It is
                // reset to unchecked on each selection.
                checkBoxCreateVALDETIACase.Visible = (preset.AssetCategory == AssetCategory.ThreeDeeModel) && Valdetia.IsValdetiaInstalled(Logger);
            }

            _updatingCheckboxes = false;
        }

        private void ClearPresetFields()
        {
            textBoxPreset.Text = string.Empty;
            // Clearing the connector selection raises SelectedIndexChanged, which the flag set by
            // the caller suppresses.
            comboBoxConnector.SelectedIndex = -1;
            textBoxCodes.Text = string.Empty;
            checkBoxDoNotPost.Checked = false;
            checkBoxDoNotApply.Checked = false;
            checkBoxDoNotBill.Checked = false;
            comboBoxProvider.SelectedIndex = -1;
            comboBoxConnector.Enabled = false;
            checkBoxDoNotPost.Enabled = false;
            checkBoxDoNotApply.Enabled = false;
            checkBoxDoNotBill.Enabled = false;
            comboBoxProvider.Enabled = false;
            checkBoxCreateVALDETIACase.Checked = checkBoxCreateVALDETIACase.Visible = false;
            // With Acquire disabled, the dialog cannot be accepted while no preset is selected.
            buttonAcquire.Enabled = false;
        }

        private void UpdateCheckBoxesForPremierConnector()
        {
            // Nothing to decide until a connector is selected.
            if (comboBoxConnector.SelectedIndex == -1)
            {
                return;
            }

            // Premier connectors let the user choose; the starting value is the preset's
            // DoNotPostCodes or the global always-select setting.
            if (_premierGuids.Contains(GetSelectedConnector().Guid))
            {
                var preset = AcquisitionPreset.UserPresets.FirstOrDefault(p => p.Name == treeViewPresets.SelectedNode.Text);
                checkBoxDoNotPost.Checked = preset.DoNotPostCodes || AutomatorSettings.AlwaysSelectDoNotPostCodes;
                checkBoxDoNotPost.Enabled = true;
            }
            else
            {
                // Any other connector cannot post codes, so the box is forced on and locked.
                checkBoxDoNotPost.Checked = true;
                checkBoxDoNotPost.Enabled = false;
            }
        }

        private void comboBoxConnector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updatingCheckboxes)
            {
                return;
            }

            // When the user changes the connector, this may flip DoNotPost. Because the flag is
            // false, DoNotPost's own handler then cascades to the other two boxes.
            UpdateCheckBoxesForPremierConnector();
        }

        private void checkBoxDoNotPost_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingCheckboxes)
            {
                return;
            }

            // Checking locks both dependent boxes on. Unchecking clears and unlocks both rather
            // than restoring the preset's values.
            if (checkBoxDoNotPost.Checked)
            {
                // Changing DoNotApply also raises its own handler, which sets DoNotBill the same
                // way.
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

        private void checkBoxDoNotApply_CheckedChanged(object sender, EventArgs e)
        {
            if (_updatingCheckboxes)
            {
                return;
            }

            // The same rule one level down: not applying charges implies not billing insurance.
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
    }
}
