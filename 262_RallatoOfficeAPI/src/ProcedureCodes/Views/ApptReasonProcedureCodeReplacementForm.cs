/*
 * Shows appointment reasons whose procedure codes can be replaced in a checkable list, with
 * current reason, code and description on the left and the proposed replacement values on the
 * right. The user can tick rows, pick a replacement code, update or skip. A presenter supplies the
 * rows through Reasons, the year through CDTYear and three commands, and OnLoad reads them to
 * format the label templates and bind the footer buttons, so all of them must be set before the
 * form loads. Ticking a row goes through the check-state putter, which re-queries the Update
 * command and recomputes the three-state header checkbox. Every close, including
 * FinishAsFailedRequest, passes through OnClosing, which asks the command manager to invoke
 * SkipCommand.
 */
#region Using Directives

using Rallato.Common;
using Rallato.Common.MVPCore.Commands;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls.Core.Misc;
using Rallato.Controls.Welvavel;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.ViewModels;
using Rallato.Office.API.Properties;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace Rallato.Office.API.ProcedureCodes.Views
{
    /// <summary>
    /// A dialog for viewing and editing code replacements of a procedure codes replacement session.
    /// </summary>
    public class ApptReasonProcedureCodeReplacementForm : FormView, IApptReasonProcedureCodeReplacementView
    {
        #region Constructors

        public ApptReasonProcedureCodeReplacementForm ()
        {
            // Builds every control and column. It must run first, because the lines below
            // dereference _codesWelvavelControl and _updateButton, which stay null until then.
            InitializeComponent();

            _codesWelvavelControl.OwnerDrawnHeader = true;
            // The designer sets CheckBoxes to false, and this later assignment overrides it at
            // runtime. Ticks are stored in each row's IsSelected property, the same aspect that
            // _updateColumn shows and that SelectedReasons filters on.
            _codesWelvavelControl.CheckBoxes = true;
            _codesWelvavelControl.CheckedAspectName = "IsSelected";
            // The putter runs whenever a row's check state is changed. It keeps the Update command
            // and the header checkbox in step with the ticks.
            _codesWelvavelControl.CheckStatePutter += this.OnCheckStatePutter;

            // Places the empty-replacement warning icon to the middle-left of the Update button,
            // which sits in the centre column of the footer.
            _emptyReplacementCodeRallatoErrorProvider.SetIconAlignment( _updateButton, ErrorIconAlignment.MiddleLeft );
        }
        #endregion // Constructors

        #region IApptReasonProcedureCodeReplacementView Interface

        /// <summary>
        /// Fills only the first placeholder of the header label, and only once in OnLoad, so
        /// assigning it after the form has loaded changes nothing on screen.
        /// </summary>
        public string CDTYear { get; set; }

        public bool ShowEmptyReplacementCodeWarning
        {
            // Reports true only while the provider's text for the Update button equals exactly the
            // warning resource, so any other error text set on that button reads as false.
            get => _emptyReplacementCodeRallatoErrorProvider.GetError( this._updateButton ) == Resources.ReplacementViewEmptyReplacementCodeWarning;
            // Setting false writes an empty string as the button's error text, which no longer
            // matches the warning, so the getter then returns false.
            set => _emptyReplacementCodeRallatoErrorProvider.SetError( this._updateButton, value ? Resources.ReplacementViewEmptyReplacementCodeWarning : string.Empty );
        }

        public IEnumerable<ApptReasonReplacementViewModel> Reasons
        {
            // OfType drops any list object that is not a reason view model. A null Objects
            // collection yields null rather than an empty sequence, which is why callers
            // null-propagate.
            get => this._codesWelvavelControl.Objects?.OfType<ApptReasonReplacementViewModel>();
            set
            {
                this._codesWelvavelControl.Objects = value;
                // Highlights the first row so HighlightedCode has a value right away. An empty or
                // null sequence gives null, leaving nothing highlighted.
                this._codesWelvavelControl.SelectedObject = value?.FirstOrDefault();
                // Recomputes the header tri-state, because the new rows may arrive with IsSelected
                // already set. This replaces the designer's initial Checked state.
                this.UpdateHeaderCheckBoxState();
            }
        }

        /// <summary>
        /// These are the ticked rows, those whose IsSelected is true, and they are distinct from
        /// the single highlighted row. The result is null when the list has no objects.
        /// </summary>
        public IEnumerable<ApptReasonReplacementViewModel> SelectedReasons
            => this._codesWelvavelControl.Objects?.OfType<ApptReasonReplacementViewModel>().Where( c => c.IsSelected );

        /// <summary>
        /// The one highlighted row, since MultiRowSelect is false. It is null when nothing is
        /// selected or the selected object is not a reason view model.
        /// </summary>
        public ApptReasonReplacementViewModel HighlightedCode => this._codesWelvavelControl.SelectedObject as ApptReasonReplacementViewModel;

        /// <summary>
        /// Assigned by the presenter after construction. OnLoad reads all three to bind buttons,
        /// and the event handlers invoke them, so they must be non-null by the time the form loads.
        /// </summary>
        public ICommand SkipCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand SelectReplacementCommand { get; set; }

        /// <summary>
        /// Abort tells the caller the request failed. Close still raises OnClosing, so SkipCommand
        /// is invoked on this path as well.
        /// </summary>
        public void FinishAsFailedRequest()
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Opens the edit dialog owned by this form for the given unit of work and replacer, and
        /// passes its boolean result straight back to the caller.
        /// </summary>
        public bool SetReplacement( IProcedureCodesUnitOfWork unitOfWork, IApptReasonProcedureCodeReplacer currentReplacer )
            => ApptReasonEditDialog.Show( this, unitOfWork, currentReplacer );
        #endregion // IApptReasonProcedureCodeReplacementView Interface

        #region FormView Overrides

        protected override void OnLoad ( System.EventArgs e )
        {
            base.OnLoad(e);

            // The designer and resource texts are composite-format templates. The header takes {0}
            // = CDTYear and {1} = the region's CDT label, the hint takes the ADA CDT label, and
            // the title takes the CDT label. Each template is formatted once here.
            this._headerLabel.Text = string.Format( this._headerLabel.Text, CDTYear, RegionSpecificStringGetter.GetCDTLabel() );
            this._hintLabel.Text = string.Format( this._hintLabel.Text, RegionSpecificStringGetter.GetADACDTLabel() );
            this.Text = string.Format( this.Text, RegionSpecificStringGetter.GetCDTLabel() );

            // Binding happens at load time, not in the constructor, because the commands are
            // assigned through properties after the form is constructed.
            this.CommandManager.CreateCommandBinding(this._updateButton, this.UpdateCommand);
            this.CommandManager.CreateCommandBinding(this._skipButton, this.SkipCommand);
            this.CommandManager.CreateCommandBinding(this._selectReplacementCodeButton, this.SelectReplacementCommand);
        }

        /// <summary>
        /// Both footer buttons carry DialogResult.Cancel, so on a modal dialog clicking either
        /// closes the form and reaches this override, just like Escape, the window's close box or
        /// FinishAsFailedRequest.
        /// </summary>
        protected override void OnClosing ( CancelEventArgs e )
        {
            // Invoked before base.OnClosing, so SkipCommand runs before any Closing handlers,
            // whatever value e.Cancel ends up with.
            CommandManager.Invoke( SkipCommand );

            base.OnClosing(e);
        }
        #endregion // FormView Overrides

        #region Event Handlers

        private void OnCodeSelectionChanged ( object sender, EventArgs e )
        {
            // A new highlighted row changes what HighlightedCode returns, so commands whose
            // availability depends on it, such as selecting a replacement, are asked again whether
            // they can execute.
            this.CommandManager.InvalidateCanExecute();
        }

        private void OnCodeCellFormat ( object sender, FormatCellEventArgs e )
        {
            // The asterisk column's aspect is the bool HasAdditionalReplacements. Instead of the
            // default bool text, the cell shows "*" for true and nothing for false or null.
            if ( e.Column == this._asteriskColumn )
                e.SubItem.Text = ( e.CellValue as bool? ) == true ? "*" : string.Empty;
        }

        private void UpdateHeaderCheckBoxState ()
        {
            // The header box counts as fully checked when the number of ticked rows equals the
            // number of rows that have replacement codes. With 4 rows of which 3 have
            // replacements, ticking those 3 gives Checked and ticking 1 gives Indeterminate.
            // Reasons and SelectedReasons are null-propagated, so a null Objects collection counts
            // as zero rows here.
            var updateAll = ( this.Reasons?.Count( c => c.HasReplacementCodes ) ?? 0 ) == ( this.SelectedReasons?.Count() ?? 0 );

            // Three cases, traced with 3 rows that have replacements. With 3 ticked, updateAll
            // gives Checked. With 1 ticked, Indeterminate. With 0 ticked, Unchecked. When no rows
            // have replacements and none are ticked, 0 == 0 gives Checked. A null Objects also
            // makes updateAll true, so the short-circuit keeps Any from being called on a null
            // SelectedReasons.
            if ( !updateAll && this.SelectedReasons.Any() )
                this._updateColumn.HeaderCheckState = CheckState.Indeterminate;
            else
                this._updateColumn.HeaderCheckState = updateAll ? CheckState.Checked : CheckState.Unchecked;

            // The header is owner-drawn (set in the constructor), so only this column's header
            // area is repainted to show the new state.
            this._codesWelvavelControl.HeaderControl.Invalidate( this._updateColumn );
        }

        private void OnCodeCellTooltipShowing ( object sender, ToolTipShowingEventArgs e )
        {
            // The tooltip appears only on the asterisk column and only for rows that actually have
            // extra replacements. It lists the full replacement codes string that the single "*"
            // stands for.
            var reason = e.Model as ApptReasonReplacementViewModel;

            if ( e.Column == this._asteriskColumn && reason.HasAdditionalReplacements )
                e.Text = reason.ReplacementCodesString;
        }

        /// <summary>
        /// Returns newValue unchanged, so the list keeps the user's tick. Before that it re-queries
        /// the Update command and recomputes the header box from the current IsSelected values.
        /// </summary>
        private CheckState OnCheckStatePutter ( object rowObject, CheckState newValue )
        {
            UpdateCommand.RaiseCanExecuteChanged();
            UpdateHeaderCheckBoxState();
            return newValue;
        }

        /// <summary>
        /// A double-click anywhere in the list does the same as the Select Replacement Code button.
        /// </summary>
        private void OnCodeMouseDoubleClick ( object sender, MouseEventArgs e ) => CommandManager.Invoke( SelectReplacementCommand );
        #endregion // Event Handlers

        #region Fields

        private IContainer components;
        private TableLayoutPanel _footerTableLayoutPanel;
        private Label _headerLabel;
        private Button _selectReplacementCodeButton;
        private OLVColumn _fakeColumn;
        private Button _updateButton;
        private Button _skipButton;
        private OLVColumn _updateColumn;
        private OLVColumn _currentReasonColumn;
        private OLVColumn _currentCodeColumn;
        private OLVColumn _currentDescriptionColumn;
        /// <summary>
        /// A 1-pixel, fixed-width, non-editable column that separates the current-code half of the
        /// grid from the replacement half.
        /// </summary>
        private OLVColumn _fakeOlvColumn;
        private OLVColumn _replacementReasonColumn;
        private OLVColumn _replacementCodeColumn;
        private OLVColumn _replacementDescriptionColumn;
        /// <summary>
        /// A fixed 20-pixel column that shows "*" for rows with more than one replacement code. Its
        /// tooltip lists them all.
        /// </summary>
        private OLVColumn _asteriskColumn;
        private WelvavelControl _codesWelvavelControl;
        private TableLayoutPanel _middleTableLayoutPanel;
        private Label _currentCodeLabel;
        private Label _replacementCodeLabel;
        private Label _hintLabel;
        /// <summary>
        /// Created with the components container, so the Dispose override releases it along with
        /// the form.
        /// </summary>
        private RallatoErrorProvider _emptyReplacementCodeRallatoErrorProvider;
        #endregion // Fields

        #region IDisposable Support

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            // Disposing components also disposes the error provider, because it was constructed
            // with this container.
            if ( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion // IDisposable Support

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager( typeof( ApptReasonProcedureCodeReplacementForm ) );
            CellEditKeyEngine cellEditKeyEngine1 = new CellEditKeyEngine();
            this._footerTableLayoutPanel = new TableLayoutPanel();
            this._updateButton = new Button();
            this._selectReplacementCodeButton = new Button();
            this._skipButton = new Button();
            this._headerLabel = new Label();
            this._fakeColumn = new OLVColumn();
            this._updateColumn = new OLVColumn();
            this._currentReasonColumn = new OLVColumn();
            this._currentCodeColumn = new OLVColumn();
            this._currentDescriptionColumn = new OLVColumn();
            this._fakeOlvColumn = new OLVColumn();
            this._replacementReasonColumn = new OLVColumn();
            this._replacementCodeColumn = new OLVColumn();
            this._replacementDescriptionColumn = new OLVColumn();
            this._asteriskColumn = new OLVColumn();
            this._codesWelvavelControl = new WelvavelControl();
            this._middleTableLayoutPanel = new TableLayoutPanel();
            this._currentCodeLabel = new Label();
            this._replacementCodeLabel = new Label();
            this._hintLabel = new Label();
            this._emptyReplacementCodeRallatoErrorProvider = new RallatoErrorProvider( this.components );
            // Layout is suspended and initialization begun here, then resumed and ended in reverse
            // order at the bottom, so the nested panels and the list are laid out once with all
            // settings applied.
            this._footerTableLayoutPanel.SuspendLayout();
            ( (ISupportInitialize)this._codesWelvavelControl ).BeginInit();
            this._middleTableLayoutPanel.SuspendLayout();
            ( (ISupportInitialize)this._emptyReplacementCodeRallatoErrorProvider ).BeginInit();
            this.SuspendLayout();
            // 
            // _footerTableLayoutPanel
            // 
            this._footerTableLayoutPanel.AutoSize = true;
            // Five columns: auto-sized columns 0, 2 and 4 hold the buttons, and the two 50%
            // columns between them are spacers. This keeps Select Replacement Code at the left,
            // Update centred and Skip at the right.
            this._footerTableLayoutPanel.ColumnCount = 5;
            this._footerTableLayoutPanel.ColumnStyles.Add( new ColumnStyle() );
            this._footerTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
            this._footerTableLayoutPanel.ColumnStyles.Add( new ColumnStyle() );
            this._footerTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
            this._footerTableLayoutPanel.ColumnStyles.Add( new ColumnStyle() );
            this._footerTableLayoutPanel.Controls.Add( this._updateButton, 2, 0 );
            this._footerTableLayoutPanel.Controls.Add( this._selectReplacementCodeButton, 0, 0 );
            this._footerTableLayoutPanel.Controls.Add( this._skipButton, 4, 0 );
            this._footerTableLayoutPanel.Dock = DockStyle.Bottom;
            this._footerTableLayoutPanel.Location = new Point( 5, 311 );
            this._footerTableLayoutPanel.Name = "_footerTableLayoutPanel";
            this._footerTableLayoutPanel.RowCount = 1;
            this._footerTableLayoutPanel.RowStyles.Add( new RowStyle() );
            this._footerTableLayoutPanel.Size = new Size( 628, 29 );
            this._footerTableLayoutPanel.TabIndex = 1;
            // 
            // _updateButton
            // 
            this._updateButton.DialogResult = DialogResult.Cancel;
            this._updateButton.Location = new Point( 316, 3 );
            this._updateButton.Name = "_updateButton";
            this._updateButton.Size = new Size( 75, 23 );
            this._updateButton.TabIndex = 3;
            this._updateButton.Text = "&Update";
            this._updateButton.UseVisualStyleBackColor = true;
            // 
            // _selectReplacementCodeButton
            // 
            this._selectReplacementCodeButton.Location = new Point( 3, 3 );
            this._selectReplacementCodeButton.Name = "_selectReplacementCodeButton";
            this._selectReplacementCodeButton.Size = new Size( 154, 23 );
            this._selectReplacementCodeButton.TabIndex = 2;
            this._selectReplacementCodeButton.Text = "Select &Replacement Code";
            this._selectReplacementCodeButton.UseVisualStyleBackColor = true;
            // 
            // _skipButton
            // 
            this._skipButton.DialogResult = DialogResult.Cancel;
            this._skipButton.Location = new Point( 550, 3 );
            this._skipButton.Name = "_skipButton";
            this._skipButton.Size = new Size( 75, 23 );
            this._skipButton.TabIndex = 4;
            this._skipButton.Text = "&Skip";
            this._skipButton.UseVisualStyleBackColor = true;
            // 
            // _headerLabel
            // 
            this._headerLabel.Dock = DockStyle.Top;
            this._headerLabel.Location = new Point( 5, 5 );
            this._headerLabel.Margin = new Padding( 3, 5, 3, 5 );
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Size = new Size( 628, 76 );
            this._headerLabel.TabIndex = 1;
            // This resource text is a template with two placeholders that OnLoad fills in.
            this._headerLabel.Text = resources.GetString( "_headerLabel.Text" );
            // 
            // _fakeColumn
            // 
            this._fakeColumn.Hideable = false;
            this._fakeColumn.IsEditable = false;
            this._fakeColumn.MaximumWidth = 5;
            this._fakeColumn.MinimumWidth = 5;
            this._fakeColumn.Searchable = false;
            this._fakeColumn.Sortable = false;
            this._fakeColumn.Text = "";
            this._fakeColumn.UseFiltering = false;
            this._fakeColumn.Width = 5;
            // 
            // _updateColumn
            // 
            this._updateColumn.AspectName = "IsSelected";
            // A format of a single space hides the bool's text, so only the checkbox appears in
            // the Update column.
            this._updateColumn.AspectToStringFormat = " ";
            this._updateColumn.CellPadding = new Rectangle( 5, 0, 0, 0 );
            this._updateColumn.CheckBoxes = true;
            this._updateColumn.HeaderCheckBox = true;
            // Only the initial header state. UpdateHeaderCheckBoxState overwrites it as soon as
            // Reasons is assigned.
            this._updateColumn.HeaderCheckState = CheckState.Checked;
            this._updateColumn.MinimumWidth = 15;
            this._updateColumn.Searchable = false;
            this._updateColumn.Text = "Update";
            this._updateColumn.Width = 50;
            // 
            // _currentReasonColumn
            // 
            this._currentReasonColumn.AspectName = "CurrentReason";
            this._currentReasonColumn.MinimumWidth = 3;
            this._currentReasonColumn.Text = "Reason";
            this._currentReasonColumn.Width = 100;
            // 
            // _currentCodeColumn
            // 
            this._currentCodeColumn.AspectName = "CurrentCode";
            this._currentCodeColumn.MinimumWidth = 3;
            this._currentCodeColumn.Text = "Code";
            this._currentCodeColumn.Width = 50;
            // 
            // _currentDescriptionColumn
            // 
            this._currentDescriptionColumn.AspectName = "CurrentDescription";
            this._currentDescriptionColumn.FillsFreeSpace = true;
            this._currentDescriptionColumn.MinimumWidth = 3;
            this._currentDescriptionColumn.Text = "Description";
            this._currentDescriptionColumn.Width = 123;
            // 
            // _fakeOlvColumn
            // 
            this._fakeOlvColumn.HeaderCheckBox = true;
            this._fakeOlvColumn.Hideable = false;
            this._fakeOlvColumn.IsEditable = false;
            this._fakeOlvColumn.MaximumWidth = 1;
            this._fakeOlvColumn.MinimumWidth = 1;
            this._fakeOlvColumn.Searchable = false;
            this._fakeOlvColumn.Sortable = false;
            this._fakeOlvColumn.Text = "";
            this._fakeOlvColumn.Width = 1;
            // 
            // _replacementReasonColumn
            // 
            this._replacementReasonColumn.AspectName = "NewReason";
            this._replacementReasonColumn.MinimumWidth = 3;
            this._replacementReasonColumn.Text = "Reason";
            this._replacementReasonColumn.Width = 100;
            // 
            // _replacementCodeColumn
            // 
            this._replacementCodeColumn.AspectName = "NewCode";
            this._replacementCodeColumn.MinimumWidth = 3;
            this._replacementCodeColumn.Text = "Code";
            this._replacementCodeColumn.Width = 50;
            // 
            // _replacementDescriptionColumn
            // 
            this._replacementDescriptionColumn.AspectName = "NewDescription";
            this._replacementDescriptionColumn.FillsFreeSpace = true;
            this._replacementDescriptionColumn.MinimumWidth = 3;
            this._replacementDescriptionColumn.Text = "Description";
            this._replacementDescriptionColumn.Width = 123;
            // 
            // _asteriskColumn
            // 
            this._asteriskColumn.AspectName = "HasAdditionalReplacements";
            this._asteriskColumn.MaximumWidth = 20;
            this._asteriskColumn.MinimumWidth = 20;
            this._asteriskColumn.Text = "*";
            this._asteriskColumn.TextAlign = HorizontalAlignment.Center;
            this._asteriskColumn.Width = 20;
            // 
            // _codesWelvavelControl
            // 
            this._codesWelvavelControl.AllColumns.Add( this._updateColumn );
            this._codesWelvavelControl.AllColumns.Add( this._currentReasonColumn );
            this._codesWelvavelControl.AllColumns.Add( this._currentCodeColumn );
            this._codesWelvavelControl.AllColumns.Add( this._currentDescriptionColumn );
            this._codesWelvavelControl.AllColumns.Add( this._fakeOlvColumn );
            this._codesWelvavelControl.AllColumns.Add( this._replacementReasonColumn );
            this._codesWelvavelControl.AllColumns.Add( this._replacementCodeColumn );
            this._codesWelvavelControl.AllColumns.Add( this._replacementDescriptionColumn );
            this._codesWelvavelControl.AllColumns.Add( this._asteriskColumn );
            this._codesWelvavelControl.AlternateRowBackColor = Color.FromArgb( 238, 248, 249 );
            this._codesWelvavelControl.CellEditEnterChangesRows = true;
            this._codesWelvavelControl.CellEditKeyEngine = cellEditKeyEngine1;
            // The constructor turns CheckBoxes back on after this method returns.
            this._codesWelvavelControl.CheckBoxes = false;
            this._codesWelvavelControl.Columns.AddRange( new ColumnHeader[] {
                this._updateColumn,
                this._currentReasonColumn,
                this._currentCodeColumn,
                this._currentDescriptionColumn,
                this._fakeOlvColumn,
                this._replacementReasonColumn,
                this._replacementCodeColumn,
                this._replacementDescriptionColumn,
                this._asteriskColumn } );
            // Spanning both middle columns puts the grid under both the "Current Code" and
            // "Replacement Code" labels in row 0.
            this._middleTableLayoutPanel.SetColumnSpan( this._codesWelvavelControl, 2 );
            this._codesWelvavelControl.Dock = DockStyle.Fill;
            this._codesWelvavelControl.FocusedItem = null;
            this._codesWelvavelControl.FullRowSelect = true;
            this._codesWelvavelControl.GrandTotalTextDefault = null;
            this._codesWelvavelControl.HeaderStyle = ColumnHeaderStyle.Clickable;
            this._codesWelvavelControl.HighlightBackgroundColor = SystemColors.Highlight;
            this._codesWelvavelControl.HighlightForegroundColor = SystemColors.HighlightText;
            this._codesWelvavelControl.Location = new Point( 3, 32 );
            // Single-row selection guarantees that HighlightedCode refers to at most one row.
            this._codesWelvavelControl.MultiRowSelect = false;
            this._codesWelvavelControl.Name = "_codesWelvavelControl";
            this._codesWelvavelControl.RowHeight = -1;
            this._codesWelvavelControl.ShowCommandMenuOnRightClick = true;
            this._codesWelvavelControl.ShowGroups = false;
            this._codesWelvavelControl.Size = new Size( 622, 162 );
            this._codesWelvavelControl.SubTotalTextDefault = null;
            this._codesWelvavelControl.TabIndex = 0;
            this._codesWelvavelControl.TileSize = new Size( 0, 0 );
            this._codesWelvavelControl.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
            this._codesWelvavelControl.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
            this._codesWelvavelControl.UseAlternatingBackColors = true;
            // Enables the FormatCell events handled by OnCodeCellFormat, which draws the asterisk
            // text.
            this._codesWelvavelControl.UseCellFormatEvents = true;
            this._codesWelvavelControl.UseNotifyPropertyChanged = true;
            this._codesWelvavelControl.View = View.Details;
            // Handlers wired here: double-click selects a replacement, a selection change
            // re-queries the commands, cell formatting draws the asterisk, and the tooltip lists
            // the extra codes.
            this._codesWelvavelControl.MouseDoubleClick += new MouseEventHandler( this.OnCodeMouseDoubleClick );
            this._codesWelvavelControl.SelectionChanged += new EventHandler( this.OnCodeSelectionChanged );
            this._codesWelvavelControl.FormatCell += new EventHandler<FormatCellEventArgs>( this.OnCodeCellFormat );
            this._codesWelvavelControl.CellToolTipShowing += new EventHandler<ToolTipShowingEventArgs>( this.OnCodeCellTooltipShowing );
            // 
            // _middleTableLayoutPanel
            // 
            this._middleTableLayoutPanel.AutoSize = true;
            this._middleTableLayoutPanel.ColumnCount = 2;
            // The 54/46 split positions the two header labels roughly above the current and
            // replacement halves of the grid.
            this._middleTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 54F ) );
            this._middleTableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 46F ) );
            this._middleTableLayoutPanel.Controls.Add( this._currentCodeLabel, 0, 0 );
            this._middleTableLayoutPanel.Controls.Add( this._replacementCodeLabel, 1, 0 );
            this._middleTableLayoutPanel.Controls.Add( this._codesWelvavelControl, 0, 1 );
            this._middleTableLayoutPanel.Controls.Add( this._hintLabel, 0, 2 );
            this._middleTableLayoutPanel.Dock = DockStyle.Fill;
            this._middleTableLayoutPanel.Location = new Point( 5, 81 );
            this._middleTableLayoutPanel.Name = "_middleTableLayoutPanel";
            this._middleTableLayoutPanel.RowCount = 3;
            // Row 0 is a fixed 29-pixel strip for the labels, row 1 gives all remaining height to
            // the grid, and row 2 auto-sizes to the hint.
            this._middleTableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 29F ) );
            this._middleTableLayoutPanel.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            this._middleTableLayoutPanel.RowStyles.Add( new RowStyle() );
            this._middleTableLayoutPanel.Size = new Size( 628, 230 );
            this._middleTableLayoutPanel.TabIndex = 2;
            // 
            // _currentCodeLabel
            // 
            this._currentCodeLabel.AutoSize = true;
            this._currentCodeLabel.Dock = DockStyle.Left;
            this._currentCodeLabel.Location = new Point( 3, 0 );
            this._currentCodeLabel.Margin = new Padding( 3, 0, 3, 4 );
            this._currentCodeLabel.Name = "_currentCodeLabel";
            this._currentCodeLabel.Size = new Size( 69, 25 );
            this._currentCodeLabel.TabIndex = 5;
            this._currentCodeLabel.Text = "Current Code";
            this._currentCodeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _replacementCodeLabel
            // 
            this._replacementCodeLabel.AutoSize = true;
            this._replacementCodeLabel.Dock = DockStyle.Left;
            this._replacementCodeLabel.Location = new Point( 342, 0 );
            this._replacementCodeLabel.Margin = new Padding( 3, 0, 3, 4 );
            this._replacementCodeLabel.Name = "_replacementCodeLabel";
            this._replacementCodeLabel.Size = new Size( 98, 25 );
            this._replacementCodeLabel.TabIndex = 1;
            this._replacementCodeLabel.Text = "Replacement Code";
            this._replacementCodeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _hintLabel
            // 
            this._middleTableLayoutPanel.SetColumnSpan( this._hintLabel, 2 );
            this._hintLabel.Dock = DockStyle.Fill;
            this._hintLabel.Location = new Point( 8, 202 );
            this._hintLabel.Margin = new Padding( 8, 5, 3, 15 );
            this._hintLabel.Name = "_hintLabel";
            this._hintLabel.Size = new Size( 617, 13 );
            this._hintLabel.TabIndex = 4;
            // A template with one placeholder that OnLoad fills with the region's ADA CDT label.
            this._hintLabel.Text = "*Indicated that there is more than one {0} replacement code";
            // 
            // _emptyReplacementCodeRallatoErrorProvider
            // 
            this._emptyReplacementCodeRallatoErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            // The provider draws its icon inside this form, next to the Update button it is
            // attached to.
            this._emptyReplacementCodeRallatoErrorProvider.ContainerControl = this;
            this._emptyReplacementCodeRallatoErrorProvider.Icon = (Icon)resources.GetObject( "_emptyReplacementCodeRallatoErrorProvider.Icon" );
            // 
            // ApptReasonProcedureCodeReplacementForm
            // 
            this.AcceptButton = this._updateButton;
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._skipButton;
            this.ClientSize = new Size( 638, 345 );
            this.Controls.Add( this._middleTableLayoutPanel );
            this.Controls.Add( this._footerTableLayoutPanel );
            this.Controls.Add( this._headerLabel );
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject( "$this.Icon" );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApptReasonProcedureCodeReplacementForm";
            this.Padding = new Padding( 5 );
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // A title template. OnLoad replaces {0} with the region's CDT label.
            this.Text = "Select Replacement {0} Code";
            // Resumes layout in the reverse order of the suspend and BeginInit calls made at the
            // top of the method.
            this._footerTableLayoutPanel.ResumeLayout( false );
            ( (ISupportInitialize)this._codesWelvavelControl ).EndInit();
            this._middleTableLayoutPanel.ResumeLayout( false );
            this._middleTableLayoutPanel.PerformLayout();
            ( (ISupportInitialize)this._emptyReplacementCodeRallatoErrorProvider ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion // Windows Form Designer generated code
    }
}
