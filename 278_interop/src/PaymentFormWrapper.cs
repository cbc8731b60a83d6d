/*
 * Stores the payment, patient and amount at construction, opens the payment dialog, and keeps its
 * result for GetResult to read afterwards.
 */
using System.Windows.Forms;
using Rallato.Shared;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;

public class PaymentFormWrapper
{
    private int _patientId;
	private int _paymentId;
    private int _amount;
	/// <summary>
	/// Stays 0 until LaunchPaymentDialog_Instant runs.
	/// </summary>
	private int _result;

    public PaymentFormWrapper(int paymentId, int patientId, int amount)
	{
        _patientId = patientId;
	    _paymentId = paymentId;
        _amount = amount;
	    _result = 0;
	}

	public int GetResult()
	{
	    return _result;
	}

    public void LaunchPaymentDialog_Instant()
    {
        // A nonzero payment id opens that existing payment, while 0 starts a new payment for the
        // patient.
        if (_paymentId != 0)
		{
			Rallato.Common.DorroRixDataId dataId = new Rallato.Common.DorroRixDataId(false);
			dataId.PaymentRecordId = _paymentId;

            _result = PaymentController.LaunchForExisting(dataId);
		}
		else
		{
            _result = PaymentController.LaunchForNew(_patientId);
		}
    }
}
