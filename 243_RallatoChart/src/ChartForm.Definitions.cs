/*
 * Holds the fixed definitions of ChartForm: text constants, enums for help commands and patient
 * status flags, a fixed-size string struct for native calls, and two static fields. The enums and
 * constants carry no behaviour of their own. The two static fields are class-wide, so every
 * ChartForm instance in the process shares one voice provider reference and one record of how the
 * form was invoked.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Common.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.Chart
{


    public partial class ChartForm : Form, Rallato.SettingsEngine.Layouts.ILayoutMananger, Rallato.SettingsEngine.ISettingEngineAware, I3rdPartyPluggable
    {
        #region Defines

        /// <summary>
        /// Static fields, so one copy of each name is shared by every ChartForm instance.
        /// </summary>
        static String RESERVED_WORKCHART = "Work Chart";
        static String RESERVED_FULLSCREEN = "Full Screen Chart";
        static String RESERVED_PROGRESSNOTES = "Progress Notes";
        static String RESERVED_PRESENTER = "Planner";
        static String RESERVED_RESTORE = "Restore";
        private enum EChartHelpType
        {
            /// <summary>
            /// Contents is pinned to 0 and the later members count up from it, so About is 4.
            /// </summary>
            Contents = 0,
            DentalTerms,
            UsingHelp,
            PelneroProfessor,
            About,
        }

        /// <summary>
        /// Each member occupies its own bit, so several statuses can be OR'd into one long mask and
        /// tested with a bitwise AND; for example, a prescription plus perio data gives 0x01 | 0x10
        /// = 0x11.
        /// </summary>
        private enum EPatientIconsStatus : long
        {
            HASPRESCRIPTION = 0x00000001,
            HASREFERRAL = 0x00000002,
            HASTREATMENTPLAN = 0x00000004,
            HASQUESTIONAIRE = 0x00000008,
            HASPERIO = 0x00000010,
            HASDCATTACHMENT = 0x00000020,
        }

        //-------------------------------------------------------------------------------
        private enum EWinHelpCommand
        {
            /// <summary>
            /// WinHelp command codes and IDH context ids share one enum, so both kinds can be
            /// passed through the same parameter type.
            /// </summary>
            HELP_CONTEXT = 0x0001,
            HELP_QUIT = 0x0002,
            HELP_INDEX = 0x0003,
            HELP_HELPONHELP = 0x0004,
            HELP_SETINDEX = 0x0005,
            HELP_CONTEXTPOPUP = 0x0008,
            HELP_FORCEFILE = 0x0009,
            HELP_KEY = 0x0101,
            HELP_COMMAND = 0x0102,
            HELP_PARTIALKEY = 0x0105,
            HELP_MULTIKEY = 0x0201,
            HELP_SETWINPOS = 0x0203,
            HELP_CONTEXTMENU = 0x000a,
            HELP_FINDER = 0x000b,
            HELP_WM_HELP = 0x000c,
            HELP_SETPOPUP_POS = 0x000d,
            HELP_TCARD = 0x8000,
            HELP_TCARD_DATA = 0x0010,
            HELP_TCARD_OTHER_CALLER = 0x0011,
            IDH_NO_HELP = 28440,
            IDH_MISSING_CONTEXT = 28441,
            IDH_GENERIC_HELP_BUTTON = 28442,
            IDH_OK = 28443,
            IDH_CANCEL = 28444,
            IDH_HELP = 28445,
        }

        //-------------------------------------------------------------------------------
        internal enum CalledContext
        {
            /// <summary>
            /// Undefined is the default value, the one HowCalled holds until something assigns it.
            /// </summary>
            Undefined,
            Click,
            Voice,
        }

        /// <summary>
        /// Sequential layout with an inline 256-character buffer lets this struct be passed by
        /// value to native code. With CharSet.Auto, the character width follows the platform
        /// default. Longer text is cut to fit, including its terminator, when marshaled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct STRINGBUFFER
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
            public string szText;
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Starts null. Being static, it is shared by every ChartForm in the process.
        /// </summary>
        private static PassthroughVoiceProvider _vp = null;
        /// <summary>
        /// A mutable static shared across all instances; any writer changes what every reader sees.
        /// </summary>
        internal static CalledContext HowCalled = CalledContext.Undefined;
        #endregion
    }
}
