/*
 * Lets the user choose which sections a case presentation outline includes and in what order, and
 * saves that choice as a named theme. The form loads a CaseTemplateTheme into a checked list, one
 * CaseTemplateNode per row, and the checkbox state is the node's Include flag. Edits and
 * reordering mark the theme as modified, and GetThemeFromDialog rebuilds a theme from the list's
 * current order. The image flag passed in picks between a nine-row outline and a seven-row
 * outline, which lacks the two patient-image rows. A separate print-prompt checkbox is read from
 * and written to the app settings, not the theme.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.SettingsEngine.Themes;
using Infragistics.Win.Misc;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for CaseTemplateLayoutsForm.
	/// </summary>
    [Obsolete("This should be remapped to use the newer theme manager")]
    public class CaseTemplateLayoutsForm : ThemeFormBase
	{
        /// <summary>
        /// Tracks unsaved edits in this dialog: edits and moves set it, and ApplyThemeToDialog and
        /// SaveThemeButton_Click clear it.
        /// </summary>
        private bool modified = false;
        /// <summary>
        /// Chooses the nine-row outline when true and the seven-row outline when false, both for
        /// the built-in default and for rebuilding a stored one.
        /// </summary>
        private bool imageIsInitialized;
        private IContainer components;
        private UltraButton moveDownButton;
        private UltraButton moveUpButton;
        private Label label1;
        private CheckedListBox checkedListBox1;
        private UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor PrintCheckBox;
        private Label label2;
        public CaseTemplateLayoutsForm(
            string userId, bool imageInitialized, CaseTemplateThemeManager cttm)
            : base("PresCaseTempl", typeof(CaseTemplateTheme), cttm, Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlavorTempl)
		{
            // Must be set before GetStartupTheme runs, because that method builds the default
            // theme from this flag; InitializeComponent must run before ApplyThemeToDialog, which
            // fills checkedListBox1.
            imageIsInitialized = imageInitialized;
            InitializeComponent();
            DoExtraContructionStuff();
            ApplyThemeToDialog(GetStartupTheme());
        }

        public override Rallato.Common.Interfaces.Settings.ITheme GetStartupTheme()
        {
            // Searches stored themes for "Standard Outline" and returns the first match; if none
            // exists, it creates one sized by the image flag, adds it, and returns the manager's
            // first theme, or null if the list is still empty.
            var themeManager = new ThemeManager("PresCaseTempl", typeof(CaseTemplateTheme), Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlavorCaseTempl);
            foreach (Rallato.Common.Interfaces.Settings.ITheme one in themeManager.Themes)
            {
                if (one.ThemeName == "Standard Outline")
                    return one;
            }
            var defaultTheme = new CaseTemplateTheme(imageIsInitialized);
            defaultTheme.ThemeName = "Standard Outline";
            defaultTheme.ThemeType = Rallato.Common.Interfaces.Settings.EThemeType.DefaultTheme;
            themeManager.AddTheme(true, defaultTheme);
            return themeManager.Themes.Length == 0 ? null : themeManager.Themes[0];
        }
        
		/// <summary>
		/// Copies a theme into the list; for "Standard Outline" it first rebuilds the node list
		/// whenever the node count disagrees with the image flag.
		/// </summary>
		protected override void ApplyThemeToDialog(Rallato.Common.Interfaces.Settings.ITheme theme)
        {
            if (theme.ThemeName == "Standard Outline")
            {
                CaseTemplateTheme ct = (CaseTemplateTheme)theme;
                // Example: with no image support and a stored outline of 9 nodes, the nodes are
                // cleared and the 7-row list is added; a count other than 9 or 7 leaves the nodes
                // as stored.
                if ( (ct.TemplateItems.Nodes.Count == 9 && !imageIsInitialized) || (ct.TemplateItems.Nodes.Count == 7 && imageIsInitialized))
                {
                    ct.TemplateItems.Nodes.Clear();
                    ct.ImageIsInstalled = imageIsInitialized;
                    if (imageIsInitialized)
                    {
                        ct.TemplateItems.Nodes.AddRange(new CaseTemplateNode[]
                        {
                            new CaseTemplateNode("Patient Chart(Charting View)", true),
                            new CaseTemplateNode("Patient Chart(Arch View)", false),
                            new CaseTemplateNode("Patient Chart(Model View)", false),
                            new CaseTemplateNode("Patient Images - Most Recent Exam", false),
                            new CaseTemplateNode("Patient Images - Affected Teeth in Case", false),
                            new CaseTemplateNode("Patient Education Topic(s)", true),
                            new CaseTemplateNode("Insurance Benefit Information", false),
                            new CaseTemplateNode("Case Detail", true),
                            new CaseTemplateNode("Informed Consent Form(s)", true)
                        });
                    }
                    else
                    {
                        ct.TemplateItems.Nodes.AddRange(new CaseTemplateNode[]
                        {
                            new CaseTemplateNode("Patient Chart(Charting View)", true),
                            new CaseTemplateNode("Patient Chart(Arch View)", false),
                            new CaseTemplateNode("Patient Chart(Model View)", false),
                            new CaseTemplateNode("Patient Education Topic(s)", true),
                            new CaseTemplateNode("Insurance Benefit Information", false),
                            new CaseTemplateNode("Case Detail", true),
                            new CaseTemplateNode("Informed Consent Form(s)", true)
                        });
                    }
                }
            }
			// This cast throws InvalidCastException for any theme that is not a CaseTemplateTheme,
			// so only themes of that type may reach this method.
			CaseTemplateTheme templatelayout = (CaseTemplateTheme)theme;
            templatelayout.ImageIsInstalled = imageIsInitialized;
            checkedListBox1.Items.Clear();
            // The handler is detached while rows are loaded, so that any ItemCheck raised by
            // loading neither marks the theme modified nor sets the modified flag.
            checkedListBox1.ItemCheck -= new ItemCheckEventHandler(checkedListBox1_ItemCheck);
            // Rows are added in node order, and each row's checkbox starts from that node's
            // Include value.
            foreach (CaseTemplateNode one in templatelayout.TemplateItems.Nodes)
                checkedListBox1.Items.Add(one, one.Include);
            PrintCheckBox.Checked = GetPrintCheckboxValue();
            checkedListBox1.ItemCheck += new ItemCheckEventHandler(checkedListBox1_ItemCheck);
			modified = false;
		}

        /// <summary>
        /// Stores the print prompt under General/PrintCaseUponExit as 1 or 0; any exception from
        /// the write is swallowed, so closing goes on.
        /// </summary>
        private void SetPrintCheckboxValue(bool showValue)
        {
            try
            {
                Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "PrintCaseUponExit", showValue ? 1 : 0);
            }
            catch { }
        }

        private bool GetPrintCheckboxValue()
        {
            // Only a stored value of exactly 1 gives true; a missing setting defaults to 0, which
            // gives false.
            return (Rallato.Shared.Nondb.RegFuncs.GetAppSettingsInt("General", "PrintCaseUponExit", 0) == 1);
        }

		/// <summary>
		/// Builds a new theme rather than editing the given one: a list of 9 rows selects the
		/// image-enabled node set, and any other count selects the 7-node set.
		/// </summary>
		protected override void GetThemeFromDialog(ref Rallato.Common.Interfaces.Settings.ITheme theme)
        {
            bool init = false;
            if (checkedListBox1.Items.Count == 9)
                init = true;

            CaseTemplateTheme noTabTemplate = new CaseTemplateTheme(init);
            checkedListBox1.ItemCheck -= new ItemCheckEventHandler(checkedListBox1_ItemCheck);
            // Overwrites each node by position, so the list order becomes the node order; for
            // example, a row moved to index 2 lands in Nodes[2] with its text and checked state.
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                // The row text comes from CaseTemplateNode.ToString, which returns Description.
                noTabTemplate.TemplateItems.Nodes[i].Description = checkedListBox1.Items[i].ToString();
                noTabTemplate.TemplateItems.Nodes[i].Include = checkedListBox1.GetItemCheckState(i) == CheckState.Checked;
            }
            checkedListBox1.ItemCheck += new ItemCheckEventHandler(checkedListBox1_ItemCheck);
            // Marking the result Modified is what Form_Closing checks before prompting to save.
            noTabTemplate.ThemeType = Rallato.Common.Interfaces.Settings.EThemeType.Modified;
            theme = noTabTemplate;
		}

        /// <summary>
        /// ItemCheck is raised before the checkbox state changes, so the work is deferred with
        /// BeginInvoke to run after the list has updated.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                // Updates the selected row's node, not the row at e.Index, with the new check
                // state taken from e.
                CaseTemplateNode node = checkedListBox1.SelectedItem as CaseTemplateNode;
                if (node != null)
                    node.Include = e.NewValue == CheckState.Checked ? true : false;
                // First row disables Move Up, last row disables Move Down, and any other row
                // enables both.
                if (checkedListBox1.SelectedIndex == 0)
                {
                    moveUpButton.Enabled = false;
                    moveDownButton.Enabled = true;
                }
                else if (checkedListBox1.SelectedIndex == checkedListBox1.Items.Count - 1)
                {
                    moveUpButton.Enabled = true;
                    moveDownButton.Enabled = false;
                }
                else
                {
                    moveDownButton.Enabled = true;
                    moveUpButton.Enabled = true;
                }
                SetThemeModifiedBit();
                if (!modified)
                    modified = true;
            });

        }

		/// <summary>
		/// Moves the selected row up one place; at index 0, or with nothing selected, nothing
		/// happens and the theme is not marked modified.
		/// </summary>
		private void MoveUpClick(object sender, EventArgs e)
		{
			if (checkedListBox1.SelectedItem != null )
			{
				int index = checkedListBox1.SelectedIndex;
				object temp = checkedListBox1.SelectedItem;
				// The checked state is saved first because removing the row drops it;
				// SetItemChecked restores it at the new index.
				bool x = checkedListBox1.GetItemChecked(index);
				if (index != 0)
				{
					checkedListBox1.Items.RemoveAt(index);
					// The pre-decrement moves the row one place, for example from index 3 to index
					// 2, and the same index is then selected.
					checkedListBox1.Items.Insert(--index, temp);
					checkedListBox1.SelectedIndex = index;
					checkedListBox1.SetItemChecked(index, x);
                    if (checkedListBox1.SelectedIndex == 0)
                    {
                        moveUpButton.Enabled = false;
                        moveDownButton.Enabled = true;
                    }
                    else if (checkedListBox1.SelectedIndex == checkedListBox1.Items.Count - 1)
                    {
                        moveUpButton.Enabled = true;
                        moveDownButton.Enabled = false;
                    }
                    else
                    {
                        moveDownButton.Enabled = true;
                        moveUpButton.Enabled = true;
                    }
                    // SetThemeModifiedBit comes from the base class, and the local flag records
                    // the change as well.
                    SetThemeModifiedBit();
                    if (!modified)
                        modified = true;
				}
			}
		}

		/// <summary>
		/// Moves the selected row down one place; the last row, or no selection, leaves everything
		/// unchanged.
		/// </summary>
		private void MoveDownClick(object sender, EventArgs e)
		{
			if (checkedListBox1.SelectedItem != null)
			{
				int index = checkedListBox1.SelectedIndex;
				object temp = checkedListBox1.SelectedItem;
				bool x = checkedListBox1.GetItemChecked(index);
				if (index != checkedListBox1.Items.Count - 1)
				{
					checkedListBox1.Items.RemoveAt(index);
					// The pre-increment reinserts the row one place lower, for example from index
					// 3 to index 4, after the removal has shifted later rows up.
					checkedListBox1.Items.Insert(++index, temp);
					checkedListBox1.SelectedIndex = index;
					checkedListBox1.SetItemChecked(index, x);
                    if (checkedListBox1.SelectedIndex == 0)
                    {
                        moveUpButton.Enabled = false;
                        moveDownButton.Enabled = true;
                    }
                    else if (checkedListBox1.SelectedIndex == checkedListBox1.Items.Count - 1)
                    {
                        moveUpButton.Enabled = true;
                        moveDownButton.Enabled = false;
                    }
                    else
                    {
                        moveDownButton.Enabled = true;
                        moveUpButton.Enabled = true;
                    }
                    SetThemeModifiedBit();
                    if (!modified)
                        modified = true;
				}
			}
		}

		/// <summary>
		/// When the theme selected in the combo box is marked Modified, the user is asked to save,
		/// and choosing Cancel keeps the form open.
		/// </summary>
		private void Form_Closing(object sender, FormClosingEventArgs e)
		{
            Rallato.Common.Interfaces.Settings.ITheme cttheme = themeComboBox.SelectedItem as Rallato.Common.Interfaces.Settings.ITheme;
			if (cttheme.ThemeType == Rallato.Common.Interfaces.Settings.EThemeType.Modified)
			{
				if (PromptToSave() == DialogResult.Cancel)
					e.Cancel = true;
			}
            // The print-prompt setting is written only when the close actually proceeds, so a
            // cancelled close saves nothing.
            if (!e.Cancel)
            {
                SetPrintCheckboxValue(PrintCheckBox.Checked);
            }
        }

        private void SaveThemeButton_Click(object sender, EventArgs e)
        {
            saveThemeButton.PerformClick();
            modified = false;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.moveDownButton = new Infragistics.Win.Misc.UltraButton();
            this.moveUpButton = new Infragistics.Win.Misc.UltraButton();
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.PrintCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveReserveButton
            // 
            this.saveReserveButton.Location = new System.Drawing.Point(376, 3);
            // 
            // manageReserveButton
            // 
            this.manageReserveButton.Location = new System.Drawing.Point(424, 3);
            // 
            // saveThemeButton
            // 
            this.saveThemeButton.Location = new System.Drawing.Point(363, 54);
            this.saveThemeButton.Size = new System.Drawing.Size(105, 23);
            this.saveThemeButton.Text = "&Save Outline";
            this.saveThemeButton.Click += new System.EventHandler(this.SaveThemeButton_Click);
            // 
            // manageThemeButton
            // 
            this.manageThemeButton.Location = new System.Drawing.Point(363, 80);
            this.manageThemeButton.Size = new System.Drawing.Size(105, 23);
            this.manageThemeButton.Text = "&Manage Outlines";
            // 
            // cancelButton
            // 
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new System.Drawing.Point(288, 339);
            this.cancelButton.Size = new System.Drawing.Size(69, 23);
            this.cancelButton.Visible = false;
            // 
            // themeComboBox
            // 
            this.themeComboBox.Location = new System.Drawing.Point(127, 54);
            this.themeComboBox.Size = new System.Drawing.Size(230, 21);
            // 
            // themesLabel
            // 
            this.themesLabel.Location = new System.Drawing.Point(20, 54);
            this.themesLabel.Size = new System.Drawing.Size(95, 13);
            this.themesLabel.Text = "&Outline Templates:";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(372, 323);
            this.OKButton.Size = new System.Drawing.Size(105, 23);
            this.OKButton.Text = "Close";
            // 
            // moveDownButton
            // 
            this.moveDownButton.Location = new System.Drawing.Point(366, 159);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(102, 23);
            this.moveDownButton.TabIndex = 30;
            this.moveDownButton.Text = "Move &Down";
            this.moveDownButton.Click += new System.EventHandler(this.MoveDownClick);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Location = new System.Drawing.Point(366, 130);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(102, 23);
            this.moveUpButton.TabIndex = 29;
            this.moveUpButton.Text = "Move &Up";
            this.moveUpButton.Click += new System.EventHandler(this.MoveUpClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 28;
            this.label1.Text = "&Content && sequence";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(23, 130);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(337, 169);
            this.checkedListBox1.TabIndex = 27;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(6, 29);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(474, 288);
            this.ultraGroupBox1.TabIndex = 31;
            this.ultraGroupBox1.Text = "Case Presentation Outlines";
            // 
            // PrintCheckBox
            // 
            this.PrintCheckBox.Location = new System.Drawing.Point(23, 326);
            this.PrintCheckBox.Name = "PrintCheckBox";
            this.PrintCheckBox.Size = new System.Drawing.Size(236, 20);
            this.PrintCheckBox.TabIndex = 0;
            this.PrintCheckBox.Text = "&Prompt User to Print Selected Case";
            this.PrintCheckBox.UseMnemonics = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(325, 13);
            this.label2.TabIndex = 32;
            this.label2.Text = "Setup default content and sequence for Case Presentation Outlines";
            // 
            // CaseTemplateLayoutsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 361);
            this.Controls.Add(this.PrintCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.moveDownButton);
            this.Controls.Add(this.moveUpButton);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "CaseTemplateLayoutsForm";
            this.Text = "Case Presentation Outline Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.Controls.SetChildIndex(this.saveReserveButton, 0);
            this.Controls.SetChildIndex(this.manageReserveButton, 0);
            this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
            this.Controls.SetChildIndex(this.checkedListBox1, 0);
            this.Controls.SetChildIndex(this.saveThemeButton, 0);
            this.Controls.SetChildIndex(this.manageThemeButton, 0);
            this.Controls.SetChildIndex(this.themesLabel, 0);
            this.Controls.SetChildIndex(this.moveUpButton, 0);
            this.Controls.SetChildIndex(this.moveDownButton, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.themeComboBox, 0);
            this.Controls.SetChildIndex(this.PrintCheckBox, 0);
            this.Controls.SetChildIndex(this.OKButton, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}

	[Serializable]
    [Rallato.XMLEngine.XMLDocument("Theme")]
    public class CaseTemplateTheme : Rallato.Common.Interfaces.Settings.ITheme
    {
        [Rallato.XMLEngine.XMLSingleNode("ThemeName")]
        public string ThemeName { get; set; } = string.Empty;
        /// <summary>
        /// Static, so every CaseTemplateTheme instance shares one value, and the last constructor
        /// call or property set wins.
        /// </summary>
        private static bool imageIsInstalled;

        /// <summary>
        /// Builds the full nine-row outline named "Standard Outline" of type StandardTheme,
        /// whatever the image flag holds.
        /// </summary>
        public CaseTemplateTheme()
        {
            ThemeName = "Standard Outline";

            TemplateItems = new CaseTemplateCollection();
            TemplateItems.Nodes.AddRange(new CaseTemplateNode[]
                {
                    new CaseTemplateNode("Patient Chart(Charting View)", true),
                    new CaseTemplateNode("Patient Chart(Arch View)", false),
                    new CaseTemplateNode("Patient Chart(Model View)", false),
                    new CaseTemplateNode("Patient Images - Most Recent Exam", false),
                    new CaseTemplateNode("Patient Images - Affected Teeth in Case", false),
                    new CaseTemplateNode("Patient Education Topic(s)", true),
                    new CaseTemplateNode("Insurance Benefit Information", false),
                    new CaseTemplateNode("Case Detail", true),
                    new CaseTemplateNode("Informed Consent Form(s)", true)
                });
            ThemeType = Rallato.Common.Interfaces.Settings.EThemeType.StandardTheme;
        }

        /// <summary>
        /// Sets the shared image flag and builds the matching node list; ThemeName stays empty and
        /// ThemeType keeps its default value.
        /// </summary>
        public CaseTemplateTheme(bool imageInstalled)
        {
            imageIsInstalled = imageInstalled;
            TemplateItems = new CaseTemplateCollection(imageIsInstalled);
        }

        [Rallato.XMLEngine.XMLSingleNode("ThemeType")]
        public Rallato.Common.Interfaces.Settings.EThemeType ThemeType { get; set; }

        [Rallato.XMLEngine.XMLSingleNode("TemplateItems")]
        public CaseTemplateCollection TemplateItems { get; set; }
        /// <summary>
        /// Reads and writes the static field, so setting this property on one theme changes it for
        /// all of them.
        /// </summary>
        public bool ImageIsInstalled
        {
            get { return imageIsInstalled; }
            set { imageIsInstalled = value; }
        }
    }

    [Serializable]
    [Rallato.XMLEngine.XMLDocument("Nodes")]
    public class CaseTemplateCollection
    {
        [Rallato.XMLEngine.XMLList("NodeList")]
        public List<CaseTemplateNode> Nodes { get; set; } = new List<CaseTemplateNode>();

        private bool imageIsInstalled;
        /// <summary>
        /// Leaves Nodes empty; only the flag-taking constructor fills it.
        /// </summary>
        public CaseTemplateCollection()
        {
        }

        /// <summary>
        /// With the flag set, Nodes gets 9 entries, with the two patient-image rows at indexes 3
        /// and 4; without it, Nodes gets the 7 others in the same order.
        /// </summary>
        public CaseTemplateCollection(bool imageInstalled)
        {
            imageIsInstalled = imageInstalled;
            Nodes.Clear();
            if (imageIsInstalled)
            {
                Nodes.AddRange(new CaseTemplateNode[]
                {
                    new CaseTemplateNode("Patient Chart(Charting View)", true),
                    new CaseTemplateNode("Patient Chart(Arch View)", false),
                    new CaseTemplateNode("Patient Chart(Model View)", false),
                    new CaseTemplateNode("Patient Images - Most Recent Exam", false),
                    new CaseTemplateNode("Patient Images - Affected Teeth in Case", false),
                    new CaseTemplateNode("Patient Education Topic(s)", true),
                    new CaseTemplateNode("Insurance Benefit Information", false),
                    new CaseTemplateNode("Case Detail", true),
                    new CaseTemplateNode("Informed Consent Form(s)", true)
                });
            }
            else
            {
                Nodes.AddRange(new CaseTemplateNode[]
                {
                    new CaseTemplateNode("Patient Chart(Charting View)", true),
                    new CaseTemplateNode("Patient Chart(Arch View)", false),
                    new CaseTemplateNode("Patient Chart(Model View)", false),
                    new CaseTemplateNode("Patient Education Topic(s)", true),
                    new CaseTemplateNode("Insurance Benefit Information", false),
                    new CaseTemplateNode("Case Detail", true),
                    new CaseTemplateNode("Informed Consent Form(s)", true)
                });
            }
        }
    }

    [Serializable]
    [Rallato.XMLEngine.XMLDocument("PresenterItem")]
    public class CaseTemplateNode
    {
        [Rallato.XMLEngine.XMLSingleNode("Desc")]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Include is the node's default checked state in the outline list.
        /// </summary>
        public CaseTemplateNode(string description, bool include)
        {
            Description = description;
            Include = include;
        }

        public CaseTemplateNode()
        {
        }

        [Rallato.XMLEngine.XMLSingleNode("Include")]
        public bool Include { get; set; }

        /// <summary>
        /// CheckedListBox shows this text for each row, and GetThemeFromDialog reads it back as the
        /// node's Description.
        /// </summary>
        public override string ToString()
        {
            string s = this.Description;
            return s;
        }
    }

    public class CaseTemplateThemeManager : Rallato.Common.Interfaces.Settings.ISettingsManager
    {
        /// <summary>
        /// Created on first use of TheInstance and then reused for every later call.
        /// </summary>
        private static CaseTemplateThemeManager _instance = null;

        public static CaseTemplateThemeManager TheInstance
        {
            get
            {
                if (_instance == null)
                    _instance = new CaseTemplateThemeManager();
                return _instance;
            }
        }

        private CaseTemplateTheme _currentTheme;

        public Rallato.Common.Interfaces.Settings.ITheme CurrentTheme
        {
            get
            {
                return _currentTheme;
            }
            set
            {
                // The cast throws InvalidCastException for any theme that is not a
                // CaseTemplateTheme.
                _currentTheme = (CaseTemplateTheme)value;
            }
        }

        /// <summary>
        /// Always returns a fresh nine-row outline from the parameterless constructor, independent
        /// of any image flag.
        /// </summary>
        public Rallato.Common.Interfaces.Settings.ITheme GetDefaultTheme()
        {
            CaseTemplateTheme theme = new CaseTemplateTheme();
            theme.ThemeType = Rallato.Common.Interfaces.Settings.EThemeType.StandardTheme;
            return theme;
        }

        public string GetDefaultThemeName()
        {
            // Matches the name that the form searches for and treats specially when rebuilding the
            // outline.
            return "Standard Outline";
        }
    }
}
