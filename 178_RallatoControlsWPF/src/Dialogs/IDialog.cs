/*
 * Declares a bool-returning Launch method and an object Result property.
 */
namespace Rallato.Controls.WPF.Dialogs
{
    public interface IDialog
    {
        bool Launch();
        object Result { get; }
    }
}
