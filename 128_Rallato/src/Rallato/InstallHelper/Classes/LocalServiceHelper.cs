/*
 * Sets a Windows service's recovery options through the service control manager.
 * ChangeRecoveryOption opens the manager, locks the service database, opens the service, packs
 * three failure actions into an unmanaged buffer, and passes a ServiceFailureActions structure
 * pointing at that buffer to ChangeServiceFailureActions. Each helper throws
 * ServiceAccessException on an invalid handle. The catch turns that into LastError text with the
 * Win32 error code. The finally block then releases the buffer and handles and writes LastError to
 * an HKCU registry value.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Rallato.InstallHelper.Classes
{
    /// <summary>
    ///     Holds a single failure action type together with its delay in milliseconds.
    /// </summary>
    internal class FailureAction
    {
        /// <summary>
        /// Each instance becomes two consecutive ints in the unmanaged buffer: the action type,
        /// then the delay in milliseconds.
        /// </summary>
        internal FailureAction(ServiceRecoveryOptionHelper.RecoverAction actionType, int actionDelay)
        {
            Type = actionType;
            Delay = actionDelay;
        }

        internal ServiceRecoveryOptionHelper.RecoverAction Type { get; }

        internal int Delay { get; }
    }

    /// <summary>
    ///     Provides straightforward API access to common features involving Windows Services.
    /// </summary>
    public static class LocalServiceHelper
    {
        private const int ServiceAllAccess = 0xF01FF;
        private const int ScManagerAllAccess = 0xF003F;
        /// <summary>
        /// Info level handed to ChangeServiceFailureActions together with the failure actions
        /// structure.
        /// </summary>
        private const int ServiceConfigFailureActions = 0x02;
        /// <summary>
        /// Bytes per action in the unmanaged buffer: two 4-byte ints (type and delay). Three
        /// actions therefore take 24 bytes.
        /// </summary>
        private const int MarshalBufferPacking = 0x08;
        /// <summary>
        /// 60000 ms before the first failure action and 120000 ms before the second.
        /// </summary>
        private const int StandardFirstDelay = 1000 * 60;
        private const int StandardSecondDelay = 1000 * 120;
        /// <summary>
        /// Static, so it keeps its text across calls; it is set only in the catch block of
        /// ChangeRecoveryOption.
        /// </summary>
        private static string LastError { get; set; } = string.Empty;

        /// <summary>
        ///     Automatically sets recovery options for a Windows Service to assist in keeping it running.
        ///     By default, this function changes First Failure and Second Failure
        ///     options to Attempt to Restart Service w/ 60s and 120s delay respectively. Anything after the
        ///     Second Attempt is a No Action "Leave Alone" option.
        /// </summary>
        /// <param name="serviceName">Exact case-sensitive name of the service to touch.</param>
        /// <param name="firstFailureAction">First failure response type. Defaults to restart service.</param>
        /// <param name="secondFailureAction">Second failure response type. Defaults to restart service.</param>
        /// <param name="thirdFailureAction" >Subsequent failure response type. Defaults to no action.</param>
        /// <returns>True if the service recovery options were applied. False in all other circumstances.</returns>
        public static bool ChangeRecoveryOption(
            string serviceName,
            ServiceRecoveryOptionHelper.RecoverAction
                firstFailureAction = ServiceRecoveryOptionHelper.RecoverAction.Restart,
            ServiceRecoveryOptionHelper.RecoverAction
                secondFailureAction = ServiceRecoveryOptionHelper.RecoverAction.Restart,
            ServiceRecoveryOptionHelper.RecoverAction
                thirdFailureAction = ServiceRecoveryOptionHelper.RecoverAction.None)
        {
            // Handles start at IntPtr.Zero so FreeUpMemory can skip anything not acquired before
            // an exception.
            var hManager = new IntPtr();
            var hLock = new IntPtr();
            var hServ = new IntPtr();
            var tempBuffer = new IntPtr();

            var validConfig = false;

            try
            {
                hManager = GetServiceManager();

                // Locking needs the manager handle, so the manager must be opened first.
                hLock = GetServiceLock(hManager);

                hServ = GetServiceHandle(serviceName, hManager);

                // Slots are positional: first, second and subsequent failures. The last slot has
                // no delay.
                var actions = new[]
                {
                    new FailureAction(firstFailureAction, StandardFirstDelay),
                    new FailureAction(secondFailureAction, StandardSecondDelay),
                    new FailureAction(thirdFailureAction, 0)
                };
                tempBuffer = ConvertFailureActionsToMarshalBuffer(actions);

                // cActions must match the number of entries packed into tempBuffer, here 3.
                var failureActions = SetupServiceFailureActionsConfig(tempBuffer, actions.Length);

                validConfig = ServiceRecoveryOptionHelper.ChangeServiceFailureActions(hServ, ServiceConfigFailureActions,
                    ref failureActions);

                // A false result from the native call is turned into an exception so the catch
                // below records it in LastError.
                if (!validConfig)
                {
                    throw new ServiceAccessException("Unable to set the failure actions for service " + serviceName +
                                                     ".");
                }
            }
            catch (Exception ex)
            {
                // Reads the error code the runtime last recorded from a native call, read here
                // before any other native call in finally can replace it.
                int errorCode = Marshal.GetLastWin32Error();
                LastError = string.Format("Last exception message: {0} Last Win32 error code {1}", ex.Message,
                    errorCode);
            }
            finally
            {
                FreeUpMemory(tempBuffer, hServ, hManager, hLock);

                // Written on success and on failure, so the registry value always reflects the
                // current LastError.
                Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\General",
                    "TriPosServiceResult", LastError,
                    RegistryValueKind.String);
            }

            return validConfig;
        }

        private static IntPtr GetServiceHandle(string serviceName, IntPtr serviceManager)
        {
            var serviceHandle = ServiceRecoveryOptionHelper.OpenService(serviceManager, serviceName, ServiceAllAccess);

            if (IsInvalidPointer(serviceHandle))
            {
                throw new ServiceAccessException("Unable to open service " + serviceName + " for modification.");
            }

            return serviceHandle;
        }

        private static IntPtr GetServiceLock(IntPtr serviceManager)
        {
            var serviceLock = ServiceRecoveryOptionHelper.LockServiceDatabase(serviceManager);

            if (IsInvalidPointer(serviceLock))
            {
                throw new ServiceAccessException("Unable to lock the Services Manager.");
            }

            return serviceLock;
        }

        private static IntPtr GetServiceManager()
        {
            var serviceManager = ServiceRecoveryOptionHelper.OpenSCManager(null, null, ScManagerAllAccess);

            if (IsInvalidPointer(serviceManager))
            {
                throw new ServiceAccessException("Unable to open the Services Manager.");
            }

            return serviceManager;
        }

        private static bool IsInvalidPointer(IntPtr pointer)
        {
            // Zero and negative handle values both count as failures. The width read follows the
            // operating system's bitness.
            return Environment.Is64BitOperatingSystem ? pointer.ToInt64() <= 0L : pointer.ToInt32() <= 0;
        }

        /// <summary>
        /// The buffer is freed first. The manager handle is closed last, after the service handle
        /// and the database lock that were obtained through it.
        /// </summary>
        private static void FreeUpMemory(IntPtr tempBuffer, IntPtr serviceHandle, IntPtr serviceManager,
            IntPtr serviceLock)
        {
            if (tempBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(tempBuffer);
            }

            if (serviceHandle != IntPtr.Zero)
            {
                ServiceRecoveryOptionHelper.CloseServiceHandle(serviceHandle);
            }

            if (serviceLock != IntPtr.Zero)
            {
                ServiceRecoveryOptionHelper.UnlockServiceDatabase(serviceLock);
            }

            if (serviceManager != IntPtr.Zero)
            {
                ServiceRecoveryOptionHelper.CloseServiceHandle(serviceManager);
            }
        }

        /// <summary>
        /// A reset period of 0 and null command and reboot message leave only the action list to
        /// configure. lpsaActions borrows tempBuffer, so the buffer must stay allocated until
        /// ChangeServiceFailureActions returns; it is freed only in the finally block.
        /// </summary>
        private static ServiceRecoveryOptionHelper.ServiceFailureActions SetupServiceFailureActionsConfig(
            IntPtr tempBuffer, int actionCount)
        {
            return new ServiceRecoveryOptionHelper.ServiceFailureActions
            {
                cActions = actionCount,
                dwResetPeriod = 0,
                lpCommand = null,
                lpRebootMsg = null,

                lpsaActions = Environment.Is64BitOperatingSystem
                    ? new IntPtr(tempBuffer.ToInt64())
                    : new IntPtr(tempBuffer.ToInt32())
            };
        }

        /// <summary>
        /// Interleaves type and delay into one int array, then copies it into a newly allocated
        /// HGlobal block that the caller must free. Example:
        /// {Restart,60000},{Restart,120000},{None,0} gives [Restart,60000,Restart,120000,None,0], 6
        /// ints in 24 bytes.
        /// </summary>
        private static IntPtr ConvertFailureActionsToMarshalBuffer(FailureAction[] failureActions)
        {
            var failureCount = failureActions.Length;
            var allocation = new int[failureCount * 2];

            var failureActionCount = 0;
            foreach (var action in failureActions)
            {
                allocation[failureActionCount] = (int) action.Type;
                // The pre-increment puts the delay at the odd index right after its type. The next
                // line moves the index to the following even slot.
                allocation[++failureActionCount] = action.Delay;
                failureActionCount++;
            }

            var tempBuffer = Marshal.AllocHGlobal(failureCount * MarshalBufferPacking);

            Marshal.Copy(allocation, 0, tempBuffer, failureCount * 2);

            return tempBuffer;
        }
    }

    /// <summary>
    ///     Formalized custom exception for conveying inability to access a service for some reason.
    /// </summary>
    public class ServiceAccessException : Exception
    {
        /// <param name="message">Message description of what was being accessed, and possibly why.</param>
        public ServiceAccessException(string message) : base(message)
        {
        }
    }
}
