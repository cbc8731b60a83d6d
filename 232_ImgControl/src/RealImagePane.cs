/*
 * Hosts an image list inside a WinForms user control and keeps an Infragistics toolbar in step
 * with the shared image Service. The nested ImageListPanel starts the image service when it is
 * built and receives the service's registered window messages. It forwards refresh and selection
 * messages to Service, and date and category messages up to this pane. Init must be called after
 * construction: it builds the panel, fills the category and date combos, syncs the thumbnail and
 * view-by-teeth buttons, and subscribes to Service events that re-run ShowToolbar. Toolbar clicks
 * write choices back to Service, and several methods detach their own handlers while they set tool
 * state so those updates are not echoed back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Src_Settings_Svc = Rallato.SettingsEngine;

using Rallato.Common;
using Rallato.Controls;
using Rallato.POAssist;
using Rallato.Common.Shared;
using Rallato.Shared.Legacy;

using Img.Image;
using static Img.Image.RallatoImage;

using Pelnero.Common.Helpers;

namespace Img.Control
{
	public class RealImagePane : System.Windows.Forms.UserControl, Rallato.SettingsEngine.ISettingEngineAware, IImagePane
    {
        /// <summary>
        /// Tool keys shared by the designer code, which creates tools under these keys, and by the
        /// handlers, which look tools up and switch on them in ToolbarsManager_ToolClick; renaming
        /// one on only one side breaks the lookup.
        /// </summary>
        internal const string SMALL_THUMBNAIL_KEY   = "SmallThumbnail";
        internal const string MEDIUM_THUMBNAIL_KEY = "MediumThumbnail";
        internal const string LARGE_THUMBNAIL_KEY   = "LargeThumbnail";
        public const string VIEW_BY_SELECTED_TEETH_KEY = "ViewBySelectedTeeth";
        public const string CATEGORY_KEY = "ImageCategory";
        public const string DATE_KEY = "ImageDate";
        internal const string ASSIGN_TEETH_TO_IMAGES = "AssignTeethToImages";
        internal const string CLEAR_SELECTED    = "ClearSelected";
        internal const string VIEW_SELECTED     = "ViewSelected";

        // Module-specific variables
        private ImagePaneVoice _ipVoice;
        /// <summary>
        /// Stays null until InitializeVoice is given a provider whose voice is initialized.
        /// </summary>
        public ImagePaneVoice ipVoice
        {
            get
            {
                return _ipVoice;
            }
        }

        /// <summary>
        /// Holds every toolbar tool; all tool access in this class is a lookup by key in its Tools
        /// collection.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImagePane_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImagePane_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImagePane_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImagePane_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar imagePaneStatusBar;

        private System.ComponentModel.IContainer components;
        private ImageListPanel ImagePanePanel;


        #region ImageListPanel
        /// <summary>
        /// Panel that the image service draws its list into; its handle and client rectangle are
        /// passed to Service.MoveImageList on each layout.
        /// </summary>
        public class ImageListPanel : Panel
        {
            // our private Image messages
            private int m_ImgRefreshImagesMsg = 0;
            private int m_ImgImagesSelectedMsg = 0;
            private int m_ImgRefreshDatesMsg = 0;
            private int m_ImgRefreshImageTypeMsg = 0;

            public ImageListPanel()
				: base()
            {
                // InitImage receives this panel, so it must run here in the constructor; the pane
                // checks Service.ImageIsInitialized only after building the panel.
                if (Service.ImageIsInstalled)
                {
                    // we might possibly want to display an error if this were to happen...
                    if (Service.InitImage(this))
                    {
                        // setup these messages to be directed to the panel to be recieved by WndProc
                        m_ImgRefreshImagesMsg = Service.ImgRefreshMsg;
                        m_ImgImagesSelectedMsg = Service.ImgImagesSelectedMsg;
                        m_ImgRefreshDatesMsg = Service.ImgDatesRefreshMsg;
                        m_ImgRefreshImageTypeMsg = Service.ImgTableTypeRefreshMsg;
                    }
                }
			}

            ~ImageListPanel()
            {
                this.Dispose(false);
            }

            /// <summary>
            /// Hides the image list, zeroes the message ids, and ends the image service if it was
            /// initialized, all before base disposal; the finalizer also reaches this path, with
            /// disposing false.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // if we are visible, then we need to just get away from the border
                if (Service.ImageListVisible)
                    Service.ImageListVisible = false;

                // just in case...
                m_ImgRefreshImagesMsg = 0;
                m_ImgImagesSelectedMsg = 0;
                m_ImgRefreshDatesMsg = 0;
                m_ImgRefreshImageTypeMsg = 0;

                // see if we need to terminate the Image Object, if it was initialized...
                if (Service.ImageIsInitialized)
                    Service.TermImage();

                base.Dispose (disposing);
            }

            /// <summary>
            /// Date and image-type messages are cast to the parent RealImagePane, so this panel
            /// must be parented by one; every message, matched or not, still goes on to
            /// base.WndProc.
            /// </summary>
            protected override void WndProc(ref System.Windows.Forms.Message msg)
            {
                if (msg.Msg == m_ImgRefreshImagesMsg)
                    // a refresh has been called
                    Service.RefreshImages(msg.WParam, msg.LParam);

                else if (msg.Msg == m_ImgImagesSelectedMsg)
                    // an ImageListPanel message was received telling us that the number of images selected has changed
                    Service.RefreshImagesSelected(msg.WParam, msg.LParam);

                else if (msg.Msg == m_ImgRefreshDatesMsg)
                    // load up image dates
                    ((RealImagePane)(this.Parent)).RefreshDates(msg.WParam, msg.LParam);

                else if (msg.Msg == m_ImgRefreshImageTypeMsg)
                    // change the image type
                    ((RealImagePane)(this.Parent)).RefreshImageType(msg.WParam, msg.LParam);

                base.WndProc (ref msg);
            }

            /// <summary>
            /// Every invalidation of the panel asks Service to redraw the images; an exception is
            /// shown in a message box and base handling still runs.
            /// </summary>
            protected override void OnInvalidated(System.Windows.Forms.InvalidateEventArgs e)
            {   // we need to refresh
                try
                {
                    Service.RefreshImages();
                }
                catch (Exception img_exp)
                {
                    RallatoMessageBox.Show(img_exp.Message,
                                    "error");
                }

                base.OnInvalidated (e);
            }

            /// <summary>
            /// Each layout pass moves the image list to the panel's current client rectangle and
            /// passes the panel's visibility along with it.
            /// </summary>
            protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
            {
                // move the image list control
                try
                {
                    Service.MoveImageList(this.Handle, this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height,
                                        this.Visible);
                }
                catch (Exception img_exp)
                {
                    RallatoMessageBox.Show(img_exp.Message,
                                    "error");
                }

                base.OnLayout (levent);
            }

            /// <summary>
            /// Clamps the panel to a minimum size for the current thumbnail size; for example, a
            /// width of 80 with small thumbnails becomes 96, while a width of 200 is left as it is.
            /// </summary>
            protected override void OnResize(System.EventArgs e)
            {
                try {
                    int w = this.Width;
                    int h = this.Height;
                    // Medium-thumbnail minimums, which also apply to any size the switch below
                    // does not list.
                    int wMin = 116;  //Size of normal thumbnail.
                    int hMin = 158;

                    switch(Service.ThumbnailSize)
                    {
                        case ThumbnailSizeType.SmallThumbnail : 
                            wMin = 96;
                            hMin = 161;
                            break;
                        
                        case ThumbnailSizeType.LargeThumbnail:
                            wMin = 156;
                            hMin = 163;
                            break;
                    }

                    if (w < wMin)
                        w = wMin;

                    if (h < hMin)
                        h = hMin;

                    this.Width = w;
                    this.Height = h;

                    base.OnResize (e);
                }
                catch (Exception img_exp)
                {
                    RallatoMessageBox.Show(img_exp.Message,
                                    "error");
                }
            }
        }
        #endregion

        #region ImageCategory
        /// <summary>
        /// Combo item whose DataValue holds the ImageType and whose DisplayText holds the label;
        /// the category handlers cast combo items back to this type.
        /// </summary>
        private class ImageCategory : ValueListItem
        {
            public ImageCategory(ImageType type, string name) : base()
            {
                this.DataValue = type;
                this.DisplayText = name;
            }
        }
        #endregion

        /// <summary>
        /// Both properties look up the same tool by key; the designer code creates it hidden and
        /// disabled, so the host must set these to show or use it.
        /// </summary>
        public bool ShowAddToCasePresentationOutlineButton
        {
            get
            {
                return ((ButtonTool)(this.ToolbarsManager.Tools["AddToCasePresentationOutline"])).SharedProps.Visible;
            }
            set
            {
                ((ButtonTool)(this.ToolbarsManager.Tools["AddToCasePresentationOutline"])).SharedProps.Visible = value;
            }
        }

        public bool EnableAddToCasePresentationOutlineButton
        {
            get
            {
                return ((ButtonTool)(this.ToolbarsManager.Tools["AddToCasePresentationOutline"])).SharedProps.Enabled;
            }
            set
            {
                ((ButtonTool)(this.ToolbarsManager.Tools["AddToCasePresentationOutline"])).SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Raised from ToolbarsManager_ToolClick with the selected images' info list when the
        /// add-to-outline button is clicked.
        /// </summary>
        public event ImagePane.AddToCasePresentationOutlineHandler AddToCasePresentationOutline;

        #region visibility
        /// <summary>
        /// Keeps Service's image-list visibility in step with this pane; a failure is reported in a
        /// message box and base handling still runs.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            try
            {
                Service.ImageListVisible = this.Visible;
            }
            catch (Exception img_exp)
            {
                RallatoMessageBox.Show(img_exp.Message,
                                "error");
            }
            base.OnVisibleChanged (e);
        }
        #endregion

        #region Init
        /// <summary>
        /// Building the panel is what starts the image service (see the ImageListPanel
        /// constructor). Dock Fill makes the panel take whatever space the toolbar dock areas
        /// leave, so the location and size set here do not fix its final bounds.
        /// </summary>
        private void InitializeImageListPanel()
        {
            this.ImagePanePanel = new ImageListPanel();
            ImagePanePanel.AutoScroll = true;
            ImagePanePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            ImagePanePanel.Location = new System.Drawing.Point(0, 59);
            ImagePanePanel.Name = "ImagePanePanel";
            ImagePanePanel.Size = new System.Drawing.Size(346, 218);
            ImagePanePanel.TabIndex = 5;

            Controls.Add(ImagePanePanel);

            // When the registry check fails, the tool is hidden from both the toolbar and the
            // customizer.
            if (!IsGuruRegInstalled())
            {
                ToolbarsManager.Tools["Guru"].SharedProps.ShowInCustomizer = false;
                ToolbarsManager.Tools["Guru"].SharedProps.Visible = false;
            }
        }

        /// <summary>
        /// Fills the category combo with one ImageCategory per ImageType and selects the entry that
        /// matches Service.ImageListType; if none matches, no entry is selected.
        /// </summary>
        private void InitializeImageCategories()
        {
            ComboBoxTool cmbTool = (ComboBoxTool)(this.ToolbarsManager.Tools[CATEGORY_KEY]);

            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.ALL, "<All>"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.XRAY, "X-ray"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.ACUCAMPC,   "Intraoral"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.COSMETIC,    "Cosmetic"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.PHOTO_ID,    "PhotoID"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.MOVIES,       "Movies"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.OTHER,      "Misc"));
            cmbTool.ValueList.ValueListItems.Add(new ImageCategory(ImageType.UNASSIGNED, "Unassigned"));

            // The handler is attached once, here; RefreshImageType later detaches and reattaches
            // it around its own selection changes.
            cmbTool.ToolValueChanged += new ToolEventHandler(Category_ToolValueChanged);

            ImageType imageType = Service.ImageListType;

            for (int index = 0; index < cmbTool.ValueList.ValueListItems.Count; index++)
            {
                if ((ImageType)(((ImageCategory)cmbTool.ValueList.ValueListItems[index]).DataValue) == imageType)
                {
                    cmbTool.SelectedIndex = index;
                }
            }
        }


        #region RefreshImageType
        /// <summary>
        /// wParam carries the ImageType as an integer, and lParam is not used. The combo selection
        /// changes without Category_ToolValueChanged running, so the new type is not written back
        /// to Service.
        /// </summary>
        public void RefreshImageType(IntPtr wParam, IntPtr lParam)
        {
            ImageType imageType = (ImageType)(wParam.ToInt32());

            ComboBoxTool cmbTool = (ComboBoxTool)(this.ToolbarsManager.Tools[CATEGORY_KEY]);

            for (int index = 0; index < cmbTool.ValueList.ValueListItems.Count; index++)
            {
                if ((ImageType)(((ImageCategory)cmbTool.ValueList.ValueListItems[index]).DataValue) == imageType)
                {
                    // Detaching first keeps this programmatic selection from reaching
                    // Category_ToolValueChanged; the handler is reattached right after, so it
                    // stays subscribed exactly once.
                    cmbTool.ToolValueChanged -= new ToolEventHandler(Category_ToolValueChanged);
                    cmbTool.SelectedIndex = index;
                    cmbTool.ToolValueChanged += new ToolEventHandler(Category_ToolValueChanged);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sends the user's chosen category to Service; the cast holds because every item in this
        /// combo is an ImageCategory.
        /// </summary>
        private void Category_ToolValueChanged(object sender, ToolEventArgs e)
        {
            ComboBoxTool cmbTool = (ComboBoxTool)(this.ToolbarsManager.Tools[CATEGORY_KEY]);
            Service.ImageListType = (ImageType)(((ImageCategory)cmbTool.SelectedItem).DataValue);

        }

        #region RefreshDates
        /// <summary>
        /// Rebuilds the date combo from a native array. wParam is the number of entries and lParam
        /// points to that many 32-bit packed dates. Index 0 is always an "&lt;All&gt;" entry
        /// holding DateTime.MinValue. The value-changed handler stays detached until the list is
        /// rebuilt and a selection is made, so none of this is written back to Service.
        /// </summary>
        public void RefreshDates(IntPtr wParam, IntPtr lParam)
        {
            ComboBoxTool cmbTool = (ComboBoxTool)(this.ToolbarsManager.Tools[DATE_KEY]);

            cmbTool.ToolValueChanged -= new ToolEventHandler(Date_ToolValueChanged);

            cmbTool.ValueList.ValueListItems.Clear();
            cmbTool.ValueList.ValueListItems.Add(DateTime.MinValue, "<All>");


            // A count of zero or less leaves only the "<All>" entry, which the fallback below then
            // selects unless Service's current date is DateTime.MinValue.
            int numDates = wParam.ToInt32();
            if (numDates > 0)
            {
                UInt32 lDate = 0;
                int nDay, nMonth, nYear;
                int index;

                for (index = 0; index < numDates; index++)
                {
                    // Entries are 4 bytes apart, the size of a UInt32, so entry 2 is read at byte
                    // offset 8.
                    lDate = (UInt32)Marshal.ReadInt32(lParam, (int)(index*Marshal.SizeOf(lDate)));

                    // Packing is year * 65536 + month * 256 + day: the low byte is the day, the
                    // next byte is the month, and the upper 16 bits are the year. A day or month
                    // that does not form a real date makes the DateTime constructor throw.
                    nDay = (int)(lDate % 256);
                    nMonth = (int)((lDate >> 8) % 256);
                    nYear = (int)(lDate >> 16);

                    DateTime dt = new DateTime((int)nYear, (int)nMonth, (int)nDay);

					string s = dt.ToShortDateString();

					cmbTool.ValueList.ValueListItems.Add(dt, s);
                }
            }

            // now select the one that we want to
            DateTime currDate = Service.ImageListDate;
            // Reselects the entry equal to Service.ImageListDate, so a date the user already chose
            // survives a rebuild whenever it is still in the list.
            bool found = false;
            foreach (ValueListItem item in cmbTool.ValueList.ValueListItems)
            {
                if ((DateTime)(item.DataValue) == currDate)
                {
                    cmbTool.SelectedItem = item;
                    found = true;
                    break;
                }
            }

            // Falls back to the "<All>" entry at index 0 when the current date is missing from the
            // new list.
            if (!found)
                cmbTool.SelectedIndex = 0;

            cmbTool.ToolValueChanged += new ToolEventHandler(Date_ToolValueChanged);
        }
        #endregion

        /// <summary>
        /// Seeds the date combo with only the "&lt;All&gt;" entry and selects it; real dates arrive
        /// later through RefreshDates.
        /// </summary>
        private void InitializeImageDates()
        {
            ComboBoxTool cmbTool = (ComboBoxTool)(this.ToolbarsManager.Tools[DATE_KEY]);

            cmbTool.ValueList.ValueListItems.Clear();
            cmbTool.ValueList.ValueListItems.Add(DateTime.MinValue, "<All>");
            cmbTool.SelectedIndex = 0;

            cmbTool.ToolValueChanged += new ToolEventHandler(Date_ToolValueChanged);
        }

        /// <summary>
        /// Writes the chosen date to Service only when it differs from the current one, so
        /// reselecting the same entry causes no update.
        /// </summary>
        private void Date_ToolValueChanged(object sender, ToolEventArgs e)
        {
            ComboBoxTool cmbTool = (ComboBoxTool)(this.ToolbarsManager.Tools[DATE_KEY]);
            ValueListItem item = cmbTool.SelectedItem as ValueListItem;
            if (item != null)
            {
                DateTime dt = (DateTime)(item.DataValue);
                if (dt != Service.ImageListDate)
                {
                    Service.ImageListDate = dt;
                }
            }
        }


        /// <summary>
        /// Sets the button's checked state without raising ToolClick, then subscribes to Service
        /// changes. ImagePane_Init removes and re-adds that same handler, which leaves exactly one
        /// subscription.
        /// </summary>
        private void InitializeViewBySelectedTeeth(bool ViewBySelectedTeeth)
        {
            CheckMenuItem(VIEW_BY_SELECTED_TEETH_KEY, ViewBySelectedTeeth);
            Service.ViewBySelectedTeethChanged += new ViewBySelectedTeethChangedHandler(ViewBySelectedTeethChanged);
        }

        // Called by Image.dll when the ViewBySelectedTeeth setting has been changed.
        public void ViewBySelectedTeethChanged(object o, bool viewBySelectedTeeth)
        {
            CheckMenuItem(VIEW_BY_SELECTED_TEETH_KEY, viewBySelectedTeeth);
        }
        #endregion

        #region ImageToolbar
        /// <summary>
        /// Enables or disables each tool from the matching Service capability flag; it is re-run on
        /// every patient, image-selection or tooth-selection change, so tool states always follow
        /// the latest Service state.
        /// </summary>
        public void ShowToolbar()
        {
            bool modulesEnabled = Service.CanDoSwitchImageModule;
            ToolbarsManager.Tools["EasyIntraoral"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["AdvancedIntraoral"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["CosmeticImaging"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["VideoConferencing"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["MoviesTV"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["PatientEducation"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["SlideShow"].SharedProps.Enabled = modulesEnabled;
            ToolbarsManager.Tools["DigitalXray"].SharedProps.Enabled = modulesEnabled;

            bool thumbnailsEnabled = Service.CanDoSelectThumbnailSize;
            ToolbarsManager.Tools[SMALL_THUMBNAIL_KEY].SharedProps.Enabled = thumbnailsEnabled;
            ToolbarsManager.Tools[MEDIUM_THUMBNAIL_KEY].SharedProps.Enabled = thumbnailsEnabled;
            ToolbarsManager.Tools[LARGE_THUMBNAIL_KEY].SharedProps.Enabled = thumbnailsEnabled;

            ToolbarsManager.Tools[ASSIGN_TEETH_TO_IMAGES].SharedProps.Enabled = Service.CanDoAssignTeethToImages;
            ToolbarsManager.Tools[CLEAR_SELECTED].SharedProps.Enabled = Service.CanDoClearSelectedImages;
            ToolbarsManager.Tools[VIEW_BY_SELECTED_TEETH_KEY].SharedProps.Enabled = Service.CanDoViewImagesForTeeth;
            ToolbarsManager.Tools[VIEW_SELECTED].SharedProps.Enabled = Service.CanDoViewSelectedImages;
            ToolbarsManager.Tools[CATEGORY_KEY].SharedProps.Enabled = Service.CanDoSelectImageListType;
            ToolbarsManager.Tools[DATE_KEY].SharedProps.Enabled = Service.CanDoSelectImageDates;
            // The Guru tool uses the same flag as View Selected, since both act on the current
            // selection.
            ToolbarsManager.Tools["Guru"].SharedProps.Enabled = Service.CanDoViewSelectedImages;
        }

        // Called by Image.dll when the Image Patient has been changed.
        public void ImagePatientChanged(object o, Patient patient)
        {
            ShowToolbar();
        }

        // Called by Image.dll when selection has changed.
        public void ImagesSelectedChanged(object o, int imagesSelected)
        {
            ShowToolbar();
        }

        // Called by Image.dll when selection has changed.
        public void TeethSelectedChanged(object o, int teethSelected)
        {
            ShowToolbar();
        }
        #endregion

        /// <summary>
        /// Only builds the controls; nothing touches the image service until Init is called.
        /// </summary>
        public RealImagePane()
		{
			InitializeComponent();
            this.Load += new System.EventHandler(this.ImagePane_Load);
		}

 		#region Init
		public void Init()
		{
			this.ImagePane_Init();
		}
		/// <summary>
		/// Runs only while the image service is uninitialized, so a second Init call does nothing
		/// once startup has succeeded. If building the panel does not initialize the service, the
		/// combos, toolbar state and event subscriptions are all skipped.
		/// </summary>
		private void ImagePane_Init()
		{
			if (Service.ImageIsUninitialized)
			{
				InitializeImageListPanel();

				// Don't call the image ctrl object until it is actually initialized...
 
				if (Service.ImageIsInitialized)
				{
					InitializeImageCategories();
					InitializeImageDates();

					// Passing the service's own size leaves the service value unchanged and only
					// syncs the three thumbnail buttons to it.
					SetThumbnailSize(Service.ThumbnailSize);

					InitializeViewBySelectedTeeth(Service.ViewBySelectedTeeth);

					ShowToolbar();

					//subscribe to change events
					Service.ImagePatientChanged +=  new ImagePatientChangedHandler(this.ImagePatientChanged);
					Service.ImagesSelectedChanged += new ImagesSelectedChangedHandler(this.ImagesSelectedChanged);
					Service.TeethSelectedChanged += new TeethSelectedChangedHandler(this.TeethSelectedChanged);
					// InitializeViewBySelectedTeeth has already added this handler, so removing it
					// before adding it again leaves one subscription, not two.
					Service.ViewBySelectedTeethChanged -= new ViewBySelectedTeethChangedHandler(this.ViewBySelectedTeethChanged);
					Service.ViewBySelectedTeethChanged += new ViewBySelectedTeethChangedHandler(this.ViewBySelectedTeethChanged);

					//Init the Layout
					Service.MoveImageList(ImagePanePanel.Handle, ImagePanePanel.ClientRectangle.X,
						ImagePanePanel.ClientRectangle.Y, ImagePanePanel.ClientRectangle.Width,
						ImagePanePanel.ClientRectangle.Height, ImagePanePanel.Visible);
				}
            }			

		}
		private void ImagePane_Load(object sender, System.EventArgs e)
		{
			if ( DesignMode ) return;
		}
		#endregion

        #region Dispose
        /// <summary>
        /// Service events are unsubscribed only while the service is initialized, which matches the
        /// condition under which ImagePane_Init subscribed them.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if (Service.ImageIsInitialized)
			{
				Service.ViewBySelectedTeethChanged -= new ViewBySelectedTeethChangedHandler(this.ViewBySelectedTeethChanged);
				Service.ImagesSelectedChanged -= new ImagesSelectedChangedHandler(this.ImagesSelectedChanged);
				Service.TeethSelectedChanged -= new TeethSelectedChangedHandler(this.TeethSelectedChanged);
				Service.ImagePatientChanged -= new ImagePatientChangedHandler(this.ImagePatientChanged);
			}

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region WndProc
        /// <summary>
        /// Once the image service is initialized, every message to the pane is offered to it first
        /// and then passed on to the base control.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message message)
		{
			// see if the ImageCtrl is here yet...
			if (Service.ImageIsInitialized)
			{
                // we will check the message to see if this was for the image control...
				Service.HandleImageMessage(ref message);
			}

			base.WndProc (ref message);
		}
        #endregion

        #region Image List Panel Events
        private void OnImagePanePanel_VisibleChanged(object sender, System.EventArgs e)
        {
            try
            {
                Service.ImageListVisible = ImagePanePanel.Visible;
            }
            catch (Exception img_exp)
            {
                RallatoMessageBox.Show(img_exp.Message,
                                "error");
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
            this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ImagePaneToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ImagePaneToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool EasyIntraoral = new Infragistics.Win.UltraWinToolbars.ButtonTool("EasyIntraoral");
			Infragistics.Win.UltraWinToolbars.ButtonTool AdvancedIntraoral = new Infragistics.Win.UltraWinToolbars.ButtonTool("AdvancedIntraoral");
			Infragistics.Win.UltraWinToolbars.ButtonTool CosmeticImaging = new Infragistics.Win.UltraWinToolbars.ButtonTool("CosmeticImaging");
			Infragistics.Win.UltraWinToolbars.ButtonTool VideoConferencing = new Infragistics.Win.UltraWinToolbars.ButtonTool("VideoConferencing");
			Infragistics.Win.UltraWinToolbars.ButtonTool MoviesTV = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoviesTV");
			Infragistics.Win.UltraWinToolbars.ButtonTool PatientEducation = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientEducation");
			Infragistics.Win.UltraWinToolbars.ButtonTool SlideShow = new Infragistics.Win.UltraWinToolbars.ButtonTool("SlideShow");
			Infragistics.Win.UltraWinToolbars.ButtonTool DigitalXray = new Infragistics.Win.UltraWinToolbars.ButtonTool("DigitalXray");
			Infragistics.Win.UltraWinToolbars.StateButtonTool SmallThumbnail = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.SMALL_THUMBNAIL_KEY, "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool MediumThumbnail = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.MEDIUM_THUMBNAIL_KEY, "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool LargeThumbnail = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.LARGE_THUMBNAIL_KEY, "");
			Infragistics.Win.UltraWinToolbars.ButtonTool AssignTeethToImages = new Infragistics.Win.UltraWinToolbars.ButtonTool(RealImagePane.ASSIGN_TEETH_TO_IMAGES);
			Infragistics.Win.UltraWinToolbars.ButtonTool ClearSelected = new Infragistics.Win.UltraWinToolbars.ButtonTool(RealImagePane.CLEAR_SELECTED);
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewBySelectedTeeth = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.VIEW_BY_SELECTED_TEETH_KEY, "");
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewSelected = new Infragistics.Win.UltraWinToolbars.ButtonTool(RealImagePane.VIEW_SELECTED);
			Infragistics.Win.UltraWinToolbars.ButtonTool AddToCasePresentationOutline = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddToCasePresentationOutline");
			Infragistics.Win.UltraWinToolbars.ButtonTool Guru = new Infragistics.Win.UltraWinToolbars.ButtonTool("Guru");
			Infragistics.Win.UltraWinToolbars.LabelTool ImageDateLabel = new Infragistics.Win.UltraWinToolbars.LabelTool("ImageDateLabel");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool ImageDate = new Infragistics.Win.UltraWinToolbars.ComboBoxTool(RealImagePane.DATE_KEY);
			Infragistics.Win.UltraWinToolbars.LabelTool ImageCategoryLabel = new Infragistics.Win.UltraWinToolbars.LabelTool("ImageCategoryLabel");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool ImageCategory = new Infragistics.Win.UltraWinToolbars.ComboBoxTool(RealImagePane.CATEGORY_KEY);
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModuleLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("EasyIntraoral");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RealImagePane));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModule = new Infragistics.Win.UltraWinToolbars.ButtonTool("AdvancedIntraoral");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModuleLarge1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CosmeticImaging");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModule1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VideoConferencing");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModuleLarge2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoviesTV");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModule2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientEducation");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModuleLarge3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SlideShow");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ImageModuleLarge4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DigitalXray");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ClearSelectedLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool(RealImagePane.CLEAR_SELECTED);
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ViewSelectedLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool(RealImagePane.VIEW_SELECTED);
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool ImageCategoryCombo = new Infragistics.Win.UltraWinToolbars.ComboBoxTool(RealImagePane.CATEGORY_KEY);
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.LabelTool ImageCategoryLabel1 = new Infragistics.Win.UltraWinToolbars.LabelTool("ImageCategoryLabel");
			Infragistics.Win.UltraWinToolbars.LabelTool ImageDateLabel1 = new Infragistics.Win.UltraWinToolbars.LabelTool("ImageDateLabel");
			Infragistics.Win.UltraWinToolbars.StateButtonTool LargeThumbnailLarge = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.SMALL_THUMBNAIL_KEY, "");
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool MediumThumbnailLarge = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.MEDIUM_THUMBNAIL_KEY, "");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool SmallThumbnailLarge = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.LARGE_THUMBNAIL_KEY, "");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool ViewBySelectedTeethLarge = new Infragistics.Win.UltraWinToolbars.StateButtonTool(RealImagePane.VIEW_BY_SELECTED_TEETH_KEY, "");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool ImageDateCombo = new Infragistics.Win.UltraWinToolbars.ComboBoxTool(RealImagePane.DATE_KEY);
			Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.ButtonTool AssignTeethToImagesLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool(RealImagePane.ASSIGN_TEETH_TO_IMAGES);
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool AddToOutline = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddToCasePresentationOutline");
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool GuruLarge = new Infragistics.Win.UltraWinToolbars.ButtonTool("Guru");
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			this.ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._ImagePane_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ImagePane_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ImagePane_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ImagePane_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.imagePaneStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// ToolbarsManager
			// 
			this.ToolbarsManager.DesignerFlags = 1;
			this.ToolbarsManager.DockWithinContainer = this;
			this.ToolbarsManager.ImageSizeSmall = new System.Drawing.Size(22, 22);
			this.ToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.ToolbarsManager.ShowFullMenusDelay = 500;
			this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			ImagePaneToolbar.DockedColumn = 0;
			ImagePaneToolbar.DockedRow = 0;
			ImagePaneToolbar.FloatingLocation = new System.Drawing.Point(-1056, 275);
			ImagePaneToolbar.FloatingSize = new System.Drawing.Size(600, 56);
			ImagePaneToolbar.IsMainMenuBar = true;
			ImagePaneToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ImagePaneToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			ImagePaneToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Edge;
			ImagePaneToolbar.Text = "ImagePaneToolbar";
			SmallThumbnail.InstanceProps.IsFirstInGroup = true;
			AssignTeethToImages.InstanceProps.IsFirstInGroup = true;
			Guru.InstanceProps.IsFirstInGroup = true;
			ImageCategoryLabel.InstanceProps.IsFirstInGroup = true;
			ImageCategoryLabel.InstanceProps.Spring = Infragistics.Win.DefaultableBoolean.False;
			ImageCategoryLabel.InstanceProps.Width = 48;
			ImagePaneToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            EasyIntraoral,
            AdvancedIntraoral,
            CosmeticImaging,
            VideoConferencing,
            MoviesTV,
            PatientEducation,
            SlideShow,
            DigitalXray,
            SmallThumbnail,
            MediumThumbnail,
            LargeThumbnail,
            AssignTeethToImages,
            ClearSelected,
            ViewBySelectedTeeth,
            ViewSelected,
            AddToCasePresentationOutline,
            Guru,
            ImageDateLabel,
            ImageDate,
            ImageCategoryLabel,
            ImageCategory});
			this.ToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ImagePaneToolbar});
            this.ToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			this.ToolbarsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			ImageModuleLarge.SharedProps.AppearancesLarge.Appearance = appearance1;
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			ImageModuleLarge.SharedProps.AppearancesSmall.Appearance = appearance2;
			ImageModuleLarge.SharedProps.ToolTipText = "Easy Intraoral";
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			ImageModule.SharedProps.AppearancesLarge.Appearance = appearance3;
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			ImageModule.SharedProps.AppearancesSmall.Appearance = appearance4;
			ImageModule.SharedProps.ToolTipText = "Advanced Intraoral";
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			ImageModuleLarge1.SharedProps.AppearancesLarge.Appearance = appearance5;
			appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
			ImageModuleLarge1.SharedProps.AppearancesSmall.Appearance = appearance6;
			ImageModuleLarge1.SharedProps.ToolTipText = "Cosmetic Imaging";
			appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
			ImageModule1.SharedProps.AppearancesLarge.Appearance = appearance7;
			appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
			ImageModule1.SharedProps.AppearancesSmall.Appearance = appearance8;
			ImageModule1.SharedProps.ToolTipText = "Video Conferencing";
			appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
			ImageModuleLarge2.SharedProps.AppearancesLarge.Appearance = appearance9;
			appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
			ImageModuleLarge2.SharedProps.AppearancesSmall.Appearance = appearance10;
			ImageModuleLarge2.SharedProps.ToolTipText = "Movies/TV";
			appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
			ImageModule2.SharedProps.AppearancesLarge.Appearance = appearance11;
			appearance12.Image = ((object)(resources.GetObject("appearance12.Image")));
			ImageModule2.SharedProps.AppearancesSmall.Appearance = appearance12;
			ImageModule2.SharedProps.ToolTipText = "Patient Education";
			appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
			ImageModuleLarge3.SharedProps.AppearancesLarge.Appearance = appearance13;
			appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
			ImageModuleLarge3.SharedProps.AppearancesSmall.Appearance = appearance14;
			ImageModuleLarge3.SharedProps.ToolTipText = "Slide Show";
			appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
			ImageModuleLarge4.SharedProps.AppearancesLarge.Appearance = appearance15;
			appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
			ImageModuleLarge4.SharedProps.AppearancesSmall.Appearance = appearance16;
			ImageModuleLarge4.SharedProps.ToolTipText = "Digital X-ray";
			appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
			ClearSelectedLarge.SharedProps.AppearancesLarge.Appearance = appearance17;
			appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
			ClearSelectedLarge.SharedProps.AppearancesSmall.Appearance = appearance18;
			ClearSelectedLarge.SharedProps.ToolTipText = "Clear Image Selection";
			appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
			ViewSelectedLarge.SharedProps.AppearancesLarge.Appearance = appearance19;
			appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
			ViewSelectedLarge.SharedProps.AppearancesSmall.Appearance = appearance20;
			ViewSelectedLarge.SharedProps.ToolTipText = "View Selected Images";
			ImageCategoryCombo.SharedProps.ToolTipText = "Category";
			ImageCategoryCombo.ValueList = valueList1;
			ImageCategoryLabel1.SharedProps.Caption = "Category:";
			ImageCategoryLabel1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			ImageDateLabel1.SharedProps.Caption = "Date:";
			ImageDateLabel1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
			LargeThumbnailLarge.SharedProps.AppearancesLarge.Appearance = appearance21;
			appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
			LargeThumbnailLarge.SharedProps.AppearancesSmall.Appearance = appearance22;
			LargeThumbnailLarge.SharedProps.ToolTipText = "Small Thumbnail";
			appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
			MediumThumbnailLarge.SharedProps.AppearancesLarge.Appearance = appearance23;
			appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
			MediumThumbnailLarge.SharedProps.AppearancesSmall.Appearance = appearance24;
			MediumThumbnailLarge.SharedProps.ToolTipText = "Medium Thumbnail";
			appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
			SmallThumbnailLarge.SharedProps.AppearancesLarge.Appearance = appearance25;
			appearance26.Image = ((object)(resources.GetObject("appearance26.Image")));
			SmallThumbnailLarge.SharedProps.AppearancesSmall.Appearance = appearance26;
			SmallThumbnailLarge.SharedProps.ToolTipText = "Large Thumbnail";
			appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
			ViewBySelectedTeethLarge.SharedProps.AppearancesLarge.Appearance = appearance27;
			appearance28.Image = ((object)(resources.GetObject("appearance28.Image")));
			ViewBySelectedTeethLarge.SharedProps.AppearancesSmall.Appearance = appearance28;
			ViewBySelectedTeethLarge.SharedProps.ToolTipText = "View by Selected Teeth";
			ImageDateCombo.SharedProps.ToolTipText = "Date";
			ImageDateCombo.ValueList = valueList2;
			appearance29.Image = ((object)(resources.GetObject("appearance29.Image")));
			AssignTeethToImagesLarge.SharedProps.AppearancesLarge.Appearance = appearance29;
			appearance30.Image = ((object)(resources.GetObject("appearance30.Image")));
			AssignTeethToImagesLarge.SharedProps.AppearancesSmall.Appearance = appearance30;
			AssignTeethToImagesLarge.SharedProps.ToolTipText = "Assign Teeth to Images";
			appearance31.Image = ((object)(resources.GetObject("appearance31.Image")));
			AddToOutline.SharedProps.AppearancesLarge.Appearance = appearance31;
			appearance32.Image = ((object)(resources.GetObject("appearance32.Image")));
			AddToOutline.SharedProps.AppearancesSmall.Appearance = appearance32;
			AddToOutline.SharedProps.Enabled = false;
			AddToOutline.SharedProps.ToolTipText = "Add to Case Presentation Outline";
			AddToOutline.SharedProps.Visible = false;
			appearance33.Image = ((object)(resources.GetObject("appearance33.Image")));
			GuruLarge.SharedProps.AppearancesLarge.Appearance = appearance33;
			appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
			GuruLarge.SharedProps.AppearancesSmall.Appearance = appearance34;
			GuruLarge.SharedProps.Caption = "Open in Guru";
			this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ImageModuleLarge,
            ImageModule,
            ImageModuleLarge1,
            ImageModule1,
            ImageModuleLarge2,
            ImageModule2,
            ImageModuleLarge3,
            ImageModuleLarge4,
            ClearSelectedLarge,
            ViewSelectedLarge,
            ImageCategoryCombo,
            ImageCategoryLabel1,
            ImageDateLabel1,
            LargeThumbnailLarge,
            MediumThumbnailLarge,
            SmallThumbnailLarge,
            ViewBySelectedTeethLarge,
            ImageDateCombo,
            AssignTeethToImagesLarge,
            AddToOutline,
            GuruLarge});
			this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
			// 
			// _ImagePane_Toolbars_Dock_Area_Left
			// 
			this._ImagePane_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImagePane_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ImagePane_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ImagePane_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImagePane_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 105);
			this._ImagePane_Toolbars_Dock_Area_Left.Name = "_ImagePane_Toolbars_Dock_Area_Left";
			this._ImagePane_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 172);
			this._ImagePane_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolbarsManager;
			// 
			// _ImagePane_Toolbars_Dock_Area_Right
			// 
			this._ImagePane_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImagePane_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ImagePane_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ImagePane_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImagePane_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(432, 105);
			this._ImagePane_Toolbars_Dock_Area_Right.Name = "_ImagePane_Toolbars_Dock_Area_Right";
			this._ImagePane_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 172);
			this._ImagePane_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolbarsManager;
			// 
			// _ImagePane_Toolbars_Dock_Area_Top
			// 
			this._ImagePane_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImagePane_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ImagePane_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ImagePane_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImagePane_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ImagePane_Toolbars_Dock_Area_Top.Name = "_ImagePane_Toolbars_Dock_Area_Top";
			this._ImagePane_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(432, 105);
			this._ImagePane_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolbarsManager;
			// 
			// _ImagePane_Toolbars_Dock_Area_Bottom
			// 
			this._ImagePane_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImagePane_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ImagePane_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ImagePane_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImagePane_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 277);
			this._ImagePane_Toolbars_Dock_Area_Bottom.Name = "_ImagePane_Toolbars_Dock_Area_Bottom";
			this._ImagePane_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(432, 0);
			this._ImagePane_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolbarsManager;
			// 
			// imagePaneStatusBar
			// 
			this.imagePaneStatusBar.Enabled = false;
			this.imagePaneStatusBar.Location = new System.Drawing.Point(0, 277);
			this.imagePaneStatusBar.Name = "imagePaneStatusBar";
			this.imagePaneStatusBar.Size = new System.Drawing.Size(432, 23);
			this.imagePaneStatusBar.TabIndex = 4;
			this.imagePaneStatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2003;
			this.imagePaneStatusBar.Visible = false;
			// 
			// ImagePane
			// 
			this.Controls.Add(this._ImagePane_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ImagePane_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ImagePane_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ImagePane_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.imagePaneStatusBar);
			this.Name = "ImagePane";
			this.Size = new System.Drawing.Size(432, 300);
			((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
			this.ResumeLayout(false);
            Pelnero.Common.Helpers.ToolStripPendoHelper.InitToolbarManager(this.ToolbarsManager);

        }
		#endregion

		#region UltraTollbarsManager
		/// <summary>
		/// Always takes the initialize-only path, so setting a check state this way never fires
		/// ToolbarsManager_ToolClick.
		/// </summary>
		private void CheckMenuItem(string key, bool checkState)
		{
			CheckMenuItem(key, checkState, true);
		}
		private void CheckMenuItem(string key, bool checkState, bool initializeOnly)
		{
			// Keys that do not name a StateButtonTool are ignored without error.
			if (ToolbarsManager.Tools[key] is StateButtonTool)
			{
				if (initializeOnly)
				{
					// Detaching ToolClick stops this programmatic check from running
					// DoViewBySelectedTeeth, which would write the value back to Service.
					ToolbarsManager.ToolClick -= new ToolClickEventHandler(this.ToolbarsManager_ToolClick);
					((StateButtonTool)(this.ToolbarsManager.Tools[key])).Checked = checkState;
					ToolbarsManager.ToolClick += new ToolClickEventHandler(this.ToolbarsManager_ToolClick);
				}
				else
					((StateButtonTool)(this.ToolbarsManager.Tools[key])).Checked = checkState;
			}
		}

		/// <summary>
		/// Dispatches on the clicked tool's key; keys not listed here do nothing.
		/// </summary>
		private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
            string toolkey = e.Tool.Key;
            switch(toolkey)
            {
                case "Guru":
                    Img.Image.RallatoImage.Service.LaunchGuruWithSelectedPatientAndImages(this.Handle);
                    break;
                case "EasyIntraoral":
                    // Each image-module button switches Service.ImageModule only if the user has
                    // the chart-module right; without it the click is silently ignored.
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.EZIO;
                    break;
                case "AdvancedIntraoral":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.ADVANCED;
                    break;
                case "CosmeticImaging":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.COSMETIC;
                    break;
                case "VideoConferencing":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.VIDCONF;
                    break;
                case "MoviesTV":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.MOVIES;
                    break;
                case "PatientEducation":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.PED;
                    break;
                case "SlideShow":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.SLIDE;
                    break;
                case "DigitalXray":
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.ChartModule))
                        Service.ImageModule = ModuleType.XRAY;
                    break;
                // All three thumbnail buttons go through the key-based overload, which reads the
                // button's checked state after the click.
                case RealImagePane.SMALL_THUMBNAIL_KEY:
                    SetThumbnailSize(((StateButtonTool)(e.Tool)).Key);
                    break;
                case RealImagePane.MEDIUM_THUMBNAIL_KEY:
                    SetThumbnailSize(((StateButtonTool)(e.Tool)).Key);
                    break;
                case RealImagePane.LARGE_THUMBNAIL_KEY:
                    SetThumbnailSize(((StateButtonTool)(e.Tool)).Key);
                    break;
                case RealImagePane.CLEAR_SELECTED:
                    Service.DoClearSelectedImages();
                    break;
                case RealImagePane.VIEW_BY_SELECTED_TEETH_KEY:
                    DoViewBySelectedTeeth();
                    break;
                case RealImagePane.VIEW_SELECTED:
                    Service.DoViewSelectedImages();
                    break;
                case RealImagePane.ASSIGN_TEETH_TO_IMAGES:
                    Service.DoAssignTeethToImages();
                    break;
                // Passes the selected images' info list to subscribers, with false as the third
                // argument.
                case "AddToCasePresentationOutline":
                    System.Collections.ArrayList info = Img.Image.RallatoImage.Service.SelectedImagesInfoList;
                    AddToCasePresentationOutline(this, info, false);
                    break;
            }
		}
        #endregion

        /// <summary>
        /// Sets the same Enabled flag as EnableAddToCasePresentationOutlineButton.
        /// </summary>
        public void EnableAddMenuItem(bool enable)
        {   // enable/disable the Add to Outline menus...yep, we disable both
            this.ToolbarsManager.Tools["AddToCasePresentationOutline"].SharedProps.Enabled = enable;
        }

        #region Image
        /// <summary>
        /// Runs after the click has already toggled the button, so its new checked state is what
        /// gets sent to Service.
        /// </summary>
        internal void DoViewBySelectedTeeth()
        {
            StateButtonTool ViewBySelectedTeethMenuItem =
                (StateButtonTool)(ToolbarsManager.Tools[VIEW_BY_SELECTED_TEETH_KEY]);

            Service.ViewBySelectedTeeth = ViewBySelectedTeethMenuItem.Checked;
        }

        /// <summary>
        /// If the click left the button checked, that size is applied. If the click unchecked the
        /// button that was already active, the buttons are reset from Service's current size, so
        /// one of the three always stays checked.
        /// </summary>
        private void SetThumbnailSize(string key)
        {
            if (((StateButtonTool)(this.ToolbarsManager.Tools[key])).Checked)
            {
                if (key == SMALL_THUMBNAIL_KEY)
                    SetThumbnailSize(ThumbnailSizeType.SmallThumbnail);
                else if (key == MEDIUM_THUMBNAIL_KEY)
                    SetThumbnailSize(ThumbnailSizeType.MediumThumbnail);
                else if (key == LARGE_THUMBNAIL_KEY)
                    SetThumbnailSize(ThumbnailSizeType.LargeThumbnail);
            }
            else
                UpdateThumbnailControls();
        }

        /// <summary>
        /// Writes to Service only when the size actually changes, then always resyncs the buttons.
        /// </summary>
        internal void SetThumbnailSize(ThumbnailSizeType thumbnailSize)
        {
            if (thumbnailSize != Service.ThumbnailSize)
                Service.ThumbnailSize = thumbnailSize;

            UpdateThumbnailControls();
        }

        private void UpdateThumbnailControls()
        {
            // ToolValueChanged and ToolClick are turned off while the three buttons are reset and one is
            // rechecked, so no handler sees the buttons in between states.
            ToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolValueChanged, false);
            ToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);

            // Clears all three buttons before checking one, which keeps exactly one button checked
            // at any time.
            StateButtonTool smallThumbnailMenuItem = (StateButtonTool)(this.ToolbarsManager.Tools[SMALL_THUMBNAIL_KEY]);
            StateButtonTool mediumThumbnailMenuItem = (StateButtonTool)(this.ToolbarsManager.Tools[MEDIUM_THUMBNAIL_KEY]);
            StateButtonTool largeThumbnailMenuItem = (StateButtonTool)(this.ToolbarsManager.Tools[LARGE_THUMBNAIL_KEY]);

            smallThumbnailMenuItem.Checked = false;
            mediumThumbnailMenuItem.Checked = false;
            largeThumbnailMenuItem.Checked = false;

            // Any size value other than small or large falls through to medium.
            switch (Service.ThumbnailSize)
            {
                case ThumbnailSizeType.SmallThumbnail:
                    smallThumbnailMenuItem.Checked = true;
                    break;
                default:
                case ThumbnailSizeType.MediumThumbnail:
                    mediumThumbnailMenuItem.Checked = true;
                    break;
                case ThumbnailSizeType.LargeThumbnail:
                    largeThumbnailMenuItem.Checked = true;
                    break;
            }
            ToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
            ToolbarsManager.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolValueChanged, true);
        }
        #endregion

        #region Settings/Profiles
        /// <summary>
        /// Set from saved settings; it records whether the image service was installed when the
        /// settings were saved, not whether it is installed now.
        /// </summary>
        private bool m_ImageInstalledWhenSaved;
        public bool ImageInstalledWhenSaved { get { return m_ImageInstalledWhenSaved; } }


        /// <summary>
        /// Saves a single flag: whether the image service is installed at save time.
        /// </summary>
        public Src_Settings_Svc.SettingsArray GetSaveSettings()
        {
            Src_Settings_Svc.SettingsArray saveSettings = new Src_Settings_Svc.SettingsArray();
            saveSettings.AddItem("ImageInstalledWhenSaved", Img.Image.RallatoImage.Service.ImageIsInstalled, false);
            return saveSettings;
        }

        /// <summary>
        /// If the saved flag cannot be read, the error goes to the console and the current value of
        /// m_ImageInstalledWhenSaved is kept.
        /// </summary>
        public void ApplySavedSettings(Src_Settings_Svc.SettingInfo info, Src_Settings_Svc.SettingsArray settings)
        {
            try
            {
                m_ImageInstalledWhenSaved = settings.GetItem<bool>("ImageInstalledWhenSaved");
            }
            catch(Exception ex)
            {
                Console.WriteLine("Error in apply Image Pane customization:" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when the registry key exists under LocalMachine and has a MajorVersion
        /// value; the value's content is never examined.
        /// </summary>
        private bool IsGuruRegInstalled()
        {
            bool guruInstalled   = false;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\DradaVia, Inc.\\Guru");
                
            if (key == null)
            {
                guruInstalled = false;
            }
            else
            {
                object guruVersion = key.GetValue("MajorVersion");
                if (guruVersion == null)
                {
                    guruInstalled = false;
                }
                else
                {
                    guruInstalled = true;
                }
            }
            return guruInstalled;
        }

        /// <summary>
        /// Creates the voice helper and injects the provider and this pane only when the provider
        /// reports that voice is initialized; otherwise ipVoice stays as it was.
        /// </summary>
        public void InitializeVoice(BRIVINO.Interfaces.Voice.IVoiceProvider vp)
        {
            if (vp.VoiceIsInitialized())
            {
                _ipVoice = new ImagePaneVoice();
                ipVoice.InjectVoiceSend(vp);
                ipVoice.InjectImagePaneForm(this);
            }
        }
    }
}
