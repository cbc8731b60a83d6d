using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls.Welvavel;
using EventHandler = System.EventHandler;

namespace Rallato.Controls.Core.List
{
    public class TwoListControl : UserControlView
    {
        private IContainer components;
        private TableLayoutPanel _gridsTableLayoutPanel;
        private Label _leftCaptionLabel;
        private SearchBar _leftSearchBar;
        private WelvavelControl _leftList;
        private Button _moveLeftButton;
        private SearchBar _rightSearchBar;
        private WelvavelControl _rightList;
        private Button _moveAllRightButton;
        private Button _moveRightButton;
        private Button _moveAllLeftButton;
        private Label _rightCaptionLabel;
        private ToolTip _moveButtonsToolTip;

        /// <summary>
        /// The event starts with an empty delegate, so it can be raised without a null check even
        /// when the host attaches no handler.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Move")]
        [Description("Can be used to identify if an item can be moved.")]
        public event EventHandler<CanMoveItemEventArgs> CanMoveItem =
            (c, e) => { };

        /// <summary>
        /// Also starts with an empty delegate. It is raised before CanMoveItem runs for any item in
        /// the batch.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Move")]
        [Description("Occurs when items is ready to move but before CanMove event executed for each item.")]
        public event EventHandler<MoveItemsEventArgs> MoveItems =
            (c, e) => { };

        public TwoListControl()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Inner Controls")]
        [Description("Left WelvavelControl")]
        public WelvavelControl LeftList
        {
            get { return _leftList; }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Inner Controls")]
        [Description("Right WelvavelControl")]
        public WelvavelControl RightList
        {
            get { return _rightList; }
        }

        #region Appearance

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        [Description("Caption of the left list.")]
        [Category("Appearance")]
        public virtual string LeftCaption
        {
            get { return _leftCaptionLabel.Text; }
            set { _leftCaptionLabel.Text = value; }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("")]
        [Description("Caption of the right list.")]
        [Category("Appearance")]
        public virtual string RightCaption
        {
            get { return _rightCaptionLabel.Text; }
            set { _rightCaptionLabel.Text = value; }
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("Move Left")]
        [Description("Tooltip Text for Move Left button")]
        [Category("Appearance")]
        public virtual string MoveLeftToolTip
        {
            get { return _moveButtonsToolTip.GetToolTip(_moveLeftButton); }
            set { _moveButtonsToolTip.SetToolTip(_moveLeftButton, value); }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("Move All Left")]
        [Description("Tooltip Text for Move All Left button")]
        [Category("Appearance")]
        public virtual string MoveAllLeftToolTip
        {
            get { return _moveButtonsToolTip.GetToolTip(_moveAllLeftButton); }
            set { _moveButtonsToolTip.SetToolTip(_moveAllLeftButton, value); }
        }
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("Move Right")]
        [Description("Tooltip Text for Move Right button")]
        [Category("Appearance")]
        public virtual string MoveRightToolTip
        {
            get { return _moveButtonsToolTip.GetToolTip(_moveRightButton); }
            set { _moveButtonsToolTip.SetToolTip(_moveRightButton, value); }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("Move All Right")]
        [Description("Tooltip Text for Move All Right button")]
        [Category("Appearance")]
        public virtual string MoveAllRightToolTip
        {
            get { return _moveButtonsToolTip.GetToolTip(_moveAllRightButton); }
            set { _moveButtonsToolTip.SetToolTip(_moveAllRightButton, value); }
        }
        #endregion

        /// <summary>
        /// ItemsChanged does not fire when items are set directly, so the move-all buttons need
        /// their first state set here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // times when we explicitly set the items does not trigger our events so we need to establish the initial button state
            UpdateMoveAllLeftButtonState();
            UpdateMoveAllRightButtonState();
        }
        
        /// <summary>
        /// Any change to the right list's items or selection refreshes the two buttons that move
        /// items leftward.
        /// </summary>
        private void OnRightListItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            UpdateMoveLeftButtonState();
            UpdateMoveAllLeftButtonState();
        }

        /// <summary>
        /// Any change to the left list's items or selection refreshes the two buttons that move
        /// items rightward.
        /// </summary>
        private void OnLeftListItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            UpdateMoveRightButtonState();
            UpdateMoveAllRightButtonState();
        }

        private void OnLeftListSelectionChanged(object sender, EventArgs e)
        {
            UpdateMoveRightButtonState();
            UpdateMoveAllRightButtonState();
        }

        private void OnRightListSelectionChanged(object sender, EventArgs e)
        {
            UpdateMoveLeftButtonState();
            UpdateMoveAllLeftButtonState();
        }

        private void OnMoveRightButtonClick(object sender, EventArgs e)
        {
            MoveSelected(_leftList, _rightList, false);
        }

        private void OnMoveLeftButtonClick(object sender, EventArgs e)
        {
            MoveSelected(_rightList, _leftList, false);
        }

        private void OnMoveAllRightButtonClick(object sender, EventArgs e)
        {
            MoveSelected(_leftList, _rightList, true);
        }
               
        private void OnMoveAllLeftButtonClick(object sender, EventArgs e)
        {
            MoveSelected(_rightList, _leftList, true);
        }

        protected virtual void OnMoveItems(MoveItemsEventArgs e)
        {
            MoveItems(this, e);
        }

        /// <summary>
        /// An item may move unless a CanMoveItem handler sets Handled and leaves CanMove false. If
        /// no handler sets Handled, every item moves.
        /// </summary>
        protected virtual bool CanMove(object item, WelvavelControl sourceList, WelvavelControl destinationList)
        {
            var evArgs = new CanMoveItemEventArgs(item, sourceList, destinationList);

            CanMoveItem(this, evArgs);

            // Handled false means no handler decided, which allows the move. CanMove is only read
            // once Handled is true.
            return evArgs.Handled == false || evArgs.CanMove;
        }

        /// <summary>
        /// Moves items from sourceList to destinationList: every item when moveAll is true,
        /// otherwise only the selected ones. An empty selection still raises MoveItems, with an
        /// empty list.
        /// </summary>
        protected virtual void MoveSelected(WelvavelControl sourceList, WelvavelControl destinationList, bool moveAll)
        {
            // The list is copied with ToList so that removing objects from sourceList later does
            // not change the sequence being checked.
            var items = moveAll ? sourceList.Objects.OfType<object>().ToList() : sourceList.SelectedObjects.OfType<object>().ToList();

            // MoveItems is raised once for the whole batch before any CanMoveItem call, so a
            // handler can prepare state that the per-item checks then read.
            OnMoveItems(new MoveItemsEventArgs(items, moveAll));

            // ToList forces CanMoveItem to run exactly once per item, here, before anything is
            // removed. A deferred query would run the checks again during RemoveObjects and
            // AddObjects.
            var movedItems = items.Where(t => CanMove(t, sourceList, destinationList)).ToList();

            // Removal comes before adding, and both lists get the same filtered set. An item the
            // host vetoes therefore stays only in sourceList.
            sourceList.RemoveObjects(movedItems);            
            destinationList.AddObjects(movedItems);

            // Both lists are re-sorted, so moved items take their sorted place instead of sitting
            // at the end of destinationList.
            sourceList.Sort();
            destinationList.Sort();
        }
        
        /// <summary>
        /// Objects is checked for null first, so a list that has never been filled disables the
        /// button instead of failing.
        /// </summary>
        private void UpdateMoveAllRightButtonState()
        {
            _moveAllRightButton.Enabled = _leftList.Objects != null && _leftList.GetObjectCount() > 0;
        }
        
        private void UpdateMoveAllLeftButtonState()
        {
            _moveAllLeftButton.Enabled = _rightList.Objects != null && _rightList.GetObjectCount() > 0;
        }

        /// <summary>
        /// The single-move buttons start disabled in InitializeComponent. After that, only
        /// selection and item changes enable them.
        /// </summary>
        private void UpdateMoveRightButtonState()
        {
            _moveRightButton.Enabled = _leftList.SelectedObjects.Count > 0;
        }

        private void UpdateMoveLeftButtonState()
        {
            _moveLeftButton.Enabled = _rightList.SelectedObjects.Count > 0;
        }

        #region Component Designer Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CellEditKeyEngine cellEditKeyEngine1 = new CellEditKeyEngine();
            CellEditKeyEngine cellEditKeyEngine2 = new CellEditKeyEngine();
            this._gridsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._leftCaptionLabel = new System.Windows.Forms.Label();
            this._leftSearchBar = new Rallato.Controls.Welvavel.SearchBar();
            this._leftList = new Rallato.Controls.Welvavel.WelvavelControl();
            this._moveLeftButton = new System.Windows.Forms.Button();
            this._rightSearchBar = new Rallato.Controls.Welvavel.SearchBar();
            this._rightList = new Rallato.Controls.Welvavel.WelvavelControl();
            this._moveAllRightButton = new System.Windows.Forms.Button();
            this._moveRightButton = new System.Windows.Forms.Button();
            this._moveAllLeftButton = new System.Windows.Forms.Button();
            this._rightCaptionLabel = new System.Windows.Forms.Label();
            this._moveButtonsToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._gridsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._leftList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightList)).BeginInit();
            this.SuspendLayout();
            // 
            // _gridsTableLayoutPanel
            // 
            this._gridsTableLayoutPanel.ColumnCount = 5;
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._gridsTableLayoutPanel.Controls.Add(this._leftCaptionLabel, 0, 0);
            this._gridsTableLayoutPanel.Controls.Add(this._leftSearchBar, 1, 0);
            this._gridsTableLayoutPanel.Controls.Add(this._moveLeftButton, 2, 4);
            this._gridsTableLayoutPanel.Controls.Add(this._rightSearchBar, 4, 0);
            this._gridsTableLayoutPanel.Controls.Add(this._moveAllRightButton, 2, 3);
            this._gridsTableLayoutPanel.Controls.Add(this._moveRightButton, 2, 2);
            this._gridsTableLayoutPanel.Controls.Add(this._rightList, 3, 1);
            this._gridsTableLayoutPanel.Controls.Add(this._moveAllLeftButton, 2, 5);
            this._gridsTableLayoutPanel.Controls.Add(this._leftList, 0, 1);
            this._gridsTableLayoutPanel.Controls.Add(this._rightCaptionLabel, 3, 0);
            this._gridsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._gridsTableLayoutPanel.Name = "_gridsTableLayoutPanel";
            this._gridsTableLayoutPanel.RowCount = 7;
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this._gridsTableLayoutPanel.Size = new System.Drawing.Size(535, 496);
            this._gridsTableLayoutPanel.TabIndex = 0;
            // 
            // _leftCaptionLabel
            // 
            this._leftCaptionLabel.AutoSize = true;
            this._leftCaptionLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._leftCaptionLabel.Location = new System.Drawing.Point(0, 5);
            this._leftCaptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 5);
            this._leftCaptionLabel.Name = "_leftCaptionLabel";
            this._leftCaptionLabel.Size = new System.Drawing.Size(1, 13);
            this._leftCaptionLabel.TabIndex = 0;
            this._leftCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _leftSearchBar
            // 
            this._leftSearchBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._leftSearchBar.BoundControl = this._leftList;
            this._leftSearchBar.ClearSelectionOnSearch = false;
            this._leftSearchBar.CueText = "Search";
            this._leftSearchBar.Location = new System.Drawing.Point(103, 0);
            this._leftSearchBar.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._leftSearchBar.Name = "_leftSearchBar";
            this._leftSearchBar.Size = new System.Drawing.Size(140, 20);
            this._leftSearchBar.TabIndex = 0;
            // 
            // _leftList
            // 
            this._leftList.CellEditEnterChangesRows = true;
            this._leftList.CellEditKeyEngine = cellEditKeyEngine1;
            this._leftList.CheckBoxes = false;
            this._gridsTableLayoutPanel.SetColumnSpan(this._leftList, 2);
            this._leftList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._leftList.FocusedItem = null;
            this._leftList.FullRowSelect = true;
            this._leftList.GrandTotalTextDefault = null;
            this._leftList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._leftList.LastColumnFillsFreeSpace = true;
            this._leftList.Location = new System.Drawing.Point(0, 23);
            this._leftList.LowLevelScroll = new System.Drawing.Point(0, 0);
            this._leftList.Margin = new System.Windows.Forms.Padding(0);
            this._leftList.MultiRowSelect = true;
            this._leftList.Name = "_leftList";
            this._leftList.RowHeight = -1;
            this._gridsTableLayoutPanel.SetRowSpan(this._leftList, 6);
            this._leftList.ShowCommandMenuOnRightClick = true;
            this._leftList.ShowGroups = false;
            this._leftList.Size = new System.Drawing.Size(243, 473);
            this._leftList.SubTotalTextDefault = null;
            this._leftList.TabIndex = 1;
            this._leftList.TileSize = new System.Drawing.Size(0, 0);
            this._leftList.View = System.Windows.Forms.View.Details;
            this._leftList.ItemsChanged += new System.EventHandler<Rallato.Controls.Welvavel.ItemsChangedEventArgs>(this.OnLeftListItemsChanged);
            this._leftList.SelectionChanged += new System.EventHandler(this.OnLeftListSelectionChanged);
            // 
            // _moveLeftButton
            // 
            this._moveLeftButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._moveLeftButton.Enabled = false;
            this._moveLeftButton.Location = new System.Drawing.Point(248, 155);
            this._moveLeftButton.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._moveLeftButton.Name = "_moveLeftButton";
            this._moveLeftButton.Size = new System.Drawing.Size(38, 23);
            this._moveLeftButton.TabIndex = 4;
            this._moveLeftButton.Text = "<";
            this._moveLeftButton.UseVisualStyleBackColor = true;
            this._moveLeftButton.Click += new System.EventHandler(this.OnMoveLeftButtonClick);
            // 
            // _rightSearchBar
            // 
            this._rightSearchBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._rightSearchBar.BoundControl = this._rightList;
            this._rightSearchBar.ClearSelectionOnSearch = false;
            this._rightSearchBar.CueText = "Search";
            this._rightSearchBar.Location = new System.Drawing.Point(395, 0);
            this._rightSearchBar.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._rightSearchBar.Name = "_rightSearchBar";
            this._rightSearchBar.Size = new System.Drawing.Size(140, 20);
            this._rightSearchBar.TabIndex = 6;
            // 
            // _rightList
            // 
            this._rightList.AutoSize = true;
            this._rightList.CellEditEnterChangesRows = true;
            this._rightList.CellEditKeyEngine = cellEditKeyEngine2;
            this._rightList.CheckBoxes = false;
            this._gridsTableLayoutPanel.SetColumnSpan(this._rightList, 2);
            this._rightList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rightList.FocusedItem = null;
            this._rightList.FullRowSelect = true;
            this._rightList.GrandTotalTextDefault = null;
            this._rightList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._rightList.LastColumnFillsFreeSpace = true;
            this._rightList.Location = new System.Drawing.Point(291, 23);
            this._rightList.LowLevelScroll = new System.Drawing.Point(0, 0);
            this._rightList.Margin = new System.Windows.Forms.Padding(0);
            this._rightList.MultiRowSelect = true;
            this._rightList.Name = "_rightList";
            this._rightList.RowHeight = -1;
            this._gridsTableLayoutPanel.SetRowSpan(this._rightList, 6);
            this._rightList.ShowCommandMenuOnRightClick = true;
            this._rightList.ShowGroups = false;
            this._rightList.Size = new System.Drawing.Size(244, 473);
            this._rightList.SubTotalTextDefault = null;
            this._rightList.TabIndex = 7;
            this._rightList.TileSize = new System.Drawing.Size(0, 0);
            this._rightList.View = System.Windows.Forms.View.Details;
            this._rightList.ItemsChanged += new System.EventHandler<Rallato.Controls.Welvavel.ItemsChangedEventArgs>(this.OnRightListItemsChanged);
            this._rightList.SelectionChanged += new System.EventHandler(this.OnRightListSelectionChanged);
            // 
            // _moveAllRightButton
            // 
            this._moveAllRightButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._moveAllRightButton.Location = new System.Drawing.Point(248, 126);
            this._moveAllRightButton.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._moveAllRightButton.Name = "_moveAllRightButton";
            this._moveAllRightButton.Size = new System.Drawing.Size(38, 23);
            this._moveAllRightButton.TabIndex = 3;
            this._moveAllRightButton.Text = ">>";
            this._moveAllRightButton.UseVisualStyleBackColor = true;
            this._moveAllRightButton.Click += new System.EventHandler(this.OnMoveAllRightButtonClick);
            // 
            // _moveRightButton
            // 
            this._moveRightButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._moveRightButton.Enabled = false;
            this._moveRightButton.Location = new System.Drawing.Point(248, 97);
            this._moveRightButton.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._moveRightButton.Name = "_moveRightButton";
            this._moveRightButton.Size = new System.Drawing.Size(38, 23);
            this._moveRightButton.TabIndex = 2;
            this._moveRightButton.Text = ">";
            this._moveRightButton.UseVisualStyleBackColor = true;
            this._moveRightButton.Click += new System.EventHandler(this.OnMoveRightButtonClick);
            // 
            // _moveAllLeftButton
            // 
            this._moveAllLeftButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._moveAllLeftButton.Location = new System.Drawing.Point(248, 184);
            this._moveAllLeftButton.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._moveAllLeftButton.Name = "_moveAllLeftButton";
            this._moveAllLeftButton.Size = new System.Drawing.Size(38, 23);
            this._moveAllLeftButton.TabIndex = 5;
            this._moveAllLeftButton.Text = "<<";
            this._moveAllLeftButton.UseVisualStyleBackColor = true;
            this._moveAllLeftButton.Click += new System.EventHandler(this.OnMoveAllLeftButtonClick);
            // 
            // _rightCaptionLabel
            // 
            this._rightCaptionLabel.AutoSize = true;
            this._rightCaptionLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._rightCaptionLabel.Location = new System.Drawing.Point(291, 5);
            this._rightCaptionLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 5);
            this._rightCaptionLabel.Name = "_rightCaptionLabel";
            this._rightCaptionLabel.Size = new System.Drawing.Size(1, 13);
            this._rightCaptionLabel.TabIndex = 2;
            this._rightCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TwoListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gridsTableLayoutPanel);
            this.Name = "TwoListControl";
            this.Size = new System.Drawing.Size(535, 496);
            this._gridsTableLayoutPanel.ResumeLayout(false);
            this._gridsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._leftList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
