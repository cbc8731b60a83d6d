/*
 * Opens batch insurance payments with a document center IoC container set up around the dialog.
 */
using Pelnero.Common;
using Pelnero.Common.Main;
using System;

public class ShowBatchInsurancePaymentsWrapper
{
    public ShowBatchInsurancePaymentsWrapper()
    {
    }

    public void ShowDialog(IntPtr hInst, bool bInitForElectronic)
    {
        IocContainerDocumentCenterReceipt iocDisposable = new IocContainerDocumentCenterReceipt();
        // Initialize runs before the launch and Cleanup runs after it returns, so the container
        // covers only the dialog.
        iocDisposable.Initialize();

        AccountAPI.BatchInsPayment.Launch(hInst, bInitForElectronic);

        iocDisposable.Cleanup();
    }
}
