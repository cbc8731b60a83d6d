using System.Text.RegularExpressions;
using System.Windows.Forms;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.DorroRix.Gui.WinForms
{
    /// <summary>
    /// Previews a card receipt as text and reprints it with the chosen print option (Print, then
    /// the window closes) or closes (Cancel).
    /// </summary>
    public class ReprintReceiptView : PosBaseView<ReprintReceiptViewModel>, IReprintReceiptView
    {
        private readonly TextBox textBoxPreview = new TextBox { Left = 12, Top = 12, Width = 360, Height = 300, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly ComboBox comboBoxPrintOptions = new ComboBox { Left = 12, Top = 322, Width = 190, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button buttonPrint = new Button { Text = "Print", Left = 216, Top = 320 };
        private readonly Button buttonCancel = new Button { Text = "Cancel", Left = 297, Top = 320 };

        public ReprintReceiptView()
        {
            Text = "Reprint Receipt";
            ClientSize = new System.Drawing.Size(384, 356);
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { textBoxPreview, comboBoxPrintOptions, buttonPrint, buttonCancel });
            buttonPrint.Click += (s, e) => ViewModel.PrintCommand.Execute(this);
            buttonCancel.Click += (s, e) => ViewModel.CancelCommand.Execute(this);
        }

        protected override void Bind()
        {
            // The preview is the receipt's HTML; its text is shown without the markup.
            var html = ViewModel.PrintPreviewHtml ?? string.Empty;
            textBoxPreview.Text = Regex.Replace(Regex.Replace(html, @"<br\s*/?>|</p>|</tr>|</div>", "\r\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty).Trim();
            comboBoxPrintOptions.DataSource = ViewModel.PrintOptions;
            comboBoxPrintOptions.DisplayMember = "Description";
            comboBoxPrintOptions.ValueMember = "PrintOption";
            CreateBinding(comboBoxPrintOptions.DataBindings, "SelectedValue", ViewModel, "SelectedPrintOption", true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
