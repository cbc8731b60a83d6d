using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// The learn edition container: the interop layer (278) runs it before it asks whether this
    /// installation is the learn edition. It assigns the learn edition service's factory.
    /// </summary>
    public static class IocContainerLearnEdition
    {
        public static void Initialize()
        {
            LearnEditionServices.Factory = new LearnEditionServicesFactory();
        }
    }
}
