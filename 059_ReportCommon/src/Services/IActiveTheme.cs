/*
 * Callbacks a theme receives when it is saved, loaded, deleted or modified.
 */
namespace Report.Common.Services
{
    public interface IActiveTheme
    {
        void OnSave();
        void OnLoad();
        void OnDelete();

        void OnModify();
    }
}
