using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Rallato.ElectronicConsent;
using Rallato.POAssist.Progress.TxCases;
using Xunit;
using Option = Rallato.POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption;

public class SelProcInfoFormTests
{
    // Choosing the consent's procedure info: the dialog's OK stores each item's check state, and
    // the treatment explorer bar (068) reads it back by option.
    [Fact]
    public void OkStoresTheUncheckedFeeAndKeepsTheOthers()
    {
        ConsentProcedureInfoOptions options = ConsentProcedureInfoOptions.TheInstance;
        options.SetOptionState("Fee", true);
        options.SetOptionState("Visit", true);
        try
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.OfType<SelProcInfoForm>().FirstOrDefault();
                if (form == null)
                    return;
                timer.Stop();
                UltraListView list = form.Controls.OfType<UltraListView>().Single();
                list.Items.Cast<UltraListViewItem>().Single(i => i.Key == "Fee").CheckState = CheckState.Unchecked;
                form.Controls.OfType<UltraButton>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
            timer.Start();

            Assert.Equal(DialogResult.OK, SelProcInfoForm.Launch());
            Assert.False(options.IsInfoIncluded(Option.Fee));
            Assert.True(options.IsInfoIncluded(Option.Visit));
        }
        finally
        {
            options.SetOptionState("Fee", true);
        }
    }
}
