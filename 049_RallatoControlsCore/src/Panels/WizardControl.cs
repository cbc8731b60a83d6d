/*
 * Hosts a step-by-step wizard: each page's title is shown as a button in a left navigation column,
 * and the current page's Content is shown in a scrolling panel on the right. Pages is an
 * observable collection, and its add, remove and reset notifications create or drop the title
 * buttons and subscribe to title changes. Next, Back, page-button clicks, the commit button and
 * the CurrentPage setter all go through LoadPage. LoadPage notifies the outgoing and incoming
 * content, carries the DataContext forward, swaps the content control and refreshes the navigation
 * buttons. The external Next, Back and Commit buttons are wired only in OnCreateControl, so they
 * must be assigned before the control is created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Rallato.Controls.Core.Panels.Wizard;

namespace Rallato.Controls.Core.Panels
{
    [Designer(typeof(WizardControlDesigner), typeof(IDesigner))]
    public class WizardControl : UserControl
    {
        /// <summary>
        /// Backing store for CurrentPage. The setter assigns it before LoadPage runs.
        /// </summary>
        private IWizardPage _currentPage;
        /// <summary>
        /// Set to true while LoadPage runs. This makes the nested CurrentPage assignment return
        /// without reloading, and makes the setter skip its own OnNavigatedFrom call.
        /// </summary>
        private bool _isPageLoading;
        private bool _hideNavgationPanel;
        private Font _pageTabFont;
        /// <summary>
        /// Kept only so the PaddingAlt getter can return it. The value is applied by spreading it
        /// over the three child controls.
        /// </summary>
        private Padding _padding;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _mainTableLayoutPanel;
        private FlowLayoutPanel _pagesFlowLayoutPanel;
        private Label _verticalSeparator;
        private Panel _contentPanel;

        #region Constructors

        /// <summary>
        /// Pages is created and subscribed before InitializeComponent. PageTabFont is assigned
        /// after it, because that setter walks the navigation panel's controls, which must already
        /// exist.
        /// </summary>
        public WizardControl()
        {
            Pages = new ObservableCollection<IWizardPage>();
            Pages.CollectionChanged += OnPagesCollectionChanged;

            InitializeComponent();

            CommitButtonMoveToNextPage = true;

            ResizeRedraw = true;
            DoubleBuffered = true;

            HideNavgationPanel = false;

            // Together with the reset in LoadPage, this makes the content panel's scroll minimum
            // follow the preferred size of the page content just added.
            _contentPanel.ControlAdded += OnContentPanelControlAdded;

            PageTabFont = new Font(DefaultFont, FontStyle.Bold);
        }
        #endregion

        #region Public Properties

        [Browsable(false)]
        public Control ContentControl => _contentPanel;

        /// <summary>
        /// Left goes only to the navigation column and Right only to the content panel, while Top
        /// and Bottom go to all three columns. The inner edges between the columns stay zero. For
        /// example, Padding(10,5,10,5) gives a navigation margin of (10,5,0,5), a separator margin
        /// of (0,5,0,5) and content padding of (0,5,10,5).
        /// </summary>
        [Browsable(true),
         Category("Layout")]
        public Padding PaddingAlt
        {
            get => _padding;
            set
            {
                _padding = value;
                _pagesFlowLayoutPanel.Margin = new Padding(value.Left, value.Top, 0, value.Bottom);
                _verticalSeparator.Margin = new Padding(0, value.Top, 0, value.Bottom);
                _contentPanel.Padding = new Padding(0, value.Top, value.Right, value.Bottom);
            }
        }

        [Browsable(true),
         Category("Appearance")]
        public Font PageTabFont
        {
            get => _pageTabFont;
            // Pushes the font to the buttons that already exist. BuildPageButton applies it to
            // buttons created later.
            set
            {
                _pageTabFont = value;
                ApplyPageButtonFont();
            }
        }

        [Browsable(true),
         Category("Appearance"),
         DefaultValue(false)]
        public bool HideNavgationPanel
        {
            get => _hideNavgationPanel;
            // While this is false, OnResize can still hide the navigation column when the control
            // becomes narrow.
            set
            {
                _hideNavgationPanel = value;
                SetNavigationPanelVisibility(!value);
            }
        }

        [Browsable(true),
         Category("Wizard Navigation"),
         DefaultValue(true),
         Description("Indicates if Commit Button should load next page if possible.")]
        public bool CommitButtonMoveToNextPage { get; set; }

        [Browsable(true),
         Category("Wizard Navigation"),
         DefaultValue(false)]
        public bool HideNextWhenCommitButton { get; set; }

        [Browsable(true),
         Category("Wizard Navigation"),
         DefaultValue(false)]
        public bool HideNextOnLastPage { get; set; }
        [Browsable(true),
         Category("Wizard Navigation"),
         DefaultValue(false)]
        public bool HideBackOnFirstPage { get; set; }
        [Browsable(true),
         Category("Wizard Navigation")]
        public ButtonBase NextButton { get; set; }

        [Browsable(true),
         Category("Wizard Navigation")]
        public ButtonBase BackButton { get; set; }

        [Browsable(true),
         Category("Wizard Navigation")]
        public ButtonBase CommitButton { get; set; }

        [Browsable(true),
         Category("Wizard Navigation")]
        public ButtonBase CancelButton { get; set; }

        [Browsable(true),
         Category("Wizard Navigation")]
        public ButtonBase CloseButton { get; set; }

        [Browsable(true),
         Category("Wizard")]
        public IWizardPage CurrentPage
        {
            get => _currentPage;
            set
            {
                // The page being left hears OnNavigatedFrom here. The field is then set before
                // LoadPage runs, so LoadPage sees the new page as CurrentPage and the page keeps
                // the DataContext its caller gave it. When LoadPage assigns this property itself,
                // _isPageLoading makes the nested call return at once.
                if (!_isPageLoading && _currentPage != value && _currentPage?.Content is IWizardPageContent pageContent)
                {
                    pageContent.OnNavigatedFrom(_currentPage);
                }

                _currentPage = value;

                // LoadPage runs even when the same page is assigned again, so reassigning the
                // current page reloads it.
                LoadPage(_currentPage);
                Invalidate();
            }
        }

        /// <summary>
        /// The setter is private, so the collection instance, and with it the CollectionChanged
        /// subscription made in the constructor, cannot be replaced. Content serialization lets the
        /// designer write out the pages.
        /// </summary>
        [Browsable(true),
         Category("Wizard"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         Editor(typeof(WizardPagesCollectionEditor), typeof(UITypeEditor))]
        public ObservableCollection<IWizardPage> Pages { get; private set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the content and button state for the current page. Does nothing when no page is
        /// loaded.
        /// </summary>
        public void ReloadCurrentPage()
        {
            if (CurrentPage != null)
            {
                LoadPage(CurrentPage);
            }
        }

        /// <summary>
        /// With no current page, this loads the first page. Otherwise GetNextPage returns the
        /// current page itself when no enabled page follows, so the current page is simply
        /// reloaded. With no pages at all, LoadPage(null) only clears the content.
        /// </summary>
        public void Next()
        {
            IWizardPage page = Pages.FirstOrDefault();

            if (CurrentPage != null)
            {
                page = GetNextPage(CurrentPage);
            }

            LoadPage(page);
        }

        /// <summary>
        /// Mirror of Next: it steps back through GetPrevPage, and stays on the current page when no
        /// enabled page precedes it.
        /// </summary>
        public void Back()
        {
            IWizardPage page = Pages.FirstOrDefault();

            if (CurrentPage != null)
            {
                page = GetPrevPage(CurrentPage);
            }

            LoadPage(page);
        }

        /// <summary>
        /// Recomputes the enabled state and visibility of the navigation buttons and the page
        /// buttons without reloading the content. This applies changes to page flags.
        /// </summary>
        public void UpdateButtonsState()
        {
            ApplyButtonsState();
            ApplyButtonVisibility();
            ApplyPageButtonsState();
        }
        #endregion

        #region Protected

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (!HideNavgationPanel)
            {
                // Width / 2 uses integer division. With a 172-pixel navigation column the limit is
                // 258, so a width of 516 keeps the column and a width of 514 hides it.
                bool areButtonsColided = (Size.Width / 2) < (_pagesFlowLayoutPanel.Size.Width * 1.5);

                SetNavigationPanelVisibility(!areButtonsColided);
            }
        }

        /// <summary>
        /// Handlers are attached here, so buttons assigned after the control is created are never
        /// wired.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();


            if (NextButton != null)
            {
                NextButton.Click += OnNextButtonClick;
            }

            if (BackButton != null)
            {
                BackButton.Click += OnBackButtonClick;
            }

            if (CommitButton != null)
            {
                CommitButton.Click += OnCommitButtonClick;
            }

            // At run time the wizard always starts on the first page. In the designer, a
            // CurrentPage that is already chosen is kept.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                LoadPage(Pages.FirstOrDefault());
            }
            else
            {
                LoadPage(CurrentPage ?? Pages.FirstOrDefault());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private

        /// <summary>
        /// Only Reset, Add and Remove change the buttons, and added pages always get a button at
        /// the end. ApplyPageButtonsState maps button position i to Pages[i], so the button order
        /// must match the order of Pages.
        /// </summary>
        private void OnPagesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    Clear();
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    AddNewPages(e.NewItems.OfType<IWizardPage>());
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    RemovePages(e.OldItems.OfType<IWizardPage>());
                    break;
            }
        }

        private void OnContentPanelControlAdded(object sender, ControlEventArgs e)
        {
            // LoadPage resets this to zero just before adding page content, so the value comes
            // from the new content alone. The panel scrolls when it is smaller than that size.
            _contentPanel.AutoScrollMinSize = e.Control.PreferredSize;
        }

        private void RemovePages(IEnumerable<IWizardPage> pages)
        {
            foreach (IWizardPage page in pages)
            {
                UnsubscribePropertyChanged(page as INotifyPropertyChanged);
                RemovePageButton(page);
            }
        }

        /// <summary>
        /// A page that implements neither INotifyPropertyChanged nor IOwnerControlAware still gets
        /// a title button. It just receives no title updates and no owner reference.
        /// </summary>
        private void AddNewPages(IEnumerable<IWizardPage> pages)
        {
            foreach (IWizardPage page in pages)
            {
                SubscribePropertyChanged(page as INotifyPropertyChanged);
                TakeOwnership(page as IOwnerControlAware);
                AddPageButton(page);
            }
        }

        /// <summary>
        /// Detaches title listeners from the pages still in the collection, then removes every
        /// title button.
        /// </summary>
        private void Clear()
        {
            foreach (INotifyPropertyChanged currentPage in Pages.OfType<INotifyPropertyChanged>())
            {
                UnsubscribePropertyChanged(currentPage);
            }

            _pagesFlowLayoutPanel.Controls.Clear();
        }

        private void SubscribePropertyChanged(INotifyPropertyChanged propertyChangedAware)
        {
            if (propertyChangedAware != null)
            {
                propertyChangedAware.PropertyChanged += OnWizardPagePropertyChanged;
            }
        }

        private void UnsubscribePropertyChanged(INotifyPropertyChanged propertyChangedAware)
        {
            if (propertyChangedAware != null)
            {
                propertyChangedAware.PropertyChanged -= OnWizardPagePropertyChanged;
            }
        }

        private void TakeOwnership(IOwnerControlAware ownerAware)
        {
            if (ownerAware != null)
            {
                ownerAware.SetOwnerControl(this);
            }
        }

        /// <summary>
        /// Only a Title change is handled. The button is found by its Tag, so a page with no button
        /// is ignored.
        /// </summary>
        private void OnWizardPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IWizardPage page = sender as IWizardPage;

            if (e.PropertyName == nameof(IWizardPage.Title) && page != null)
            {
                WizardPageButton pageButton = FindPageButton(page);

                if (pageButton != null)
                {
                    pageButton.Text = page.Title;
                }
            }
        }

        private void RemovePageButton(IWizardPage page)
        {
            WizardPageButton pageButton = FindPageButton(page);

            if (pageButton != null)
            {
                pageButton.Click -= OnPageButtonClick;
                _pagesFlowLayoutPanel.Controls.Remove(pageButton);
            }

            // Invalidate(true) also repaints the remaining child buttons, whose layout has
            // shifted.
            _pagesFlowLayoutPanel.Invalidate(true);
        }

        private void AddPageButton(IWizardPage newPage)
        {
            _pagesFlowLayoutPanel.Controls.Add(BuildPageButton(newPage));
            _pagesFlowLayoutPanel.Invalidate();
        }

        /// <summary>
        /// Walks forward past disabled pages until it reaches an enabled page or the last page.
        /// With pages A, B, C, D where B and C are disabled, starting from A gives D. If D is
        /// disabled too, the walk stops at D and A is returned. From the last page the walk returns
        /// the page itself.
        /// </summary>
        private IWizardPage GetNextPage(IWizardPage page)
        {
            IWizardPage nextPage = page;

            int index = 0;

            do
            {
                index = Pages.IndexOf(nextPage) + 1;
                nextPage = Pages.Count > index ? Pages[index] : page;

            } while (!nextPage.IsEnabled && nextPage != Pages.Last());

            if (!nextPage.IsEnabled)
            {
                nextPage = page;
            }

            return nextPage;
        }

        /// <summary>
        /// Mirror of GetNextPage. It walks backward, stops at the first page, and falls back to the
        /// starting page when no enabled page precedes it.
        /// </summary>
        private IWizardPage GetPrevPage(IWizardPage page)
        {
            IWizardPage prevPage = page;
            int index = 0;

            do
            {
                index = Pages.IndexOf(prevPage) - 1;
                prevPage = index >= 0 ? Pages[index] : page;

            } while (!prevPage.IsEnabled && prevPage != Pages.First());

            if (!prevPage.IsEnabled)
            {
                prevPage = page;
            }

            return prevPage;
        }

        private WizardPageButton FindPageButton(IWizardPage page)
        {
            // Buttons are tied to pages only through Tag reference equality.
            return _pagesFlowLayoutPanel.Controls
                                        .OfType<WizardPageButton>()
                                        .FirstOrDefault(c => c.Tag == page);
        }

        private WizardPageButton BuildPageButton(IWizardPage page)
        {
            // Buttons start out not clickable. ApplyPageButtonsState later makes the buttons for
            // earlier pages clickable. The width is taken once, from the column's client width at
            // creation.
            var pageButton = new WizardPageButton
            {
                Width = _pagesFlowLayoutPanel.ClientSize.Width,
                IsHitTestVisible = false,
                TabStop = false,
                Font = PageTabFont,
                Text = page.Title,
                Tag = page
            };

            pageButton.Click += OnPageButtonClick;

            return pageButton;
        }

        private void OnPageButtonClick(object sender, EventArgs e)
        {
            // A sender without a page Tag gives LoadPage(null), which only clears the content.
            IWizardPage page = (sender as Control)?.Tag as IWizardPage;

            LoadPage(page);
        }

        private void OnNextButtonClick(object sender, EventArgs e)
        {
            Next();
        }

        private void OnBackButtonClick(object sender, EventArgs e)
        {
            Back();
        }

        private void OnCommitButtonClick(object sender, EventArgs e)
        {
            // The wizard's only reaction to a commit click is to advance, and never from the last
            // page. Any other commit handling is attached to the button from outside.
            if (CommitButtonMoveToNextPage && CurrentPage != Pages.Last())
            {
                Next();
            }
        }

        /// <summary>
        /// The steps run in this order: clear the old content, notify the outgoing page, copy its
        /// DataContext, switch CurrentPage, refresh the buttons, then notify and show the new
        /// content. The finally block resets the guard even if a page handler throws. For a null
        /// page, the content is cleared and the outgoing page is notified, but CurrentPage stays as
        /// it was.
        /// </summary>
        private void LoadPage(IWizardPage page)
        {
            if (_isPageLoading)
            {
                return;
            }

            try
            {
                _isPageLoading = true;

                _contentPanel.Controls.Clear();
                _contentPanel.Refresh();

                if (CurrentPage?.Content is IWizardPageContent pageContent)
                {
                    pageContent.OnNavigatedFrom(CurrentPage);
                }

                if (page != null)
                {
                    // The data object passes from the page being left to the page being entered,
                    // so every page visited shares it.
                    page.DataContext = CurrentPage?.DataContext;
                    // The setter's own LoadPage call returns at once because _isPageLoading is
                    // set, and the setter also skips its OnNavigatedFrom call.
                    CurrentPage = page;

                    ApplyPageButtonsState();
                    ApplyButtonsState();
                    ApplyButtonVisibility();

                    if (page.Content != null)
                    {
                        (page.Content as IWizardPageContent)?.OnNavigatedTo(page);

                        page.Content.Dock = DockStyle.Fill;
                        // Cleared before the Add, so the ControlAdded handler measures only the
                        // new content.
                        _contentPanel.AutoScrollMinSize = new Size(0, 0);
                        _contentPanel.Controls.Add(page.Content);
                    }
                }
            }
            finally
            {
                _isPageLoading = false;
            }
        }

        /// <summary>
        /// Depends only on position in Pages, not on which pages are enabled. Back is disabled on
        /// the first page and Next on the last.
        /// </summary>
        private void ApplyButtonsState()
        {
            if (BackButton != null)
            {
                BackButton.Enabled = CurrentPage != Pages.FirstOrDefault();
            }

            if (NextButton != null)
            {
                NextButton.Enabled = CurrentPage != Pages.LastOrDefault();
            }

        }

        /// <summary>
        /// Flags come from GetVisibilitySourcePage. HideBackOnFirstPage and HideNextOnLastPage
        /// override the page's own flags, and HideNextWhenCommitButton hides Next whenever Commit
        /// is shown. A visible Commit button takes focus. Close is shown exactly when Cancel is
        /// hidden, and it is always shown when there is no Cancel button. With no source page,
        /// nothing changes.
        /// </summary>
        private void ApplyButtonVisibility()
        {
            IWizardPage sourcePage = GetVisibilitySourcePage();

            if (sourcePage != null)
            {
                if (BackButton != null)
                {
                    if (HideBackOnFirstPage && CurrentPage == Pages.FirstOrDefault())
                    {
                            BackButton.Visible = false; 
                    }
                    else
                    {
                        BackButton.Visible = sourcePage.IsBackButtonVisible;
                    }
                    BackButton.Invalidate();
                }

                if (NextButton != null)
                {
                    if (HideNextOnLastPage && CurrentPage == Pages.LastOrDefault())
                    {
                        NextButton.Visible = false;
                    }
                    else if (HideNextWhenCommitButton)
                    {
                        NextButton.Visible = sourcePage.IsNextButtonVisible && !sourcePage.IsCommitButtonVisible;
                    }
                    else
                    {
                        NextButton.Visible = sourcePage.IsNextButtonVisible;
                    }
                    NextButton.Invalidate();
                }

                if (CommitButton != null)
                {
                    CommitButton.Visible = sourcePage.IsCommitButtonVisible;

                    if (sourcePage.IsCommitButtonVisible)
                    {
                        CommitButton.Focus();
                    }
                    CommitButton.Invalidate();
                }

                if (CancelButton != null)
                {
                    CancelButton.Visible = sourcePage.IsCancelButtonVisible;

                    if (CloseButton != null)
                    {
                        CloseButton.Visible = !CancelButton.Visible;
                        CloseButton.Invalidate();
                    }

                    CancelButton.Invalidate();
                }
                else if (CloseButton != null)
                {
                    CloseButton.Visible = true;
                }
            }
        }

        /// <summary>
        /// When the current page inherits, the loop scans from the start up to the current page and
        /// keeps the last page that does not inherit. If there is none, the first page is used. For
        /// example, A(own), B(inherit), C(inherit) gives A for C, and A(own), B(own), C(inherit)
        /// gives B.
        /// </summary>
        private IWizardPage GetVisibilitySourcePage()
        {
            IWizardPage result = Pages.FirstOrDefault();

            if (CurrentPage?.InheritButtonVisibility == true)
            {
                foreach (IWizardPage currentPage in Pages)
                {
                    if (!currentPage.InheritButtonVisibility)
                    {
                        result = currentPage;
                    }

                    if (currentPage == CurrentPage)
                    {
                        break;
                    }
                }
            }
            else
            {
                result = CurrentPage;
            }

            return result;
        }

        /// <summary>
        /// The null checks let this run before InitializeComponent has created the child controls.
        /// </summary>
        private void SetNavigationPanelVisibility(bool visible)
        {
            if (_pagesFlowLayoutPanel != null)
            {
                _pagesFlowLayoutPanel.Visible = visible;
            }

            if (_verticalSeparator != null)
            {
                _verticalSeparator.Visible = visible;
            }
        }

        /// <summary>
        /// On a summary page, every title is enabled but none is clickable, and only the current
        /// one is selected and tab-stoppable. Otherwise, for four pages with the current page at
        /// index 2, buttons 0 and 1 are enabled and clickable, button 2 is selected but not
        /// clickable, and button 3 is disabled. Disabled pages are always fully inert. If the
        /// current page has no button, the index is -1, so every button counts as not passed and is
        /// disabled.
        /// </summary>
        private void ApplyPageButtonsState()
        {
            List<WizardPageButton> pageButtons = _pagesFlowLayoutPanel
                                                .Controls
                                                .OfType<WizardPageButton>()
                                                .ToList();

            WizardPageButton currentPageButton = FindPageButton(CurrentPage);

            if (CurrentPage?.IsSummaryPage == true)
            {
                foreach (WizardPageButton pageButton in pageButtons)
                {
                    bool isCurrentSelected = pageButton == currentPageButton;

                    pageButton.IsHitTestVisible = false;
                    pageButton.TabStop = isCurrentSelected;
                    pageButton.IsSelected = isCurrentSelected;
                    pageButton.Enabled = true;
                }
            }
            else
            {
                int currentPageIndex = pageButtons.IndexOf(currentPageButton);

                foreach (WizardPageButton pageButton in pageButtons)
                {
                    bool passed = pageButtons.IndexOf(pageButton) < currentPageIndex;
                    bool notPassed = pageButtons.IndexOf(pageButton) > currentPageIndex;

                    if (Pages[pageButtons.IndexOf(pageButton)].IsEnabled)
                    {
                        pageButton.IsHitTestVisible = passed;
                        pageButton.TabStop = passed;
                        pageButton.IsSelected = pageButton == currentPageButton;
                        pageButton.Enabled = !notPassed;
                    }
                    else
                    {
                        pageButton.IsHitTestVisible = false;
                        pageButton.TabStop = false;
                        pageButton.IsSelected = false;
                        pageButton.Enabled = false;
                    }
                }
            }

        }


        private void ApplyPageButtonFont()
        {
            // ToList takes a snapshot of the buttons before they are changed.
            foreach (WizardPageButton pageButton in _pagesFlowLayoutPanel.Controls.OfType<WizardPageButton>().ToList())
            {
                pageButton.Font = PageTabFont;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._pagesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._verticalSeparator = new System.Windows.Forms.Label();
            this._contentPanel = new System.Windows.Forms.Panel();
            this._mainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainTableLayoutPanel
            // 
            this._mainTableLayoutPanel.ColumnCount = 3;
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.Controls.Add(this._pagesFlowLayoutPanel, 0, 0);
            this._mainTableLayoutPanel.Controls.Add(this._verticalSeparator, 1, 0);
            this._mainTableLayoutPanel.Controls.Add(this._contentPanel, 2, 0);
            this._mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
            this._mainTableLayoutPanel.RowCount = 1;
            this._mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._mainTableLayoutPanel.Size = new System.Drawing.Size(682, 352);
            this._mainTableLayoutPanel.TabIndex = 0;
            // 
            // _pagesFlowLayoutPanel
            // 
            this._pagesFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pagesFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._pagesFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._pagesFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._pagesFlowLayoutPanel.Name = "_pagesFlowLayoutPanel";
            this._pagesFlowLayoutPanel.Size = new System.Drawing.Size(172, 352);
            this._pagesFlowLayoutPanel.TabIndex = 1;
            this._pagesFlowLayoutPanel.WrapContents = false;
            // 
            // _verticalSeparator
            // 
            this._verticalSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._verticalSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this._verticalSeparator.Location = new System.Drawing.Point(172, 0);
            this._verticalSeparator.Margin = new System.Windows.Forms.Padding(0);
            this._verticalSeparator.Name = "_verticalSeparator";
            this._verticalSeparator.Size = new System.Drawing.Size(2, 352);
            this._verticalSeparator.TabIndex = 2;
            // 
            // _contentPanel
            // 
            this._contentPanel.AutoScroll = true;
            this._contentPanel.AutoScrollMargin = new System.Drawing.Size(0, 16);
            this._contentPanel.AutoScrollMinSize = new System.Drawing.Size(400, 352);
            this._contentPanel.AutoSize = true;
            this._contentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._contentPanel.Location = new System.Drawing.Point(174, 0);
            this._contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(508, 352);
            this._contentPanel.TabIndex = 3;
            // 
            // WizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainTableLayoutPanel);
            this.Name = "WizardControl";
            this.Size = new System.Drawing.Size(682, 352);
            this._mainTableLayoutPanel.ResumeLayout(false);
            this._mainTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
