using System;
using Pelnero.Common.Main;
using Pelnero.DorroRix.ConfigUtility;
namespace Pelnero.DorroRix.Upgrade
{
    static class Program
    {
        /// <summary>
            /// The main entry point for the application.
            /// </summary>
        [STAThread]
        static void Main()
        {
            // The container must be ready before the steps below resolve their services.
            IocContainer.Initialize();
            
            // The settings are copied first and independently of the DorroRix check. Each step
            // catches its own errors, so a failure does not stop the next one.
            PowerPayLeSettings.CopyToPelneroCommonDirectory(); 

            var dorroRix = new DorroRix(); 
            dorroRix.EnableIfUsingPowerPayLeEmv();

            var modifyLedgerConfigFile = new ModifyLedgerConfigUtility(new LedgerConfigDao());
            modifyLedgerConfigFile.Execute();
           
        }
    }
}
