using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Xunit;

namespace SearchPayments.Tests
{
    /// <summary>
    /// The search on the practice database stand-in: three check payments of one patient written as
    /// procedure-log rows (read back through payment_view) and their payment type, an insurance check
    /// payment on a claim (inspayment_view), as the test's own rows (removed again).
    /// </summary>
    public class SearchPaymentsTests : IDisposable
    {
        public SearchPaymentsTests()
        {
            Dispose();
            Run("INSERT INTO admin.patient (patid, lastname, firstname, mi, guarid, isguar, status) VALUES (9301, 'Lee', 'Ann', '', 9301, true, 1)");
            Run("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, 201, 'Check payment')");
            Run("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, proccodeid, proclogorder, provid, history, amt, createdate, checknum, surfacestring, proclogclass, chartstatus) VALUES " +
                "(9301, 9301, 9301, '2026-12-01', 0, 201, 'DDS1', false, 50, '2026-12-02', '1234', '0001-22', 1, 90), " +
                "(9302, 9301, 9301, '2026-12-03', 0, 201, 'DDS1', false, 75.25, '2026-12-03', '5678', '0001-22', 1, 90), " +
                "(9303, 9301, 9301, '2026-11-20', 0, 201, 'DDS1', false, 20, '2026-11-20', '1234', '0009-99', 1, 90)");
            Run("INSERT INTO admin.inscarrier (insid, insconame, insflag) VALUES (9301, 'Harbor Dental Mutual Insurance Company of the Northwest', 0)");
            Run("INSERT INTO admin.claim (claimid, patid, guarid, inspartyid, insid) VALUES (9301, 9301, 9301, 9301, 9301)");
            Run("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, proccodeid, proclogorder, provid, history, amt, createdate, checknum, surfacestring, proclogclass, chartstatus, claimid) VALUES " +
                "(9304, 9301, 9301, '2026-12-04', 0, 0, 'DDS1', false, 1234.56, '2026-12-04', 'TS9304', 'BNK-0456-7789', 3, 90, 9301)");
            // A check payment entered with no bank number (NULL).
            Run("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, proccodeid, proclogorder, provid, history, amt, createdate, checknum, proclogclass, chartstatus) VALUES " +
                "(9305, 9301, 9301, '2026-12-05', 0, 201, 'DDS1', false, 88.88, '2026-12-05', 'TS9305', 1, 90)");
        }

        public void Dispose()
        {
            Run("DELETE FROM admin.fullproclog WHERE procid IN (9301, 9302, 9303, 9304, 9305)");
            Run("DELETE FROM admin.claim WHERE claimid = 9301");
            Run("DELETE FROM admin.inscarrier WHERE insid = 9301");
            Run("DELETE FROM admin.patient WHERE patid = 9301");
            Run("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid = 201");
        }

        private static void Run(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        // The payment type's id (201) is above a signed byte's range, as a practice's later types are.
        [Fact]
        public void ACheckAndBankNumberFindOnlyThatPaymentWithItsPatientAndType()
        {
            var form = new SearchPaymentsForm();
            var rows = new System.Collections.Generic.List<string>();
            form.Shown += (s, e) =>
            {
                ((CheckBox)form.Controls.Find("checkAllDatesFrom", true).Single()).Checked = true;
                ((CheckBox)form.Controls.Find("checkAllDatesTo", true).Single()).Checked = true;
                form.Controls.Find("textCheckNum", true).Single().Text = "1234";
                form.Controls.Find("textBankNum", true).Single().Text = "0001-22";
                ((Button)form.Controls.Find("buttonSearch", true).Single()).PerformClick();
                var list = (ListView)form.Controls.Find("listPayments", true).Single();
                rows.AddRange(list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(c => c.Text))));
                form.Close();
            };

            Application.Run(form);

            Assert.Equal(new[] { "Lee, Ann||Check payment||0001-22|1234|50.00|DDS1" }, rows);
        }

        // The insurance payment's row printed on a page of 72 dots an inch (a dot a point, 850 x 1100 hundredths of an inch, one
        // inch margins): it wraps near the right margin (x 540), and nothing passes it.
        [Fact]
        public void APrintedRowKeepsEveryColumnWithinTheMargins()
        {
            Assert.InRange(RightmostInkOfPrintedCheck("TS9304"), 450, 539);
        }

        // The row of a payment without a bank number goes on past its description (x 321) to its check, amount and provider (x 442).
        [Fact]
        public void APrintedPaymentWithoutABankNumberKeepsItsLastColumns()
        {
            Assert.InRange(RightmostInkOfPrintedCheck("TS9305"), 400, 539);
        }

        private static int RightmostInkOfPrintedCheck(string checkNum)
        {
            var form = new SearchPaymentsForm();
            var page = new Bitmap(612, 792);
            page.SetResolution(72, 72);
            var args = new PrintPageEventArgs(Graphics.FromImage(page), new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
            form.Shown += (s, e) =>
            {
                ((CheckBox)form.Controls.Find("checkAllDatesFrom", true).Single()).Checked = true;
                ((CheckBox)form.Controls.Find("checkAllDatesTo", true).Single()).Checked = true;
                form.Controls.Find("textCheckNum", true).Single().Text = checkNum;
                ((Button)form.Controls.Find("buttonSearch", true).Single()).PerformClick();
                args.Graphics.Clear(Color.White);
                typeof(SearchPaymentsForm).GetMethod("PrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, args });
                args.Graphics.Dispose();
                form.Close();
            };

            Application.Run(form);

            Assert.False(args.HasMorePages);
            return (from x in Enumerable.Range(0, 612) from y in Enumerable.Range(0, 792) where page.GetPixel(x, y).R < 128 select x).Max();
        }
    }
}
