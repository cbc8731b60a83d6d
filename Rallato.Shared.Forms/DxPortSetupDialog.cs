using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// DXPort export setup (the accounting export of production and collections): the accounts that
    /// production, collections and other collections post to, whether each is exported, the accounts
    /// receivable account and the customer name, kept in the practice's DXPort options.
    /// </summary>
    public class DxPortSetupDialog : Form
    {
        private static readonly OptionKey[] AccountKeys = { OptionKey.DxPortProduction, OptionKey.DxPortCollections, OptionKey.DxPortOtherCollections };
        private static readonly OptionKey[] IncludeKeys = { OptionKey.DxPortIncludeProduction, OptionKey.DxPortIncludeCollections, OptionKey.DxPortIncludeOtherCollections };
        private static readonly string[] Names = { "Production", "Collections", "Other collections" };
        private readonly TextBox[] accounts = new TextBox[3];
        private readonly CheckBox[] includes = new CheckBox[3];
        private readonly TextBox textAR = new TextBox { Name = "textAR", Location = new Point(150, 102), Width = 200 };
        private readonly TextBox textCustomer = new TextBox { Name = "textCustomer", Location = new Point(150, 132), Width = 200 };
        private readonly IOptionsProviderService options;

        private DxPortSetupDialog(IOptionsProviderService options)
        {
            this.options = options;
            Text = "DXPort Export Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(370, 200);
            for (int i = 0; i < 3; i++)
            {
                includes[i] = new CheckBox { Name = "checkInclude" + i, Text = Names[i], AutoSize = true, Location = new Point(12, 12 + 30 * i), Checked = options.GetOptionValue(IncludeKeys[i], false) };
                accounts[i] = new TextBox { Name = "textAccount" + i, Location = new Point(150, 10 + 30 * i), Width = 200, Text = options.GetOptionValue(AccountKeys[i], string.Empty) };
                Controls.Add(includes[i]);
                Controls.Add(accounts[i]);
            }
            textAR.Text = options.GetOptionValue(OptionKey.DxPortARAccount, string.Empty);
            textCustomer.Text = options.GetOptionValue(OptionKey.DxPortCustomerName, string.Empty);
            var ok = new Button { Name = "buttonOk", Text = "OK", Location = new Point(194, 166) };
            var cancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(276, 166) };
            ok.Click += (s, e) => Save();
            Controls.AddRange(new Control[] { new Label { Text = "A/R account:", AutoSize = true, Location = new Point(12, 105) },
                new Label { Text = "Customer name:", AutoSize = true, Location = new Point(12, 135) }, textAR, textCustomer, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Save()
        {
            for (int i = 0; i < 3; i++)
            {
                if (includes[i].Checked && accounts[i].Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "Enter the account that " + Names[i].ToLowerInvariant() + " are exported to.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    accounts[i].Focus();
                    return;
                }
            }
            for (int i = 0; i < 3; i++)
            {
                options.SetOptionValue(IncludeKeys[i], includes[i].Checked);
                options.SetOptionValue(AccountKeys[i], accounts[i].Text.Trim());
            }
            options.SetOptionValue(OptionKey.DxPortARAccount, textAR.Text.Trim());
            options.SetOptionValue(OptionKey.DxPortCustomerName, textCustomer.Text.Trim());
            DialogResult = DialogResult.OK;
        }

        /// <summary>True when the setup was saved.</summary>
        public static bool Launch(IntPtr owner)
        {
            using (var form = new DxPortSetupDialog(OptionsProvider.Default))
                return form.ShowDialog(owner == IntPtr.Zero ? null : new NativeOwner(owner)) == DialogResult.OK;
        }

        private sealed class NativeOwner : IWin32Window
        {
            public NativeOwner(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; }
        }
    }
}
