using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common;
using Rallato.PatPicture;
using Rallato.Shared.Legacy;
using Brivino.Logging;
using System;
using System.Windows.Forms;

namespace Rallato.PatPict
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //An error message is output if patpict app is run without passing in the /ID#
            if (ArgsAreValid(args))
            {
                // These calls must come before any window is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                //Note: InitRallato32ForAutoLaunch needs to occur before the creation of SingleInstanceApplication; otherwise,
                //      the logging facility will not be setup right.
                LegacyFuncs.InitRallato32ForAutoLaunch();

                try
                {
                    // The usage event is published once per process. Relaunches that only forward
                    // arguments exit before reaching Run.
                    PublishOpenTrackingEvent();
                    SingleInstanceApplication.Application.Run(typeof(PatPictForm), args);
                }
                catch (Exception exc)
                {
                    // A failure in tracking or in the form is logged, and the process then exits
                    // without further notice.
                    log.Error(exc.Message, exc);
                }
            }
            else
            {
                // The title and the message are both built from resource strings, so localisation
                // happens only in StringManager.
                MessageBox.Show(StringManager.GetString("CannotRun") + " " + StringManager.GetString("PelneroPatientPicture") + " " +
                    StringManager.GetString("OutsideOfPelnero"), StringManager.GetString("PelneroPatientPicture"), MessageBoxButtons.OK);
            }
        }

        private static bool ArgsAreValid(string[] args)
        {
            bool isValid = false;
            if (args != null && args.Length > 0 && args[0] != null)
            {
                // An ID of 0 counts as "no patient".
                if (GetPatientIDFromArgs(args[0]) != 0)
                {
                    isValid = true;
                }
                // "Close" with no valid ID is still accepted, so a launch can shut down the
                // running copy.
                if (args.Length > 1 && String.Compare(args[1], "Close") == 0)
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        /// <summary>
        /// This must match PatPictForm.GetPatientIDFromArgs, because validation here and patient
        /// selection there parse independently. For example, "/ID42" gives 42. Anything of 3
        /// characters or fewer, or with another prefix, gives 0. A non-numeric suffix makes
        /// int.Parse throw.
        /// </summary>
        public static int GetPatientIDFromArgs(string args)
        {
            int id = 0;
            if (args != null && args.Length > 3)
            {
                if (args.StartsWith("/ID") || args.StartsWith("/id") || args.StartsWith("/Id"))
                {
                    id = int.Parse(args.Substring(3));
                }
            }
            return id;
        }

        private static void PublishOpenTrackingEvent()
        {
            ITrackingEventService trackingEventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.PatientPicture);
            TrackingEvent newTrackingEvent = trackingEventService.GetEventBuilder()
                    .SetEventName(PendoTrackingEventEnum.OpenPatientPicture.GetDescription())
                    .Build();
            trackingEventService.Publish(newTrackingEvent);
        }

        private static readonly ILog log = Logging.MakeLogger(typeof(PatPictForm));
    }

    /// <summary>
    /// Single Instance Application class derrived from the Visual Basic Application Model.
    /// Implements provides a single instance application type.
    /// </summary>
    internal class SingleInstanceApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {

        #region Static Attributes
        private static SingleInstanceApplication application;
        #endregion

        #region Public Attributes
        private string[] m_args;
        private Type formType;
        #endregion

        #region Constructors
        private SingleInstanceApplication()
        {
            // With this set, a second launch hands its arguments to the first instance and exits.
            this.IsSingleInstance = true;
        }
        #endregion

        #region Static Properties
        /// <summary>
        /// Gets the current Single Instance Application
        /// </summary>
        public static SingleInstanceApplication Application
        {
            get
            {
                //Initialize the single instance application if it doesn't already exist
                if (application == null)
                {
                    // The getter creates the instance lazily, so Main and PatPictForm always share
                    // one instance and one StartupNextInstance event.
                    application = new SingleInstanceApplication();
                }
                return application;
            }
        }
        #endregion

        #region Public Methods     
        /// <summary>
        /// Runs the start-up form type <paramref name="type">type</paramref> with the 
        /// command line arguments specified in <paramref name="args">args</paramref>.
        /// </summary>
        /// <param name="type">Type of the form that will serve as the start-up form.</param>
        /// <param name="args">Command line arguments</param>
        public void Run(Type type, string[] args)
        {
            this.formType = type;
            Run(args);
        }

        /// <summary>
        /// Runs the application with the command line arguments
        /// specified in <paramref name="args">args</paramref>.
        /// </summary>
        /// <param name="args">Command line arguments</param>
        public new void Run(string[] args)
        {
            // Without a form type, nothing is started.
            if (formType == null)
            {
                return;
            }

            //Initialize the attributes
            this.m_args = args;

            base.Run(args);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// StartUp form (place from which to initiate execution)
        /// </summary>
        public Type FormType
        {
            get 
            { 
                return formType; 
            }
            set 
            { 
                formType = value; 
            }
        }

        #endregion

        #region Overridden Methods
        //this override tells Visual Basic Application Services to create the start-up form
        protected override void OnCreateMainForm()
        {
            // formType must have a public parameterless constructor.
            MainForm = (Form)Activator.CreateInstance(formType);
            base.OnCreateMainForm();
        }
        #endregion
    }
}
