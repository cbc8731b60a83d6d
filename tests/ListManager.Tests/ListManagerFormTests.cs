using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ListManager;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Welvavel.Printing;
using Xunit;

namespace ListManager.Tests
{
    /// <summary>
    /// The List Manager's jobs on an export file of the main program's form (tab-separated, titles
    /// first): the form is loaded as its Shown event does, and its toolbar buttons are clicked.
    /// </summary>
    public class ListManagerFormTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ListManagerTests" + Guid.NewGuid().ToString("N"));
        private readonly ListManagerForm _form = new ListManagerForm();

        public ListManagerFormTests()
        {
            // The rows are process-wide (Dlm) and each load adds to them: every test starts as a new process does.
            FieldInfo rows = typeof(ListManagerForm).Assembly.GetType("ListManager.Dlm").GetField("PatDataList");
            rows.SetValue(null, Activator.CreateInstance(rows.FieldType));
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "list.txt"),
                "PatID\tLName\tFName\tGender\tBalance\n" +
                "101\tSmith\tAnna\tF\t120.50\n" +
                "102\tJones\tBob\tM\t0\n" +
                "103\tAdams\tDan\t\t300\n" +
                "104\tBad\tRow\n");
            File.WriteAllText(Path.Combine(_dir, "letter.txt"), "Dear <<Patient First Name>> <<Patient Last Name>> (<<PatID>>)");
            Set("_lettersOutfile", Path.Combine(_dir, "list.txt"));
            Set("_lettersDoctemplate", Path.Combine(_dir, "letter.txt"));
            Set("_lettersTitlestring", "Birthday List");
            typeof(ListManagerForm).GetMethod("ListManagerForm_Shown", Private).Invoke(_form, new object[] { _form, EventArgs.Empty });
        }

        public void Dispose()
        {
            _form.Dispose();
            Directory.Delete(_dir, true);
        }

        private void Set(string field, object value) => typeof(ListManagerForm).GetField(field, Private).SetValue(_form, value);
        private T Get<T>(string field) => (T)typeof(ListManagerForm).GetField(field, Private).GetValue(_form);
        private ObjectListView List => Get<ObjectListView>("objectListView1");
        private string[] Column(int index) => List.Items.Cast<ListViewItem>().Select(i => i.SubItems[index].Text).ToArray();

        [Fact]
        public void LoadShowsTheRowsUnderTheirTitlesAndSkipsARowWithMissingFields()
        {
            Assert.Equal(new[] { "Patient Last Name", "Patient First Name", "Patient Gender", "Acct Balance" }, List.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            Assert.Equal(new[] { "Smith", "Jones", "Adams" }, Column(0));
        }

        [Fact]
        public void HeaderClickSortsBothWaysAndGroupByTitlesTheGenderGroups()
        {
            Assert.NotEqual(IntPtr.Zero, List.Handle); // the list sorts through the window's item sorter, as on screen
            List.HandleColumnClick(List, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "Adams", "Jones", "Smith" }, Column(0));
            List.HandleColumnClick(List, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "Smith", "Jones", "Adams" }, Column(0));

            Get<ToolStripButton>("groupByTBarCheckbox").PerformClick();
            List.HandleColumnClick(List, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "Unknown (1)", "Female (1)", "Male (1)" }, List.Groups.Cast<ListViewGroup>().Select(g => g.Header));
        }

        [Fact]
        public void DateHeaderClickSortsOldestFirstThenNewestFirst()
        {
            File.WriteAllText(Path.Combine(_dir, "list.txt"), "PatID\tLName\tBirthDate\n101\tSmith\t1970-04-02\n102\tJones\t1985-11-30\n103\tAdams\t1960-01-15\n");
            FieldInfo rows = typeof(ListManagerForm).Assembly.GetType("ListManager.Dlm").GetField("PatDataList");
            rows.SetValue(null, Activator.CreateInstance(rows.FieldType));
            typeof(ListManagerForm).GetMethod("ListManagerForm_Shown", Private).Invoke(_form, new object[] { _form, EventArgs.Empty });

            Assert.NotEqual(IntPtr.Zero, List.Handle);
            List.HandleColumnClick(List, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Adams", "Smith", "Jones" }, Column(0));
            List.HandleColumnClick(List, new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "Jones", "Smith", "Adams" }, Column(0));
        }

        [Fact]
        public void PrintPutsTheTitleInThePageHeaderAndTheListOnThePage()
        {
            var printer = Get<ListViewPrinter>("listViewPrinter1");
            var preview = new PreviewPrintController();
            printer.PrintController = preview;
            printer.Print();
            Assert.Single(preview.GetPreviewPageInfo());
            Assert.Equal("Birthday List\\t\\tPage #{0}", printer.Header);
        }

        [Fact]
        public void CopyToClipboardPutsTheShownRowsAsTabSeparatedText()
        {
            Get<ToolStripButton>("copyTBar").PerformClick();
            string[] lines = Clipboard.GetText().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Patient Last Name\tPatient First Name\tPatient Gender\tAcct Balance", lines[0]);
            Assert.Equal("Smith\tAnna\tF\t120.50", lines[1]);
            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void CreateLettersMergesTheTemplateWithEveryListedPatient()
        {
            // Answers "No" to the office journal question as soon as it shows.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != _form && f.Modal).ToList())
                    open.DialogResult = DialogResult.No;
            };
            timer.Start();
            Get<ToolStripButton>("createLettersTBar").PerformClick();
            timer.Stop();

            Assert.Contains("PatID", File.ReadAllLines(Path.Combine(_dir, "listB.txt"))[0].Split('\t'));
            Assert.Equal("Dear Anna Smith (101)\fDear Bob Jones (102)\fDear Dan Adams (103)", File.ReadAllText(Path.Combine(_dir, "letter_merged.txt")));
        }
    }
}
