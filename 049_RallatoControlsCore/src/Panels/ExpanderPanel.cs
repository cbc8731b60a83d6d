/*
 * Builds a collapsible panel from a horizontal SplitContainer. Its top panel holds a table with a
 * toggle CheckBox in the left cell and the HeaderContent panel in the right; its bottom panel is
 * the Content area. The CheckBox's Checked value is the expanded state. Each change runs
 * OnCheckBoxStateChanged, which hides or shows the content, resizes the control or its parent
 * through ApplyCollapsedState or ApplyExpandedState, swaps the icon and raises StateChanged. The
 * height before collapsing is kept in a field so expanding can restore it, and the settings-engine
 * methods save and restore the expanded state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Rallato.Controls.Core.Properties;
using Rallato.SettingsEngine;

namespace Rallato.Controls.Core.Panels
{
    /// <summary>
    /// Designer that turns the two inner panels of an ExpanderPanel into design surfaces, so
    /// controls can be dropped into them in the forms designer.
    /// </summary>
    public class ExpanderPanelDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // EnableDesignMode registers each inner panel under the name of the public property
            // that exposes it, so children placed in it persist through that property. The cast
            // requires the designed component to be an ExpanderPanel.
            EnableDesignMode((Control)((ExpanderPanel)Control).Content, "Content");
            EnableDesignMode((Control)((ExpanderPanel)Control).HeaderContent, "HeaderContent");
        }
    }

    /// <summary>
    /// Description of ExpanderPanel.
    /// </summary>
    [Designer(typeof(ExpanderPanelDesigner))]
    public class ExpanderPanel : Control, ISettingEngineAware
    {
        /// <summary>
        /// Fires the event when the expander state changed.
        /// </summary>
        [Browsable(true)]
        [Description("Occurs when the expander state changed.")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler StateChanged;

        #region Backing fields

        private CheckBox _checkBox;
        private SplitContainer _splitContainer;
        private TableLayoutPanel _headerTableLayoutPanel;
        private Panel _headerPanel;
        /// <summary>
        /// These 20x20 copies of the resource icons belong to this control. The readonly fields let
        /// Dispose release them even after ExpandedImage or CollapsedImage has been replaced.
        /// </summary>
        private readonly Bitmap _expandedImage;
        private readonly Bitmap _collapsedImage;
        /// <summary>
        /// Holds the height of the control, or of its parent when IsChildControl is set. It is
        /// captured just before collapsing and restored on expanding. It starts at 0, but the
        /// toggle starts checked and CheckedChanged fires only on a change, so the first transition
        /// is a collapse, which fills it in.
        /// </summary>
        private int _expandedHeight;
        private bool _showIcon;

        #endregion

        public ExpanderPanel()
        {
            // The resource bitmaps are rescaled to 20x20 pixels so the toggle icon has a fixed
            // size whatever the source image size.
            _expandedImage = new Bitmap(Resources.DetailsCollapse, new Size(20, 20));
            _collapsedImage = new Bitmap(Resources.DetailsExpanded, new Size(20, 20));
            InitializeComponents();

            // The images are assigned before ShowIcon because its setter copies the image for the
            // current state onto the toggle. The toggle starts checked, so it first shows
            // ExpandedImage.
            ExpandedImage = _expandedImage;
            CollapsedImage = _collapsedImage;

            ShowIcon = true;
        }

        /// <summary>
        /// Gets the content panel.
        /// </summary>
        [Browsable(true)]
        [Description("Content of the expander panel.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Content => _splitContainer.Panel2;

        /// <summary>
        /// Gets the header content panel.
        /// </summary>
        [Browsable(true)]
        [Description("Header content of the expander panel.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel HeaderContent => _headerPanel;

        /// <summary>
        /// Gets the toggle button.
        /// </summary>
        [Browsable(true)]
        [Description("Expander toggle button")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public CheckBox ToggleButton
        {
            get => _checkBox;
            private set => _checkBox = value;
        }

        /// <summary>
        /// Gets or sets the toggle button text.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => _checkBox.Text;
            set => _checkBox.Text = value;
        }

        /// <summary>
        /// Gets or sets the header height.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(32)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HeaderHeight
        {
            // The header height is the splitter distance, which ApplyCollapsedState also uses as
            // the collapsed height. With the default 32, a collapsed panel is 32 pixels high.
            get => _splitContainer.SplitterDistance;
            set => _splitContainer.SplitterDistance = value;
        }

        /// <summary>
        /// Gets or sets the ExpanderPanel toggle icon alignment.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(ContentAlignment.TopLeft)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment IconAlign
        {
            get => _checkBox.ImageAlign;
            set => _checkBox.ImageAlign = value;
        }

        /// <summary>
        /// Gets or sets the ExpanderPanel toggle button text alignment.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(ContentAlignment.MiddleLeft)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TextAlign
        {
            get => _checkBox.TextAlign;
            set => _checkBox.TextAlign = value;
        }

        /// <summary>
        /// Gets or sets ExpanderPanel toggle button text relation to the icon.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(TextImageRelation.ImageBeforeText)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TextImageRelation TextImageRelation
        {
            get => _checkBox.TextImageRelation;
            set => _checkBox.TextImageRelation = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the panel is expanded.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsExpanded
        {
            // The expanded state lives only in the toggle's Checked value. Assigning a different
            // value raises CheckedChanged and runs the whole collapse or expand sequence;
            // assigning the same value does nothing.
            get =>  _checkBox.Checked;
            set  => _checkBox.Checked = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this control is the child control.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsChildControl { get; set; }

        /// <summary>
        /// Gets or sets the expanded state icon.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image ExpandedImage { get; set; }

        /// <summary>
        /// Gets or sets the collapsed state icon.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image CollapsedImage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the toggle icon.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowIcon
        {
            get => _showIcon;
            set
            {
                _showIcon = value;
                // Turning the icon on picks the image for the current state. Turning it off clears
                // the toggle image, and CurrentIcon then ignores writes until it is turned on
                // again.
                if (_showIcon)
                {
                    _checkBox.Image = IsExpanded ? ExpandedImage : CollapsedImage;
                }
                else
                {
                    _checkBox.Image = null;
                }
            }
        }

        /// <summary>
        /// Gets the current state icon.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CurrentIcon
        {
            get => _checkBox.Image;
            // Writes are dropped while ShowIcon is false, so state changes do not bring back a
            // hidden icon.
            private set
            {
                if (ShowIcon)
                {
                    _checkBox.Image = value;
                }
            }
        }

        /// <summary>
        /// On collapse, complete hide the header content.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool CollapseHeaderContent { get; set; }

        /// <summary>
        /// All four child controls are created first because the initializers below refer to each
        /// other. The layout panel places the toggle and the header panel, and the split container
        /// then hosts the layout panel.
        /// </summary>
        private void InitializeComponents()
        {
            _checkBox = new CheckBox();
            _splitContainer = new SplitContainer();
            _headerTableLayoutPanel = new TableLayoutPanel();
            _headerPanel = new Panel();

            InitializeToggleButton();
            InitializeHeaderPanel();
            InitializeHeaderLayoutPanel();
            InitializeSplitContainer();

            Controls.Add(_splitContainer);
            // Anchoring on all four sides makes the panel stretch with its container when it is
            // not docked.
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        private void InitializeHeaderPanel()
        {
            _headerPanel.SuspendLayout();

            _headerPanel.Margin = new Padding(0);
            _headerPanel.Padding = new Padding(0);
            _headerPanel.Dock = DockStyle.Fill;
            // Auto-sizing lets the header panel grow and shrink to fit whatever controls are
            // placed into HeaderContent.
            _headerPanel.AutoSize = true;
            _headerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            _headerPanel.ResumeLayout(false);
        }

        private void InitializeHeaderLayoutPanel()
        {
            _headerTableLayoutPanel.SuspendLayout();

            _headerTableLayoutPanel.AutoSize = true;
            _headerTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _headerTableLayoutPanel.Dock = DockStyle.Fill;
            // Column 0 sizes itself to the toggle button, and column 1 takes the remaining width
            // for the header panel, all in a single auto-sized row.
            _headerTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _headerTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _headerTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _headerTableLayoutPanel.Controls.Add(_checkBox, 0, 0);
            _headerTableLayoutPanel.Controls.Add(_headerPanel, 1, 0);
            _headerTableLayoutPanel.Margin = new Padding(0);
            _headerTableLayoutPanel.Padding = new Padding(0);

            _headerTableLayoutPanel.ResumeLayout(false);
        }

        private void InitializeSplitContainer()
        {
            _splitContainer.BeginInit();
            _splitContainer.Panel1.SuspendLayout();
            _splitContainer.Panel2.SuspendLayout();
            _splitContainer.SuspendLayout();

            _splitContainer.Dock = DockStyle.Fill;
            _splitContainer.Panel1.Controls.Add(_headerTableLayoutPanel);
            _splitContainer.Panel1.Margin = new Padding(0);
            _splitContainer.Panel1.Padding = new Padding(0);
            _splitContainer.Panel2.Margin = new Padding(0);
            _splitContainer.Panel2.Padding = new Padding(0);
            _splitContainer.Panel1Collapsed = false;
            // 32 is the initial header height. Through Panel1MinSize on the next line, it is also
            // the smallest height the header panel may have.
            _splitContainer.SplitterDistance = 32;
            _splitContainer.Panel1MinSize = _splitContainer.SplitterDistance; // prevent collapsing
            _splitContainer.Panel2MinSize = 1;
            _splitContainer.Orientation = Orientation.Horizontal;
            // Fixing Panel1 keeps the header height unchanged when the control is resized, so any
            // extra height goes to the content. IsSplitterFixed stops the user from dragging the
            // splitter.
            _splitContainer.FixedPanel = FixedPanel.Panel1;
            _splitContainer.IsSplitterFixed = true;
            _splitContainer.Location = new Point(0, 0);
            _splitContainer.Margin = new Padding(0);
            _splitContainer.Padding = new Padding(0);
            _splitContainer.SplitterWidth = 1;

            _splitContainer.Panel1.ResumeLayout(false);
            _splitContainer.Panel2.ResumeLayout(false);
            _splitContainer.EndInit();
            _splitContainer.ResumeLayout(false);
        }

        private void InitializeToggleButton()
        {
            // Checked is set before the CheckedChanged handler is attached, so the initial
            // expanded state neither runs the state-change logic nor raises StateChanged.
            _checkBox.Checked = true;
            // Button appearance turns the check box into a flat toggle button. Its checked
            // background is set to the plain system control colour.
            _checkBox.Appearance = Appearance.Button;
            _checkBox.FlatStyle = FlatStyle.Flat;
            _checkBox.FlatAppearance.BorderSize = 0;
            _checkBox.FlatAppearance.CheckedBackColor = SystemColors.Control;
            _checkBox.AutoSize = true;
            _checkBox.CheckAlign = ContentAlignment.TopLeft;
            _checkBox.ImageAlign = ContentAlignment.TopLeft;
            _checkBox.UseVisualStyleBackColor = true;
            _checkBox.TextImageRelation = TextImageRelation.ImageBeforeText;
            _checkBox.TextAlign = ContentAlignment.MiddleLeft;
            _checkBox.Padding = new Padding(0);
            _checkBox.Dock = DockStyle.Fill;
            _checkBox.CheckedChanged += OnCheckBoxStateChanged;

            _checkBox.Location = new Point(0, 0);
            _checkBox.Padding = new Padding(0);
            _checkBox.Margin = new Padding(0);
        }

        /// <summary>
        /// Handles every change of the toggle's Checked value, whether it comes from a click or
        /// from assigning IsExpanded.
        /// </summary>
        private void OnCheckBoxStateChanged(object sender, EventArgs e)
        {
            // Collapsing Panel2 removes the content area from the split container while the panel
            // is collapsed.
            _splitContainer.Panel2Collapsed = !IsExpanded;
            // This is equivalent to IsExpanded || !CollapseHeaderContent: the header content is
            // hidden only when the panel is collapsed and CollapseHeaderContent is set.
            _headerPanel.Visible = IsExpanded || (!IsExpanded && !CollapseHeaderContent);

            if (IsExpanded)
            {
                ApplyExpandedState();
            }
            else
            {
                ApplyCollapsedState();
            }

            // Raised after the resize and icon swap, so handlers see the final layout.
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Applys the expanded state.
        /// </summary>
        protected virtual void ApplyExpandedState()
        {
            // A zero maximum size removes the width and height cap that ApplyCollapsedState placed
            // on the toggle.
            _checkBox.MaximumSize = new Size(0, 0);
            // The split container is undocked while the height changes and docked to Fill again at
            // the end, so it fills the restored size.
            _splitContainer.Dock = DockStyle.None;

            // With IsChildControl set, the parent is resized instead of this control, so Parent
            // must not be null. For example, collapsing a 200-pixel panel stores 200, and
            // expanding sets that height back.
            if (IsChildControl)
            {
                Parent.Height = _expandedHeight;
            }
            else
            {
                Height = _expandedHeight;
            }

            CurrentIcon = ExpandedImage;
            _splitContainer.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Applys the collapsed state.
        /// </summary>
        protected virtual void ApplyCollapsedState()
        {
            _splitContainer.SuspendLayout();
            _splitContainer.Dock = DockStyle.None;

            // Saves the current height for ApplyExpandedState before anything shrinks. With
            // IsChildControl set, the parent's height is saved and later changed.
            _expandedHeight = IsChildControl ? Parent.Height : Height;
            // While collapsed, the toggle is capped at its preferred width plus 10 pixels and at
            // the header panel's height.
            _checkBox.MaximumSize = new Size(_checkBox.PreferredSize.Width + 10, _headerPanel.Height);

            // The collapsed height is the header height, 32 by default.
            var collapsedHeight = _splitContainer.SplitterDistance;

            // With no Dock style, the control (or its parent) shrinks to the header height and the
            // split container fills it again. When docked, the control's size is left alone. Only
            // the split container is moved to the top-left and sized to the full width and the
            // header height, and it stays undocked until ApplyExpandedState docks it again.
            if (Dock == DockStyle.None)
            {
                if (IsChildControl)
                {
                    Parent.Height = collapsedHeight;
                }
                else
                {
                    Height = collapsedHeight;
                }

                _splitContainer.Dock = DockStyle.Fill;
            }
            else
            {
                _splitContainer.Location = new Point(0, 0);
                _splitContainer.Size = new Size(Width, collapsedHeight);
            }

            // Passing true lays out the split container at once with its new size and dock.
            _splitContainer.ResumeLayout(true);

            // The icon is swapped last; CurrentIcon ignores the write when ShowIcon is false.
            CurrentIcon = CollapsedImage;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The two default bitmaps created in the constructor are released after the base class
            // has disposed the child controls.
            base.Dispose(disposing);
            _expandedImage?.Dispose();
            _collapsedImage?.Dispose();
        }



        #region ISettingEngineAware implementation

        /// <summary>
        /// Saves only the expanded state, under the fixed key PANEL_KEY.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            var settings = new SettingsArray();
            settings.AddItem("PANEL_KEY", IsExpanded, false);
            return settings;
        }

        #endregion

        /// <summary>
        /// Restores the state only when the key is present and otherwise leaves the current state.
        /// Assigning IsExpanded runs the collapse or expand sequence only when the stored value
        /// differs from the current one.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            var expanded = false;
            if (settings.TryGetItem("PANEL_KEY", ref expanded))
            {
                IsExpanded = expanded;
            }
        }
    }
}
