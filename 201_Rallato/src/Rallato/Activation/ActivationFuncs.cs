/*
 * Both methods wrap a BusinessLogic check built from an InstallationInfo, returning its integer
 * result or 0 after showing any exception in a message box.
 */
using Rallato.Activation.BusinessLogic;
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace Rallato.Activation
{
    public static class ActivationFuncs
    {
        public static int CheckActivation()
        {
            // Stays 0 if construction or the check throws, so callers get 0 on failure.
            int result = 0;
            
            try
            {
                InstallationInfo info = new InstallationInfo();

                BusinessLogic.BusinessLogic bl = new BusinessLogic.BusinessLogic(info);
                result = bl.CheckActivation();

                if (result == -1)
                {
                    // Only when the check returns -1, this writes an empty "Activation Checked"
                    // value under "General" in HKEY_LOCAL_MACHINE through the registry helper
                    // resolved from info's container.
                    info.IocContainer.ResolveRegistryHelper().SetProductRegistryObject(Registry.LocalMachine, "General", "Activation Checked", "");
                }
            }
            catch (Exception r)
            {
                // The stack trace is the box text and the message its caption; the exception is
                // not rethrown.
                MessageBox.Show(r.StackTrace, r.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return result;
        }

        public static int CheckMustInstallUpdates()
        {
            int result = 0;

            try
            {
                // InstallationInfo gets false here, and nothing is written to the registry
                // afterwards.
                BusinessLogic.BusinessLogic bl = new BusinessLogic.BusinessLogic(new InstallationInfo(false));
                result = bl.CheckForMustInstallUpdates();
            }
            catch (Exception r)
            {
                MessageBox.Show(r.StackTrace, r.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return result;
        }
    }
}
