/*
 * Edits the link between application users and Active Directory user names, along with the domain
 * name and an auto-logon option, for a view model supplied through Bind. Bind fills the controls
 * from the view model, rebuilds the grid and then listens for property changes to keep the
 * controls in step. Domain name typing reaches the view model only after a one-second pause,
 * through a timer. Grid editing always lands on the Active Directory user column, and each
 * finished edit is written to the row object by reflection, validated and flagged as a change. The
 * import and clear actions call the view model and then rebuild the grid from its user list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Rallato.Controls;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Core.Misc;

using Pelnero.Common.Entities;

using Rallato.Security.UI;

using Brivino.Gui.Mvvm;

namespace Rallato.Security.UI
{
    public class ActiveDirectoryManageControl : UserControl
    {
        private IActiveDirectoryManageViewModel _viewModel;
        /// <summary>
        /// Debounce timer for the domain name box; it runs only between a keystroke and the end of
        /// the following one-second pause.
        /// </summary>
        private readonly Timer timer;

        private IContainer components;
        private SearchBar searchBar;
        private WelvavelControl welvavelControlUsers;
        private Button buttonImport;
        private CheckBox checkBoxAutoLogon;
        private Label labelUsers;
        private Label label1;
        private CueTextBox textBoxDomainName;
        private OLVColumn columnRscId;
        private OLVColumn columnName;
        private OLVColumn columnExternal;
        private OLVColumn columnIsAdmin;
        private OLVColumn columnErrorState;
        private OLVColumn columnTitle;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem clearSelectedToolStripMenuItem;
        private RallatoErrorProvider rallatoErrorProvider;
        private ImageList imageList1;

        public ActiveDirectoryManageControl()
        {
            InitializeComponent();
            // This has to come after InitializeComponent, because the column object does not exist
            // before that.
            SetErrorColumnUpForImageDisplay();
            welvavelControlUsers.UseTempTextBoxForCellEditting = false;
            timer = new Timer() { Interval = 1000, Enabled = false };
            timer.Tick += TimerElapsed;
        }

        /// <summary>
        /// Existing data bindings are cleared first so that a second Bind does not stack duplicate
        /// bindings on the same properties.
        /// </summary>
        public void Bind(IActiveDirectoryManageViewModel viewModel)
        {
            _viewModel = viewModel;

            checkBoxAutoLogon.DataBindings.Clear();
            welvavelControlUsers.DataBindings.Clear();

            checkBoxAutoLogon.Enabled = _viewModel.AutoLoginVisible;
            checkBoxAutoLogon.Visible = _viewModel.AutoLoginVisible;
            checkBoxAutoLogon.Checked = _viewModel.AutoLogon;
            // Enabled is first set from AutoLoginVisible and is then bound to CanEdit.
            checkBoxAutoLogon.DataBindings.Add(new Binding(nameof(checkBoxAutoLogon.Enabled), _viewModel, nameof(_viewModel.CanEdit)));

            // The text is assigned before the TextChanged handler is attached, so this initial
            // value does not start the debounce timer.
            textBoxDomainName.Text = _viewModel.DomainName;
            textBoxDomainName.TextChanged += TextBoxDomainName_TextChanged;

            welvavelControlUsers.DataBindings.Add(new Binding(nameof(welvavelControlUsers.Enabled), _viewModel, nameof(_viewModel.CanEdit)));

            Populate();

            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// The status column shows only an image. Its text is blanked, and the ErrorState value,
        /// cast to int, is the index into imageList1; for example, a value of 2 selects the image
        /// keyed "x.png".
        /// </summary>
        private void SetErrorColumnUpForImageDisplay()
        {
            columnErrorState.AspectGetter = x => ((User)x).ErrorState;
            columnErrorState.AspectToStringConverter = x => string.Empty;
            columnErrorState.ImageGetter = x => (int) ((User)x).ErrorState;
            columnErrorState.TextAlign = HorizontalAlignment.Center;
        }

        /// <summary>
        /// Stopping and then starting the timer restarts the 1000 ms interval. If three characters
        /// are typed 300 ms apart, the view model is updated once, 1000 ms after the last
        /// character.
        /// </summary>
        private void TextBoxDomainName_TextChanged(object sender, EventArgs e)
        {
            if (timer.Enabled)
            {
                timer.Stop();
            }
            timer.Start();
        }

        private void TimerElapsed(object sender, EventArgs e)
        {
            // The timer is stopped first so that each pause produces exactly one update.
            timer.Stop();
            _viewModel.DomainName = textBoxDomainName.Text;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(IActiveDirectoryManageViewModel.ErrorProviderMessage):
                    rallatoErrorProvider.SetError(labelUsers, _viewModel.ErrorProviderMessage);
                    break;
                case nameof(IActiveDirectoryManageViewModel.DomainError):
                    rallatoErrorProvider.SetError(textBoxDomainName, _viewModel.DomainError);
                    break;
                case nameof(IActiveDirectoryManageViewModel.DomainName):
                    // The comparison prevents redundant writes to the box. Setting the text would
                    // raise TextChanged and restart the debounce timer.
                    if (_viewModel.DomainName != textBoxDomainName.Text)
                    {
                        textBoxDomainName.Text = _viewModel.DomainName;
                    }
                    break;
                case nameof(IActiveDirectoryManageViewModel.AutoLogon):
                    // Setting Checked would raise CheckedChanged and write the value back to the
                    // view model, so the box is updated only when it differs.
                    if (_viewModel.AutoLogon != checkBoxAutoLogon.Checked)
                    {
                        checkBoxAutoLogon.Checked = _viewModel.AutoLogon;
                    }
                    break;
                case nameof(IActiveDirectoryManageViewModel.MessageBoxNotifyText):
                    // Blank or whitespace-only text shows no message box, so clearing the property
                    // is silent.
                    if (!string.IsNullOrWhiteSpace(_viewModel.MessageBoxNotifyText))
                    {
                        System.Windows.Forms.MessageBox.Show(_viewModel.MessageBoxNotifyText, "Pelnero Dental Systems.");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The grid is fully rebuilt from UserList each time and sorted by the first column, User
        /// ID.
        /// </summary>
        private void Populate()
        {
            welvavelControlUsers.ClearObjects();
            welvavelControlUsers.AddObjects(_viewModel.UserList);
            welvavelControlUsers.Sort(0);
            welvavelControlUsers.BuildList();
        }

        /// <summary>
        /// Populate follows the import because the import can change UserList.
        /// </summary>
        private void ButtonImport_Click(object sender, EventArgs e)
        {
            _viewModel.ImportConfiguration();
            Populate();
        }

        private void WelvavelControlUsers_SelectionChanged(object sender, EventArgs e)
        {
            // Selected becomes null when the grid reports no selected-object collection.
            _viewModel.Selected = welvavelControlUsers.SelectedObjects?.Cast<object>().ToList();
        }

        /// <summary>
        /// A double-click on any other column cancels that edit and opens the Active Directory user
        /// cell of the same row instead. That cell is edited in a plain TextBox limited to 200
        /// characters, and AutoDispose is turned off for it.
        /// </summary>
        private void WelvavelControlUsers_CellEditStarting(object sender, CellEditEventArgs e)
        {
            Control control = null;

            if (e is null)
            {
                return;
            }
            if (e.Column != columnExternal)
            {
                e.Cancel = true;
                welvavelControlUsers.EditSubItem(e.ListViewItem, welvavelControlUsers.Columns.IndexOf(columnExternal));
                return;
            }

            if (e.Column == columnExternal)
            {
                e.AutoDispose = false;
                control = new TextBox();
                ((TextBox)control).MaxLength = 200;
                control.Text = e.Value?.ToString() ?? string.Empty;
            }

            if (control is null)
            {
                e.Cancel = true;
                return;
            }

            control.Bounds = e.CellBounds;
            e.Control = control;
        }

        /// <summary>
        /// The edited value is written to the grid's selected object through the property named by
        /// the column's AspectName.
        /// </summary>
        private void WelvavelControlUsers_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e is null || e.Cancel || e.Column != columnExternal)
            {
                return;
            }

            var user = welvavelControlUsers.SelectedObject;
            if (user is null)
            {
                return;
            }

            PropertyInfo prop = user.GetType().GetProperty(e.Column.AspectName);
            prop?.SetValue(user, e.NewValue);

            _viewModel.ValidateUser(user);

            // Reading the value back means the cell shows whatever ValidateUser left in the
            // property, rather than the raw text that was typed.
            e.NewValue = user.GetType().GetProperty(e.Column.AspectName)?.GetValue(user);
            _viewModel.IsChanged = true;
        }

        private void ClearContextItemClick(object sender, EventArgs e)
        {
            _viewModel.ClearSelected();
            Populate();
        }

        /// <summary>
        /// The view model can refuse the new value. If AutoLogon still reads false after the
        /// assignment, the box is forced back to unchecked; for example, a user ticks the box, the
        /// view model keeps false, and the tick is removed.
        /// </summary>
        private void AutoLogon_CheckedChanged(object sender, EventArgs e)
        {
            _viewModel.AutoLogon = checkBoxAutoLogon.Checked;
            if (!_viewModel.AutoLogon)
            {
                checkBoxAutoLogon.Checked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            CellEditKeyEngine cellEditKeyEngine = new CellEditKeyEngine();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActiveDirectoryManageControl));
            this.searchBar = new SearchBar();
            this.welvavelControlUsers = new WelvavelControl();
            this.columnRscId = new OLVColumn();
            this.columnName = new OLVColumn();
            this.columnTitle = new OLVColumn();
            this.columnExternal = new OLVColumn();
            this.columnIsAdmin = new OLVColumn();
            this.columnErrorState = new OLVColumn();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.clearSelectedToolStripMenuItem = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.buttonImport = new Button();
            this.checkBoxAutoLogon = new CheckBox();
            this.labelUsers = new Label();
            this.label1 = new Label();
            this.textBoxDomainName = new CueTextBox();
            this.rallatoErrorProvider = new RallatoErrorProvider(this.components);
            ((ISupportInitialize)this.welvavelControlUsers).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((ISupportInitialize)this.rallatoErrorProvider).BeginInit();
            this.SuspendLayout();
            // 
            // searchBar
            // 
            this.searchBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.searchBar.BoundControl = this.welvavelControlUsers;
            this.searchBar.ClearSelectionOnSearch = true;
            this.searchBar.CueText = "Search";
            this.searchBar.Location = new Point(636, 24);
            this.searchBar.Margin = new Padding(6);
            this.searchBar.Name = "searchBar";
            this.searchBar.Size = new Size(151, 20);
            this.searchBar.TabIndex = 2;
            // 
            // welvavelControlUsers
            // 
            this.welvavelControlUsers.AllColumns.Add(this.columnRscId);
            this.welvavelControlUsers.AllColumns.Add(this.columnName);
            this.welvavelControlUsers.AllColumns.Add(this.columnTitle);
            this.welvavelControlUsers.AllColumns.Add(this.columnExternal);
            this.welvavelControlUsers.AllColumns.Add(this.columnIsAdmin);
            this.welvavelControlUsers.AllColumns.Add(this.columnErrorState);
            this.welvavelControlUsers.AlternateRowBackColor = Color.FromArgb(238, 248, 249);
            this.welvavelControlUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.welvavelControlUsers.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            this.welvavelControlUsers.CellEditEnterChangesRows = true;
            this.welvavelControlUsers.CellEditKeyEngine = cellEditKeyEngine;
            this.welvavelControlUsers.CheckBoxes = false;
            this.welvavelControlUsers.Columns.AddRange(new ColumnHeader[] {
                this.columnRscId,
                this.columnName,
                this.columnTitle,
                this.columnExternal,
                this.columnIsAdmin,
                this.columnErrorState});
            this.welvavelControlUsers.ContextMenuStrip = this.contextMenuStrip;
            this.welvavelControlUsers.FocusedItem = null;
            this.welvavelControlUsers.FullRowSelect = true;
            this.welvavelControlUsers.GrandTotalTextDefault = null;
            this.welvavelControlUsers.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.welvavelControlUsers.HighlightBackgroundColor = SystemColors.Highlight;
            this.welvavelControlUsers.HighlightForegroundColor = SystemColors.HighlightText;
            this.welvavelControlUsers.Location = new Point(13, 49);
            this.welvavelControlUsers.LowLevelScroll = new Point(0, 0);
            this.welvavelControlUsers.Margin = new Padding(6);
            this.welvavelControlUsers.MultiRowSelect = true;
            this.welvavelControlUsers.Name = "welvavelControlUsers";
            this.welvavelControlUsers.RowHeight = -1;
            this.welvavelControlUsers.ShowCommandMenuOnRightClick = true;
            this.welvavelControlUsers.ShowGroups = false;
            this.welvavelControlUsers.Size = new Size(774, 489);
            this.welvavelControlUsers.SmallImageList = this.imageList1;
            this.welvavelControlUsers.SubTotalTextDefault = null;
            this.welvavelControlUsers.TabIndex = 4;
            this.welvavelControlUsers.TileSize = new Size(0, 0);
            this.welvavelControlUsers.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
            this.welvavelControlUsers.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
            this.welvavelControlUsers.UseAlternatingBackColors = true;
            this.welvavelControlUsers.View = View.Details;
            this.welvavelControlUsers.CellEditFinishing += new CellEditEventHandler(this.WelvavelControlUsers_CellEditFinishing);
            this.welvavelControlUsers.CellEditStarting += new CellEditEventHandler(this.WelvavelControlUsers_CellEditStarting);
            this.welvavelControlUsers.SelectionChanged += new EventHandler(this.WelvavelControlUsers_SelectionChanged);
            // 
            // columnRscId
            // 
            this.columnRscId.AspectName = "ProviderId";
            this.columnRscId.Groupable = false;
            this.columnRscId.MinimumWidth = 3;
            this.columnRscId.Text = "User ID";
            // 
            // columnName
            // 
            this.columnName.AspectName = "Name_LFM";
            this.columnName.FillsFreeSpace = true;
            this.columnName.Groupable = false;
            this.columnName.MinimumWidth = 3;
            this.columnName.Text = "Name";
            this.columnName.Width = 395;
            // 
            // columnTitle
            // 
            this.columnTitle.AspectName = "Title";
            this.columnTitle.MinimumWidth = 3;
            this.columnTitle.Text = "Title";
            this.columnTitle.Width = 80;
            // 
            // columnExternal
            // 
            this.columnExternal.AspectName = "ExternalName";
            this.columnExternal.Groupable = false;
            this.columnExternal.MinimumWidth = 115;
            this.columnExternal.Text = "Active Directory User";
            this.columnExternal.Width = 115;
            // 
            // columnIsAdmin
            // 
            this.columnIsAdmin.AspectName = "IsAdmin";
            this.columnIsAdmin.MinimumWidth = 3;
            this.columnIsAdmin.Text = "Admin";
            // 
            // columnErrorState
            // 
            this.columnErrorState.AspectName = "";
            this.columnErrorState.ImageAspectName = "ErrorState";
            this.columnErrorState.MinimumWidth = 3;
            this.columnErrorState.Text = "Status";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.ImageScalingSize = new Size(32, 32);
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.clearSelectedToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new Size(187, 26);
            // 
            // clearSelectedToolStripMenuItem
            // 
            this.clearSelectedToolStripMenuItem.Name = "clearSelectedToolStripMenuItem";
            this.clearSelectedToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.C;
            this.clearSelectedToolStripMenuItem.Size = new Size(186, 22);
            this.clearSelectedToolStripMenuItem.Text = "C&lear Selected";
            this.clearSelectedToolStripMenuItem.Click += new EventHandler(this.ClearContextItemClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Transp.png");
            this.imageList1.Images.SetKeyName(1, "check.png");
            this.imageList1.Images.SetKeyName(2, "x.png");
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonImport.Location = new Point(13, 564);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new Size(143, 23);
            this.buttonImport.TabIndex = 6;
            this.buttonImport.Text = "&Import Configuration";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new EventHandler(this.ButtonImport_Click);
            // 
            // checkBoxAutoLogon
            // 
            this.checkBoxAutoLogon.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxAutoLogon.AutoSize = true;
            this.checkBoxAutoLogon.Location = new Point(13, 541);
            this.checkBoxAutoLogon.Name = "checkBoxAutoLogon";
            this.checkBoxAutoLogon.Size = new Size(281, 17);
            this.checkBoxAutoLogon.TabIndex = 5;
            this.checkBoxAutoLogon.Text = "&Automatically log into Pelnero with current System User";
            this.checkBoxAutoLogon.UseVisualStyleBackColor = true;
            this.checkBoxAutoLogon.CheckedChanged += new EventHandler(this.AutoLogon_CheckedChanged);
            // 
            // labelUsers
            // 
            this.labelUsers.AutoSize = true;
            this.labelUsers.Location = new Point(10, 31);
            this.labelUsers.Name = "labelUsers";
            this.labelUsers.Size = new Size(37, 13);
            this.labelUsers.TabIndex = 3;
            this.labelUsers.Text = "&Users:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Domain &Name:";
            // 
            // textBoxDomainName
            // 
            this.textBoxDomainName.CueText = "Enter Domain Name";
            this.textBoxDomainName.Location = new Point(92, 7);
            this.textBoxDomainName.Name = "textBoxDomainName";
            this.textBoxDomainName.Size = new Size(146, 20);
            this.textBoxDomainName.TabIndex = 1;
            // 
            // rallatoErrorProvider
            // 
            this.rallatoErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider.ContainerControl = this;
            this.rallatoErrorProvider.Icon = (Icon)resources.GetObject("rallatoErrorProvider.Icon");
            // 
            // ActiveDirectoryManageControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.searchBar);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.checkBoxAutoLogon);
            this.Controls.Add(this.labelUsers);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxDomainName);
            this.Controls.Add(this.welvavelControlUsers);
            this.MinimumSize = new Size(620, 460);
            this.Name = "ActiveDirectoryManageControl";
            this.Padding = new Padding(10);
            this.Size = new Size(800, 600);
            ((ISupportInitialize)this.welvavelControlUsers).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((ISupportInitialize)this.rallatoErrorProvider).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
