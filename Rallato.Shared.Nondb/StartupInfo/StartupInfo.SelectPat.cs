using Rallato.Common.WinInvoke;

namespace Rallato.Shared.StartupInfo
{
    public static partial class StartupInfo
    {
        /// <summary>Sent to a module window with a patient's id (lParam) to make it show that patient.</summary>
        public const string SELECT_PATIENT = "RALLATO_SELECTPATIENT";

        private static uint _selectPatMsgId;

        /// <summary>The select-patient message's number (registered once); 0 when it can't be registered.</summary>
        public static int SelectPatRegisteredMsgId
        {
            get
            {
                if (_selectPatMsgId == 0)
                {
                    try
                    {
                        _selectPatMsgId = Win32.RegisterWindowMessage(SELECT_PATIENT);
                    }
                    catch (System.Exception)
                    {
                        return 0;
                    }
                }
                return (int)_selectPatMsgId;
            }
        }
    }
}
