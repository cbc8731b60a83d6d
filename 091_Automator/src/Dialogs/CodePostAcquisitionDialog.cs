/*
 * Shows detected codes and a tree of matching acquisition presets, and lets the user choose a
 * connector that can acquire the selected preset's asset category. The caller fills the dialog
 * through AddCodes, AddAvailableConnectors and AddAcquisitionPresets; connectors must be supplied
 * before presets, because selecting a preset filters _connectors. Each preset selection rebuilds
 * the combo box items and the index-to-connector map together. After the dialog closes with OK,
 * GetSelectedAcquisitionPreset and GetSelectedConnector read back the tree and combo selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Properties;
using Automator.Utility;

namespace Automator.Dialogs
{
    public partial class CodePostAcquisitionDialog : Form
    {
        /// <summary>
        /// Every connector the caller supplied; it is filtered again on each preset selection.
        /// </summary>
        IConnector[] _connectors;

        /// <summary>
        /// Maps each combo box item index to the connector shown at that index, so
        /// GetSelectedConnector can resolve the selection.
        /// </summary>
        readonly Dictionary<int, IConnector> _availableConnectors = new Dictionary<int, IConnector>();

        public CodePostAcquisitionDialog()
        {
            InitializeComponent();
        }

        public void AddCodes(string[] codes)
        {
            textBoxCodes.Text = string.Join(", ", codes);
        }

        public void AddAvailableConnectors(IConnector[] connectors)
        {
            _connectors = connectors;
        }

        public void AddAcquisitionPresets(AcquisitionPreset[] presets)
        {
            // A single root node holds the presets as children; selecting the root itself disables
            // acquisition unless a user preset has the same name.
            var presetNode = treeViewPresets.Nodes.Add(Resources.StringMatchingPresets);

            foreach (var preset in presets.OrderBy(p => p.Name))
            {
                var item = presetNode.Nodes.Add(preset.Name);
                item.ToolTipText = preset.Description;

                // When there is exactly one preset, it is selected at once, which raises
                // AfterSelect immediately.
                if (presets.Length == 1)
                {
                    treeViewPresets.SelectedNode = item;
                }
            }

            presetNode.Expand();
        }

        public AcquisitionPreset GetSelectedAcquisitionPreset()
        {
            // Matches by node text against UserPresets rather than the presets passed in; First
            // throws if no name matches.
            return AcquisitionPreset.UserPresets.First(p => p.Name == treeViewPresets.SelectedNode.Text);
        }

        public IConnector GetSelectedConnector()
        {
            // Throws if nothing is selected in the combo box (SelectedIndex -1).
            return _availableConnectors[comboBoxConnector.SelectedIndex];
        }

        void treeViewPresets_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var preset = AcquisitionPreset.UserPresets.FirstOrDefault(p => p.Name == e.Node.Text);

            if (preset == null)
            {
                textBoxPreset.Text = string.Empty;
                comboBoxConnector.SelectedIndex = -1;
                comboBoxConnector.Enabled = false;

                buttonAcquire.Enabled = false;
            }
            else
            {
                string defaultConnector;

                // Reads the stored default connector GUID for the preset's category; any other
                // category throws.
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

                comboBoxConnector.Items.Clear();
                _availableConnectors.Clear();

                foreach (var connector in _connectors.Where(c => c.AcquisitionCapabilities.Contains(preset.AssetCategory)))
                {
                    comboBoxConnector.Items.Add(connector.LongName);
                    _availableConnectors.Add(comboBoxConnector.Items.Count - 1, connector);

                    // For example, with three capable connectors and the default second, index 1
                    // is selected; if several match, the last one wins.
                    if (connector.Guid == defaultConnector)
                    {
                        comboBoxConnector.SelectedIndex = comboBoxConnector.Items.Count - 1;
                    }
                }

                if (comboBoxConnector.Items.Count > 0)
                {
                    // No connector matched the default, so the first capable connector is chosen.
                    if (comboBoxConnector.SelectedIndex == -1)
                    {
                        comboBoxConnector.SelectedIndex = 0;
                    }

                    comboBoxConnector.Enabled = true;
                }
                else
                {
                    Automator.Utility.MessageBox.Show(Resources.StringAcquisitionNotSupportedError, Resources.StringError, this);

                    // After the error, the unsupported preset is deselected; Acquire stays
                    // disabled below because there are no items.
                    treeViewPresets.SelectedNode = null;
                }

                textBoxPreset.Text = preset.Description;

                buttonAcquire.Enabled = comboBoxConnector.Items.Count > 0;
            }
        }
    }
}
