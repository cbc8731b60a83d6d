/*
 * Builds a button-bar view model for one EPelneroModule. The display name comes from an override
 * table or the enum's StringValue, and the icon from a table of relative paths with a warning icon
 * as fallback. The command is chosen per module. Commands read the current patient id through a
 * caller-supplied delegate when they run, so one button serves whichever patient is current. Most
 * commands start an external program through RallatoLauncherFuncs with command-line style
 * arguments. Others call legacy functions with a native window handle, open a web page, or open
 * the prescriptions view.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Rallato.POAssist;
using Rallato.Rx;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Brivino.Logging;


namespace Rallato.Controls.WPF.PelneroModulesButtonBar;

/// <summary >
/// A dynamic ViewModel instance for Pelnero
/// modules launching buttons. <para >
/// The command for each
/// <see cref =" EPelneroModule " /> is defined
/// in <see cref =" MakePelneroModuleCommand " />.
/// </para>
/// </summary>
public class PelneroModuleButtonViewModel : ButtonBarButtonViewModel
{
    #region External Functions
    /// <summary>
    /// The Win32 GetParent call returns the parent window handle; LaunchContinuingCare uses it on
    /// the main window's handle.
    /// </summary>
    [DllImport ("user32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr GetParent (IntPtr hWnd);
    #endregion

    #region Properties

    /// <summary>
    /// Prefix for the patient argument: patient id 42 gives "/ID42".
    /// </summary>
    const string PATIENT_ID_IDENTIFIER = "/ID";

    static readonly ILog Log =
        Logging.MakeLogger (
            typeof (ButtonBarButtonViewModelBuilder));

    /// <summary>
    /// Replaces StringValue for the listed modules; any module absent here falls back to
    /// StringValue in GetModuleName.
    /// </summary>
    static Dictionary<EPelneroModule, string>
        OverwriteModulesNames =
            new ()
            {
                {
                    EPelneroModule.TxPlanner,
                    "Treatment Planner"
                },

                {
                    EPelneroModule.Perio,
                    "Perio Chart"
                },

                {
                    EPelneroModule.AppointmentBook,
                    "Appointments"
                },

                {
                    EPelneroModule.Office,
                    "Office Manager"
                },

                {
                    EPelneroModule.PatientQuestionnaire,
                    "Questionnaires"
                },

                {
                    EPelneroModule.CollectionManager,
                    "Collections Manager"
                },

                {
                    EPelneroModule.PaymentAgreementManager,
                    "Pmt Agreement Manager"
                },

                {
                    EPelneroModule.ResourceCenter,
                    "Resource Center"
                }
            };


    /// <summary>
    /// Icon paths are turned into relative URIs; a module absent here gets the warning icon from
    /// GetImageSource.
    /// </summary>
    static Dictionary<EPelneroModule, string>
        ModulesImagesSource =
            new ()
            {
                {
                    EPelneroModule.Chart,
                    "./Resources/icon_tooth.png"
                },

                {
                    EPelneroModule.FamilyFile,
                    "./Resources/icon_family.png"
                },

                {
                    EPelneroModule.Perio,
                    "./Resources/icon_perio.png"
                },

                {
                    EPelneroModule.Ledger,
                    "./Resources/icon_ledger.png "
                },

                {
                    EPelneroModule.ContinuingCare,
                    "./Resources/icon_continue care.png"
                },

                {
                    EPelneroModule.AppointmentBook,
                    "./Resources/icon_appointment.png"
                },

                {
                    EPelneroModule.LabCaseManager,
                    "./Resources/icon_lab.png"
                },

                {
                    EPelneroModule.HealthHistory,
                    "./Resources/icon_health history.png"
                },

                {
                    EPelneroModule.Prescriptions,
                    "./Resources/icon_prescription.png"
                },

                {
                    EPelneroModule.TxPlanner,
                    "./Resources/icon_treatment.png"
                },

                {
                    EPelneroModule.OfficeJournal,
                    "./Resources/icon_office journal.png"
                },

                {
                    EPelneroModule.Office,
                    "./Resources/icon_office manager.png"
                },

                {
                    EPelneroModule.DocumentCenter,
                    "./Resources/icon_doc center.png"
                },

                {
                    EPelneroModule.PatientQuestionnaire,
                    "./Resources/icon_questionaire.png"
                },
                {
                    EPelneroModule.GuarantorNotes,
                    "./Resources/icon_guarantor note.png"
                },
                {
                    EPelneroModule.CollectionManager,
                    "./Resources/icon_collections_mgr.png"
                },
                {
                    EPelneroModule.PaymentAgreementManager,
                    "./Resources/icon_pmt_agr_mgr.png"
                },
                {
                    EPelneroModule.ResourceCenter,
                    "./Resources/icon_resource_center.png"
                }
            };
    #endregion

    /// <summary>
    /// The delegate is called each time a command runs or checks whether it can run, not once at
    /// construction.
    /// </summary>
    public delegate int GetPatientId ();

    EPelneroModule PelneroModule { get; }

    readonly GetPatientId _getPatientId;

    /// <summary>
    /// PelneroModule is assigned first because GetModuleName reads it, and the launch methods read
    /// it later.
    /// </summary>
    public PelneroModuleButtonViewModel (
        EPelneroModule pelneroModule,
        ButtonOrientation orientation,
        ushort width,
        GetPatientId getPatientId)
    {
        PelneroModule = pelneroModule;
        Name = GetModuleName ();
        Tooltip = GetModuleName ();
        Image = GetImageByModule (pelneroModule);
        Command = MakePelneroModuleCommand (pelneroModule);
        Orientation = orientation;
        Width = width;

        _getPatientId = getPatientId;
    }

    #region MakeViewModel Functions

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a missing module, and the catch turns
    /// that into the enum's StringValue.
    /// </summary>
    string GetModuleName ()
    {
        try
        {
            return OverwriteModulesNames[PelneroModule];
        }
        catch
        {
            return PelneroModule.StringValue ();
        }
    }

    /// <summary>
    /// The relative URI is left for whatever displays the image to resolve.
    /// </summary>
    static Uri GetImageByModule (
        EPelneroModule pelneroModule) =>
        new (GetImageSource (pelneroModule),
            UriKind.Relative);

    static string GetImageSource (
        EPelneroModule pelneroModule)
    {
        try
        {
            return ModulesImagesSource[pelneroModule];
        }
        catch
        {
            return "./Resources/Warning.png";
        }
    }

    /// <summary>
    /// Each button gets its own factory. Unlisted modules, such as Chart or FamilyFile, use
    /// LaunchPelneroModule with no patient check; Perio uses the same launcher but is given
    /// CanExecuteRequiresPatient.
    /// </summary>
    ICommand MakePelneroModuleCommand (
        EPelneroModule module)
    {
        var commandFactory = new CommandFactoryWpf ();

        return module switch
        {
            EPelneroModule.CollectionManager =>
                commandFactory.Make (LaunchCollectionManager),

            EPelneroModule.ContinuingCare =>
                commandFactory.Make (LaunchContinuingCare),

            EPelneroModule.GuarantorNotes =>
                commandFactory.Make (
                    LaunchGuarantorNotes,
                    CanExecuteRequiresPatient),
            EPelneroModule.LabCaseManager =>
                commandFactory.Make (LaunchLabCaseManager),

            EPelneroModule.OfficeJournal =>
                commandFactory.Make (LaunchOfficeJournal),
            EPelneroModule.Perio =>
                commandFactory.Make (
                    LaunchPelneroModule,
                    CanExecuteRequiresPatient),

            EPelneroModule.Prescriptions =>
                commandFactory.Make (
                    LaunchPrescriptions,
                    CanExecuteRequiresPatient),

            EPelneroModule.ResourceCenter =>
                commandFactory.Make (LaunchResourceCenter),

            EPelneroModule.Ledger =>
                commandFactory.Make (LaunchLedger),

            _ =>
                commandFactory.Make (LaunchPelneroModule)
        };
    }
    #endregion

    #region ButtonAction Functions

    /// <summary>
    /// With patient id 42 the program receives "/ID42". A failed launch is only logged with the
    /// button Name.
    /// </summary>
    void LaunchPelneroModule ()
    {
        var optionalArgs =
            $"{PATIENT_ID_IDENTIFIER}{_getPatientId ()}";

        if (!RallatoLauncherFuncs.LaunchPelneroApp (
                PelneroModule,
                optionalArgs))
        {
            Log.Warn ("Could not launch application: " +
                      Name);
        }
    }

    /// <summary>
    /// Same arguments as LaunchPelneroModule, with a fixed log text.
    /// </summary>
    void LaunchLedger ()
    {
        var optionalArgs =
            $"{PATIENT_ID_IDENTIFIER}{_getPatientId ()}";

        if (!RallatoLauncherFuncs.LaunchPelneroApp (
                PelneroModule,
                optionalArgs))
        {
            Log.Warn ("Could not launch application: Ledger");
        }
    }

    /// <summary>
    /// A patient id of 0 is treated as no patient selected.
    /// </summary>
    bool CanExecuteRequiresPatient () =>
        _getPatientId () == 0 ? false : true;

    /// <summary>
    /// All contents/links in Resource Center are hardcoded.
    /// </summary>
    void LaunchResourceCenter ()
    {
        // Exceptions from the business-region lookup or from Process.Start are logged, not
        // rethrown.
        try
        {
            var resourceCenterLink =
                "https://resources.example/help/s/";

            // Canadian practices get a separate link.
            if (RallatoSysCache.Practice.BusinessRegion ==
                EBusinessRuleRegion.Canada)
            {
                resourceCenterLink =
                    "https://resources.example/helpCA/s/";
            }

            // UseShellExecute hands the link to the shell so it opens in the default handler
            // instead of being run as an executable.
            System.Diagnostics.Process.Start (
                new System.Diagnostics.ProcessStartInfo (
                    resourceCenterLink)
                {
                    UseShellExecute = true
                });
        }
        catch
        {
            Log.Warn ("Could not launch: Resource Center");
        }
    }

    void LaunchCollectionManager ()
    {
        // Sends a fixed argument and no patient id; a failed launch is logged.
        var optionalArgs = "/k=RallatoCM";

        if (!RallatoLauncherFuncs.LaunchPelneroApp (
                EPelneroModule.CollectionManager,
                optionalArgs))
        {
            Log.Warn ("Could not launch application: " +
                      "Collection Manager");
        }
    }

    void LaunchLabCaseManager ()
    {
        // Patient id 42 gives "/s42"; the launch result is not checked.
        string specifiedPatId =
            $"/s{_getPatientId ()}";

        RallatoLauncherFuncs.LaunchPelneroApp (
            EPelneroModule.LabCaseManager,
            specifiedPatId);
    }

    void LaunchGuarantorNotes ()
    {
        // The handle stays zero when there is no main window.
        var handleParent = IntPtr.Zero;

        if (Application.Current.MainWindow != null)
        {
            handleParent =
                new WindowInteropHelper (
                        Application.Current.MainWindow)
                    .Handle;
        }

        int patientId = _getPatientId ();
        // The patient record is loaded only to get its guarantor id, which the legacy editor
        // takes.
        int guarantorId = (new Patient (patientId)).GuarantorId;

        LegacyFuncs.EditGuarNotes (
            handleParent,
            IntPtr.Zero,
            guarantorId);
    }

    void LaunchOfficeJournal ()
    {
        // With patient id 42 the arguments become "/K=DTXOJ/V=42"; with id 0 the "/V=" part is
        // left out. The program is started by file name, not through the module enum.
        string optionalStr = "/K=DTXOJ";

        if (_getPatientId () != 0)
        {
            optionalStr +=
                "/V=" + _getPatientId ();
        }

        RallatoLauncherFuncs.LaunchPelneroApp (
            "Journal.exe",
            optionalStr);
    }

    /// <summary>
    /// The current patient id is passed straight to the prescriptions view.
    /// </summary>
    void LaunchPrescriptions () =>
        RxPatView.LaunchRxPatView (_getPatientId ());

    void LaunchContinuingCare ()
    {
        var handleParent = IntPtr.Zero;

        if (Application.Current.MainWindow != null)
        {
            handleParent =
                new WindowInteropHelper (
                        Application.Current.MainWindow)
                    .Handle;
        }

        // The recall display gets the parent of the main window's handle, not the main window
        // itself.
        var windowHandle = GetParent (handleParent);

        int patientId = _getPatientId ();

        // As in LaunchGuarantorNotes, the patient is loaded only to get the guarantor id.
        int guarantorId = (new Patient (patientId))
            .GuarantorId;

        LegacyFuncs.CreateRecallDisplay (
            windowHandle,
            guarantorId);
    }
    #endregion
}
