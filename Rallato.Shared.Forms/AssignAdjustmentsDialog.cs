using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.PORep;

namespace Rallato.Shared.Forms
{
    /// <summary>The adjustment type lists that the dialog assigns (the [ADJUSTMENTS] options); none set shows all three.</summary>
    [Flags]
    public enum AssignAdjustmentsDialogOptions : byte
    {
        All = 0,
        Production = 1,
        Collections = 2,
        CollectionReport = 4
    }

    /// <summary>
    /// Assigns the practice's adjustment types (definition ids) to the reports' lists: production,
    /// collections and the collection report ([ADJUSTMENTS] PRODUCTION / COLLECTIONS / COLLECTIONRPT),
    /// kept in the practice's options (read by 046, 157, 257) and in RallatoData.inf (read by 169).
    /// A type counts as production or as collections, not both.
    /// </summary>
    public class AssignAdjustmentsDialog : Form
    {
        private static readonly OptionKey[] Keys = { OptionKey.AdjustmentProduction, OptionKey.AdjustmentCollections, OptionKey.AdjustmentCollectionRpt };
        private static readonly string[] Names = { "Production", "Collections", "Collection report" };
        private readonly CheckedListBox[] lists = new CheckedListBox[3];

        private AssignAdjustmentsDialog(string note, AssignAdjustmentsDialogOptions options)
        {
            Text = "Assign Adjustment Types";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            var noteLabel = new Label { Name = "labelNote", Text = note, Location = new Point(12, 8), Size = new Size(630, 32) };
            Controls.Add(noteLabel);
            List<FullDefRecord> types = FullDefRecord.LoadByType(EDefType.DEF_ADJUSTMENT).Cast<FullDefRecord>().ToList();
            int x = 12;
            for (int i = 0; i < 3; i++)
            {
                if (options != AssignAdjustmentsDialogOptions.All && ((int)options & (1 << i)) == 0)
                    continue;
                List<string> assigned = OptionsProvider.Default.GetOptionValue(Keys[i], string.Empty).Split(',').Select(s => s.Trim()).ToList();
                lists[i] = new CheckedListBox { Name = "list" + Keys[i], Location = new Point(x, 64), Size = new Size(200, 220), CheckOnClick = true, DisplayMember = "Descript" };
                foreach (FullDefRecord type in types)
                    lists[i].Items.Add(type, assigned.Contains(type.Defid.ToString()));
                Controls.Add(new Label { Text = Names[i] + ":", AutoSize = true, Location = new Point(x, 44) });
                Controls.Add(lists[i]);
                x += 212;
            }
            ClientSize = new Size(Math.Max(x, 260), 330);
            var ok = new Button { Name = "buttonOk", Text = "OK", Location = new Point(ClientSize.Width - 176, 296) };
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(ClientSize.Width - 88, 296) };
            ok.Click += (s, e) => Save();
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static IEnumerable<byte> Checked(CheckedListBox list) => list.CheckedItems.Cast<FullDefRecord>().Select(d => d.Defid);

        private void Save()
        {
            if (lists[0] != null && lists[1] != null)
            {
                FullDefRecord both = lists[0].CheckedItems.Cast<FullDefRecord>().FirstOrDefault(d => Checked(lists[1]).Contains(d.Defid));
                if (both != null)
                {
                    MessageBox.Show(this, "\"" + both.Descript + "\" cannot count as both production and collections.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (lists[i] == null)
                    continue;
                string value = string.Join(",", Checked(lists[i]).Select(id => id.ToString()).ToArray());
                OptionsProvider.Default.SetOptionValue(Keys[i], value);
                OptionsProvider.INF.SetOptionValue(Keys[i], value);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>True when the assignments were saved; note is shown above the lists.</summary>
        public static bool Launch(IntPtr owner, string note, AssignAdjustmentsDialogOptions options)
        {
            using (var form = new AssignAdjustmentsDialog(note, options))
                return form.ShowDialog(owner == IntPtr.Zero ? null : new NativeOwner(owner)) == DialogResult.OK;
        }

        private sealed class NativeOwner : IWin32Window
        {
            public NativeOwner(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; }
        }
    }
}
