/*
 * Static pass-throughs to the DorroRix payment component for setup, activation, card management,
 * refunds and receipt reprints, with bool results returned as 1 or 0. ParseAdjustmentRecord builds
 * an Adjustment from a native PROCEDURE record, and that Adjustment can then go to ProcessRefund.
 * ReplaceDorroRixDefinitions and IsPracticePayEnabled go past DorroRix to a payment-type updater
 * and a feature-flag data object.
 */
using Pelnero.Common;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main;
using Pelnero.DorroRix.Core.Utility;
using Rallato.Shared;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

public class DorroRixWrapper
{
	public static void InitializeDorroRix()
	{
		DorroRix.InitializeDorroRix();
	}

    public static void LaunchSettings()
	{
		DorroRix.LaunchSettings();
	}

    public static void EnableDorroRix()
	{
		DorroRix.EnableDorroRix();
	}

    public static void LaunchCreditCardManager(int guarId)
    {
        DorroRix.LaunchCreditCardManager(guarId);
    }

    public static int ProcessRefund(bool doManualCardEntry, int patientId, string patientName, Adjustment adjustment)
    {
        // Maps the transaction result to an int: 0 for NotApproved, 1 for Approved, and 2 for any
        // other result.
        switch (DorroRix.ProcessRefund(doManualCardEntry, patientId, patientName, adjustment))
        {
            case DorroRix.DorroRixTransactionResult.NotApproved:
                return 0;
            case DorroRix.DorroRixTransactionResult.Approved:
                return 1;
        }
        return 2;
    }

	public static int IsDorroRixActivated()
	{
        return DorroRix.IsDorroRixActivated() ? 1 : 0;
	}

    public static void SetDorroRixActivated(bool isActivated)
    {
        DorroRix.SetDorroRixActivated(isActivated);
    }

	public static int IsDorroRixSaveCardFeatureAvailable()
	{
        return DorroRix.IsDorroRixSaveCardFeatureAvailable() ? 1 : 0;
	}

	public static int IsDorroRixReprintFeatureAvailable()
	{
		return DorroRix.IsDorroRixReprintFeatureAvailable() ? 1 : 0;
	}

    public static void LaunchReprintReceipt(int creditCardReceiptId)
    {
        DorroRix.LaunchReprintReceipt(creditCardReceiptId);
    }

	/// <summary>
	/// The pointer must be valid and non-null, because every field is read straight from native
	/// memory.
	/// </summary>
	unsafe public static Adjustment ParseAdjustmentRecord(PROCEDURE* adjustmentRecord)
	{
		// Fee is divided by 100 and rounded to two places, so a Fee of 12345 becomes 123.45.
		const int moneyDivisor = 100;

		Adjustment result = new Adjustment();

		// parse the required values from the adjustment record
		result.Amount = decimal.Round((decimal)adjustmentRecord->Fee / moneyDivisor, 2);
		result.PatientId = adjustmentRecord->PatNum;
		result.GuarantorId = adjustmentRecord->DominantDocNum;
		// IsDorroRix is set on every call, so every adjustment parsed here is marked as a DorroRix
		// one.
		result.IsDorroRix = true;
		// Builds the string from the native ProviderId buffer, reading up to its first null
		// character.
		result.ProviderId = new string(adjustmentRecord->ProviderId);
		result.AdjustmentTypeId = adjustmentRecord->AdjustmentTypeId;

		return result;
	}

    public static int ReplaceDorroRixDefinitions(byte oldId, byte newId)
    {
        // A fresh DorroRixDataId is created for the update; returns 1 when the payment type was
        // replaced.
        var idObject = new Rallato.Common.DorroRixDataId(false) as IDataId;
        return UpdateDorroRixPaymentTypes.Factory.Make()
        .UpdateToNewPaymentType(idObject, oldId, newId) ? 1 : 0;
    }

    public static int IsPracticePayEnabled()
    {
        // A new FeatureFlipperDao is made on each call; the wrapper keeps nothing between calls.
        var dao = new FeatureFlipperDao();
        return dao.IsPracticePayEnabled() ? 1 : 0;
    }
}
