using Rallato.Updater.UpdateService;
using System.CodeDom.Compiler;

namespace Rallato.Updater.UpdateService
{
    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
public delegate void getAvailableUpdatesCompletedEventHandler(object sender, getAvailableUpdatesCompletedEventArgs e);

[GeneratedCode("System.Web.Services", "4.8.4084.0")]
public delegate void getAvailableUpdatesWithoutRegistrationCheckCompletedEventHandler(object sender, getAvailableUpdatesWithoutRegistrationCheckCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.4084.0")]
    public delegate void validateProductRegistrationCompletedEventHandler(object sender, validateProductRegistrationCompletedEventArgs e);
}
