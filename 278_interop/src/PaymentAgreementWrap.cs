using System;
using System.Linq;
using Rallato.AccountAPI.PaymentAgreements.Business;
using System.Windows.Forms;
using Pelnero.Family;
using Pelnero.Common.Main;
using Rallato.AccountAPI.PaymentAgreement.Business;
using Rallato.AccountAPI.PaymentAgreements.Forms;

public class PaymentAgreementWrap 
{
    unsafe public int ShowPaymentAgreementForm(HWND__ * hWnd, int GuarId)
    {
        IntPtr iwin32window = new IntPtr(hWnd);

        // The IoC container and DorroRix are set up before the agreement form opens, since the
        // form may rely on both.
        IocContainer.Initialize();
        Pelnero.Common.Main.DorroRix.InitializeDorroRix();
        // Returns 1 only when the dialog closes with OK.
        return (ViewCreatePaymentAgreement.Launch(iwin32window, GuarId, true) == DialogResult.OK) ? 1 : 0;
    }

    public void ShowPaymentAgreementSetup()
    {
       // The agreement templates window that the agreement's Agreement Templates button opens, here
       // for setup alone: templates are added, saved and deleted, and nothing is picked.
       IPaymentAgreementTemplate none = null;
       SelectPmtAgreementTemplate.Launch(null, Rallato.PORep.PmtAgreeRecord.GetPreDefinedPmtAgreementTerms().Select(a => (IPaymentAgreementTemplate)new PATemplate(a)).ToList(), ref none);
    }

    public void ShoPaymentAgreementDefaultSettings()
    {
        // The default-settings screen is told whether DorroRix is activated.
        ApplyToPaymentAgreementDefaultSettingsController.Execute(Pelnero.Common.Main.DorroRix.IsDorroRixActivated());
    }
}
