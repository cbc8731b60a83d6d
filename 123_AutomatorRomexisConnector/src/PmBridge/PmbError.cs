using System;

namespace Automator.RomexisConnector.PmBridge
{
    public static class PmbError
    {
        /// <summary>
        /// Every bridge call answers 0 on success; any other value (1 is DX_PMBRIDGE_USER_CANCELED)
        /// throws, naming the call and the value.
        /// </summary>
        public static void CheckPmBridgeReturn(string functionName, short returnValue)
        {
            if (returnValue != 0)
            {
                throw new Exception($"PmBridge call {functionName} failed. Return value: {returnValue}");
            }
        }
    }
}
