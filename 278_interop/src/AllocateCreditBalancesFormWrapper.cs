/*
 * Turns on Windows Forms visual styles, then opens the credit balance allocation form for one
 * patient id.
 */
using Rallato.AccountAPI.AllocateCreditBalances.View;

public class AllocateCreditBalancesFormWrapper
    {
        public void LaunchForm(int patid)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            AllocateCreditBalanceForm.Launch(patid);
        }
    }
