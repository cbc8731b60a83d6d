using System;
using ClaimsManager.Core;
using Pelnero.Common.Main;

namespace ClaimsManager
{
    /// <summary>
    /// The claims manager program: the claims container assigns the claims manager's factories (077), then its
    /// controller shows the window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            IocContainerClaimsApi.Initialize();
            ClaimsManagerController.Factory.Make().Execute();
        }
    }
}
