using System;
using BRIVINO.Interfaces.Voice;
using Infragistics.Win.UltraWinToolbars;

namespace Img.Control
{
    /// <summary>
    /// Voice extension for Image pane
    /// </summary>
    public class ImagePaneVoice
    {
        #region Fields
        /// <summary>
        /// Holds every phrase this pane can recognise. Entries are added once in the constructor
        /// and never removed; GetSubVocab only toggles their Show flags, so the same list instance
        /// is returned on every call.
        /// </summary>
        private CommandList _CmdLst = new CommandList();
        /// <summary>
        /// Voice command index
        /// </summary>
        private int eEasyIntraoral ;
        /// <summary>
        /// Each index is the position returned by CommandList.Add in the constructor and is the
        /// only handle used to reach that command later. Adding or removing a phrase must keep the
        /// field and its Add call paired.
        /// </summary>
        private int eAdvancedIntraoral ;
        private int eCosmeticImaging ;
        private int eVideoConferencing ;
        private int eMovies ;
        private int eTV;
        private int ePatientEducation ;
        private int eSlideShow ;
        private int eDigitalXRay;
        private int eViewSmallThumbnails ;
        private int eViewMediumThumbnails ;
        private int eViewLargeThumbnails ;
        private int eAssignTeethToImages ;
        private int eClearImageSelection ;
        private int eViewImagesBySelectedTeeth ;
        private int eViewSelectedImages ;

       

        /// <summary>
        /// Voice Provider Interface
        /// </summary>
        private IVoiceProvider _vp = null;

        /// <summary>
        /// Control for which this code behind is providing functionality.
        /// Can be used to access private methods and properties on the control
        /// </summary>
        private RealImagePane _ViewControl;

		/// <summary>
		/// Taken from the pane's ParentForm at injection time, so it reflects whichever form held
		/// the pane when InjectImagePaneForm ran and is not refreshed afterwards.
		/// </summary>
		private System.Windows.Forms.Form _ViewForm = null;

        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ImagePaneVoice()
        {
            // Command and String Constants
            eEasyIntraoral = _CmdLst.Add(new Command(new VocabItem(-1L, "Easy Intraoral"), "Voice_EasyIntraoral"));
            // The second argument is the handler name the voice system dispatches to; it must
            // match a public method of this class with the (Command, string, string) signature, or
            // the phrase has nothing to invoke.
            eAdvancedIntraoral = _CmdLst.Add(new Command(new VocabItem(-1L, "Advanced Intraoral"), "Voice_AdvancedIntraoral"));
            eCosmeticImaging = _CmdLst.Add(new Command(new VocabItem(-1L, "Cosmetic Imaging"), "Voice_CosmeticImaging"));
            eVideoConferencing = _CmdLst.Add(new Command(new VocabItem(-1L, "Video Conferencing"), "Voice_VideoConferencing"));
            // "Movies" and "TV" are two separate commands that share one handler, so either phrase
            // selects the MoviesTV module.
            eMovies = _CmdLst.Add(new Command(new VocabItem(-1L, "Movies"), "Voice_MoviesTV"));
            eTV = _CmdLst.Add(new Command(new VocabItem(-1L, "TV"), "Voice_MoviesTV"));
            ePatientEducation = _CmdLst.Add(new Command(new VocabItem(-1L, "Patient Education"), "Voice_PatientEducation"));
            eSlideShow = _CmdLst.Add(new Command(new VocabItem(-1L, "Slide Show"), "Voice_SlideShow"));
            // A VocabItem can carry more than one spoken form; both the hyphenated and spaced
            // spellings of the phrase map to the same command.
            eDigitalXRay  = _CmdLst.Add(new Command(new VocabItem(-1L, "Digital X-Ray", "Digital X Ray"), "Voice_DigitalXRay"));
            eViewSmallThumbnails = _CmdLst.Add(new Command(new VocabItem(-1L, "View Small Thumbnails"), "Voice_ViewSmallThumbnails"));
            eViewMediumThumbnails  = _CmdLst.Add(new Command(new VocabItem(-1L, "View Medium Thumbnails"), "Voice_ViewMediumThumbnails"));
            eViewLargeThumbnails = _CmdLst.Add(new Command(new VocabItem(-1L, "View Large Thumbnails"), "Voice_ViewLargeThumbnails"));
            eAssignTeethToImages = _CmdLst.Add(new Command(new VocabItem(-1L, "Assign Teeth to Images"), "Voice_AssignTeethToImages"));
            eClearImageSelection = _CmdLst.Add(new Command(new VocabItem(-1L, "Clear Image Selection"), "Voice_ClearImageSelection"));
            eViewImagesBySelectedTeeth = _CmdLst.Add(new Command(new VocabItem(-1L, "View Images by Selected Teeth"), "Voice_ViewImagesBySelectedTeeth"));
            eViewSelectedImages = _CmdLst.Add(new Command(new VocabItem(-1L, "View Selected Images"), "Voice_ViewSelectedImages"));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inject voice provider for voice send
        /// </summary>
        /// <param name="vp"></param>
        public void InjectVoiceSend(IVoiceProvider vp)
        {
            // Kept for sending voice output; nothing in this class reads it, and it may be
            // replaced by a later injection.
            _vp = vp;
        }
        /// <summary>
        /// Injects the image pane control in order to access some of its properties and methods
        /// </summary>
		/// <param name="ip">Image pane control</param>
		public void InjectImagePaneForm(RealImagePane ip)
        {
            // Must run before GetSubVocab or any thumbnail or view-by-teeth handler, since they
            // dereference _ViewControl without a null check.
            _ViewControl = ip;
            _ViewForm = _ViewControl.ParentForm;
		}
		#endregion
			
        #region Command Handlers
        #region Voice Context Enabling/Disabling
        /// <summary>
        /// Sets which commans should be displayed. Returns a CommandList that has
        /// all of the valid commands currently.
        /// </summary>
        /// <returns>CommandList</returns>
        public CommandList GetSubVocab()
        {
         
            // Thumbnail Specific Subcontext
			_CmdLst[eViewSmallThumbnails].Show = false;
            // The tool keys must exactly match the keys registered in the pane's ToolbarsManager;
            // an unknown key fails the lookup rather than hiding the command.
            if (_ViewControl.ToolbarsManager.Tools["SmallThumbnail"].SharedProps.Enabled)
            {
                // Each flag is reset to false and then raised only while its toolbar tool is
                // enabled, so the spoken command set mirrors the toolbar on every call. The
                // module-switch commands are never touched here and keep whatever Show state they
                // had.
                _CmdLst[eViewSmallThumbnails].Show = true;
            }
			_CmdLst[eViewMediumThumbnails].Show = false;
            if (_ViewControl.ToolbarsManager.Tools["MediumThumbnail"].SharedProps.Enabled)
            {
                _CmdLst[eViewMediumThumbnails].Show = true;
            }
			_CmdLst[eViewLargeThumbnails].Show = false;
            if (_ViewControl.ToolbarsManager.Tools["LargeThumbnail"].SharedProps.Enabled)
            {
                _CmdLst[eViewLargeThumbnails].Show = true;
            }
			// Assigning teeth is offered only while the AssignTeethToImages tool is enabled, even
			// though its handler calls the image service directly rather than the pane.
			_CmdLst[eAssignTeethToImages].Show = false;
            if (_ViewControl.ToolbarsManager.Tools["AssignTeethToImages"].SharedProps.Enabled)
            {
                _CmdLst[eAssignTeethToImages].Show = true;
            }
			_CmdLst[eClearImageSelection].Show = false;
            if (_ViewControl.ToolbarsManager.Tools["ClearSelected"].SharedProps.Enabled)
            {
                _CmdLst[eClearImageSelection].Show = true;
            }
			_CmdLst[eViewImagesBySelectedTeeth].Show = false;
            if (_ViewControl.ToolbarsManager.Tools["ViewBySelectedTeeth"].SharedProps.Enabled)
            {
                _CmdLst[eViewImagesBySelectedTeeth].Show = true;
            }
			_CmdLst[eViewSelectedImages].Show = false;
            if (_ViewControl.ToolbarsManager.Tools["ViewSelected"].SharedProps.Enabled)
            {
                _CmdLst[eViewSelectedImages].Show = true;
            }
            // The same list is returned that the constructor built, with the Show flags updated by
            // this call.
            return _CmdLst;
        }
        #endregion Voice Context Enabling/Disabling

        #region Voice
        #region Voice Activation
        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_EasyIntraoral(Command vri, string Context, string RecogTxt)
        {
            // Module switches write to the shared image service rather than to this pane, so they
            // take effect regardless of which pane received the phrase. Every handler returns true
            // to report the command as handled.
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.EZIO;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_AdvancedIntraoral(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.ADVANCED;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_CosmeticImaging(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.COSMETIC;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_VideoConferencing(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.VIDCONF;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_MoviesTV(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.MOVIES;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_PatientEducation(Command vri, string Context, string RecogTxt)
        {
            // The spoken phrase "Patient Education" selects the HealthyPerio module type.
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.PED;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_SlideShow(Command vri, string Context, string RecogTxt)
        {
            // The spoken phrase "Slide Show" selects the ImageCatalog module type.
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.SLIDE;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_DigitalXRay(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.ImageModule = Image.RallatoImage.ModuleType.XRAY;
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_ViewSmallThumbnails(Command vri, string Context, string RecogTxt)
        {
            // Thumbnail size goes through the injected pane, so InjectImagePaneForm must have run
            // first.
            _ViewControl.SetThumbnailSize(Image.RallatoImage.ThumbnailSizeType.SmallThumbnail);
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_ViewMediumThumbnails(Command vri, string Context, string RecogTxt)
        {
            _ViewControl.SetThumbnailSize(Image.RallatoImage.ThumbnailSizeType.MediumThumbnail);
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_ViewLargeThumbnails(Command vri, string Context, string RecogTxt)
        {
            _ViewControl.SetThumbnailSize(Image.RallatoImage.ThumbnailSizeType.LargeThumbnail);
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_AssignTeethToImages(Command vri, string Context, string RecogTxt)
        {
            // Acts on the image service's current selection, not on anything passed with the voice
            // command.
            Img.Image.RallatoImage.Service.DoAssignTeethToImages();
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_ClearImageSelection(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.DoClearSelectedImages();
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_ViewImagesBySelectedTeeth(Command vri, string Context, string RecogTxt)
        {
            // Unlike the other selection commands, this one goes through the pane instead of the
            // shared service.
            _ViewControl.DoViewBySelectedTeeth();
            return true;
        }

        /// <summary>
        /// Pass-Thru for Voice to control event since no sub-contexts
        /// </summary>
        /// <param name="vri"></param>
        /// <param name="Context"></param>
        /// <param name="RecogTxt"></param>
        /// <returns></returns>
        public bool Voice_ViewSelectedImages(Command vri, string Context, string RecogTxt)
        {
            Img.Image.RallatoImage.Service.DoViewSelectedImages();
            return true;
        }
        
        #endregion Voice Activation
        #endregion Voice
        #endregion
    }
}
