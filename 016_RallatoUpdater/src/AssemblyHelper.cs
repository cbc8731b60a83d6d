using System.Reflection;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    public class AssemblyHelper : IAssemblyHelper
    {
        /// <summary>
        /// The name of the program that runs the updater (its entry assembly).
        /// </summary>
        public string GetCallingAssemblyName()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).GetName().Name;
        }
    }
}
