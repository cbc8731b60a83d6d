using Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;

namespace WordAddIn1
{
    /// <summary>
    /// The add-in as Word loads it: Word hands in its application, then starts the add-in, which
    /// makes the "Letter Merge Fields" pane (hidden until the ribbon's toggle shows it).
    /// </summary>
    public partial class ThisAddIn
    {
        public ThisAddIn(Word.Application application)
        {
            Application = application;
            CustomTaskPanes = new CustomTaskPaneCollection();
            Globals.ThisAddIn = this;
        }

        public Word.Application Application { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public CustomTaskPane TaskPane { get; private set; }

        public void Startup()
        {
            TaskPane = CustomTaskPanes.Add(new TaskPaneControl(), "Letter Merge Fields");
            TaskPane.Visible = false;
        }
    }

    public partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
    }

    /// <summary>The add-in's globals: the loaded add-in, its ribbon factory and its ribbons.</summary>
    public static class Globals
    {
        public static ThisAddIn ThisAddIn { get; internal set; }

        public static ApplicationFactory Factory { get; } = new ApplicationFactory();

        public static ThisRibbonCollection Ribbons { get; } = new ThisRibbonCollection();
    }

    public class ApplicationFactory
    {
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return new Microsoft.Office.Tools.Ribbon.RibbonFactory();
        }
    }
}
