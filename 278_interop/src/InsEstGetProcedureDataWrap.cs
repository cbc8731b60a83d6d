/*
 * Bridges native callers to the insurance estimator singleton. SetInsEstimator is given the
 * patient, the case and the estimate options, and SetDB_Connection is given a start or stop flag.
 * InsEstGetProcedureData copies chosen per-procedure values into a native struct, while
 * GetInsEstOutput and GetProcedureHelpText read other results. Int flags from native code become
 * bools by comparison with 1.
 */
using System.Windows.Forms;
using Rallato.Shared;
using InsEstimator;

public class InsEstGetProcedureDataWrap
{
    /// <summary>
    /// Each bit of key selects one struct field, and a key of 0 selects them all; for example, key
    /// 5 (bits 1 and 4) fills only uscusFee and patPortion. Bits 1024, 2048 and 4096 have no branch
    /// here, so estimator items 11 to 13 are never requested.
    /// </summary>
    unsafe public int InsEstGetProcedureData(int ProcId, PROCEDURE_EST_DATA* populateMe, int key)
    {
        // 0x3FFFFF sets the low 22 bits, which covers every bit tested below.
        key = (key != 0) ? key : 0x3FFFFF;

        if ((key & 1) != 0)
        {
            // Fields that key does not select keep whatever the caller put in them.
            populateMe->uscusFee = EstimatorSingleton.GetProcedureDataItem(ProcId, 1);
        }
        if ((key & 2) != 0)
        {
            populateMe->allowFee = EstimatorSingleton.GetProcedureDataItem(ProcId, 2);
        }
        if ((key & 4) != 0)
        {
            populateMe->patPortion = EstimatorSingleton.GetProcedureDataItem(ProcId, 3);
        }
        if ((key & 8) != 0)
        {
            populateMe->carrierPortion = EstimatorSingleton.GetProcedureDataItem(ProcId, 4);
        }
        if ((key & 16) != 0)
        {
            populateMe->policyMaxApply = EstimatorSingleton.GetProcedureDataItem(ProcId, 5);
        }
        if ((key & 32) != 0)
        {
            populateMe->patMaxApply = EstimatorSingleton.GetProcedureDataItem(ProcId, 6);
        }
        if ((key & 64) != 0)
        {
            populateMe->patDeductApply = EstimatorSingleton.GetProcedureDataItem(ProcId, 7);
        }
        if ((key & 128) != 0)
        {
            populateMe->dedPatFee = EstimatorSingleton.GetProcedureDataItem(ProcId, 8);
        }

        if ((key & 256) != 0)
        {
            populateMe->remFam = EstimatorSingleton.GetProcedureDataItem(ProcId, 9);
        }
        if ((key & 512) != 0)
        {
            populateMe->priorConsumed = EstimatorSingleton.GetProcedureDataItem(ProcId, 10);
        }
        // The estimator item numbers jump from 10 to 14 here, matching the skipped bits.
        if ((key & 8192) != 0)
        {
            populateMe->carrPortionSpl = EstimatorSingleton.GetProcedureDataItem(ProcId, 14);
        }
        if ((key & 16384) != 0)
        {
            populateMe->carrierPortionCal = EstimatorSingleton.GetProcedureDataItem(ProcId, 15);
        }
        if ((key & 32768) != 0)
        {
            populateMe->claimStatus = EstimatorSingleton.GetProcedureDataItem(ProcId, 16);
        }
        if ((key & 65536) != 0)
        {
            populateMe->covVariable21 = EstimatorSingleton.GetProcedureDataItem(ProcId, 17);
        }
        if ((key & 131072) != 0)
        {
            populateMe->covVariable22 = EstimatorSingleton.GetProcedureDataItem(ProcId, 18);
        }

        // Returns 1 on every call, whatever the estimator returns.
        return 1;
    }

    public void SetInsEstimator(int patId, int caseId, int guesOptions, int refresh)
    {
        bool Fresh = false;

        // Only exactly 1 means refresh; 0, 2 or -1 all give false.
        Fresh = (refresh == 1) ? true : false;

        EstimatorSingleton.SetInsEstimator(patId, caseId,
            (GuesEnums.GuestimateOptions)guesOptions, Fresh);
    }

    public void SetDB_Connection(int start)
    {
        bool start_stop;

        // Only exactly 1 passes true; every other value passes false.
        start_stop = (start == 1) ? true : false;

        EstimatorSingleton.SetDB_Connection(start_stop);
    }

    public int GetInsEstOutput(int outputType, int inputParam)
    {
        // Both ints are passed through unchanged, and the estimator decides what they mean.
        return EstimatorSingleton.GetInsEstOutput(outputType, inputParam);
    }

    /// <summary>
    /// The estimator's help text for one value of the procedure, copied into the caller's buffer.
    /// </summary>
    unsafe public void GetProcedureHelpText(int procId, int insPosition, int enumValue, sbyte* buffer, int bufferSize)
    {
        Module1.PopulateLPSTRFromString(buffer, bufferSize, EstimatorSingleton.GetProcedureHelpText(procId, insPosition, enumValue));
    }
}
