/*
 * Turns on Windows Forms visual styles, then opens the offsetting adjustment deletion form for one
 * adjustment id.
 */
using Rallato.AccountAPI.AllocateCreditBalances.View;
using System.Windows.Forms;

public class DeleteOffsettingAdjustmentsFormWrapper
    {
        public void LaunchForm(int adjustmentId)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            DeleteOffsettingAdjustmentsForm.Launch(adjustmentId);
        }

        
    }
