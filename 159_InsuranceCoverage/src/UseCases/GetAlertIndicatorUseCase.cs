/*
 * Computes a bit-flag alert indicator for a patient's insurance. It reads one position, or both
 * when the position is None. Each lookup runs inside a service transaction that is always aborted
 * in the finally block, so the reads never commit. A result of 0 means the patient is not insured
 * at that position, has no patient record or hit an error. Any insured result has bit 1 set.
 */
using System;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using Rallato.Common.Insurance;

namespace InsuranceCoverage.UseCases
{
  public class GetAlertIndicatorUseCase
  {
    private readonly IInsuranceService _insuranceService;

    /// <summary>
    /// A carrier id of 0 means no carrier at that position. Positions other than Primary and
    /// Secondary count as not insured.
    /// </summary>
    bool IsPatientInsured(InsurancePatient patientInsurance, EInsurancePosition insurancePosition)
    {
      switch(insurancePosition)
      {
        case EInsurancePosition.Primary:
          return patientInsurance != null && patientInsurance.PrimaryCarrierId != 0;
        case EInsurancePosition.Secondary:
          return patientInsurance != null && patientInsurance.SecondaryCarrierId != 0;
        default:
          return false;
      }
    }

    public GetAlertIndicatorUseCase(IInsuranceService insuranceService)
    {
      _insuranceService = insuranceService;
    }

    public int GetAlerts(int patientId, EInsurancePosition insurancePosition)
    {
      // None is treated as a request covering both primary and secondary insurance.
      if(insurancePosition == EInsurancePosition.None)
        return GetAlertsForAllInsurances(patientId);
      
      try
      {
        _insuranceService.StartTransaction();
        var patData = _insuranceService.LoadPatient(patientId);
        // The finally block below aborts the transaction on this early return too.
        if (patData == null || !IsPatientInsured(patData, insurancePosition))
          return 0;

        // Any position other than Secondary, such as Primary, uses the primary carrier.
        var carrierResults = (insurancePosition == EInsurancePosition.Secondary)
          ? _insuranceService.LoadCarrier(patData.SecondaryCarrierId)
          : _insuranceService.LoadCarrier(patData.PrimaryCarrierId);

        bool hasNote = carrierResults?.Note?.Length > 0;
        bool hasMissingTooth = carrierResults?.MissingToothClause == BlankYesNo.Yes;
        
        int carrierId = (insurancePosition == EInsurancePosition.Secondary)
          ? patData.SecondaryCarrierId
          : patData.PrimaryCarrierId;
        
        var hasExceptions = _insuranceService.CarrierHasExceptions(carrierId, false);
        
        return ComputeAlertFlags(hasNote, hasExceptions, hasMissingTooth);
      }
      catch(Exception e)
      {
        Console.WriteLine($"[E] Unable to get Insurance alerts for patient {patientId} at position {insurancePosition} - {e.Message}");
      }
      finally
      {
        _insuranceService.AbortTransaction();
      }

      // Reached only after an exception has been logged to the console.
      return 0;
    }

    private int GetAlertsForAllInsurances(int patientId)
    {
      try
      {
        _insuranceService.StartTransaction();
        var patData = _insuranceService.LoadPatient(patientId);
        // Proceeds if either position has a carrier. The later lookups then cover both positions,
        // including a position whose carrier id is 0.
        if (patData == null || (!IsPatientInsured(patData, EInsurancePosition.Primary)
         && !IsPatientInsured(patData, EInsurancePosition.Secondary)))
          return 0;

        var carrier1Data = _insuranceService.LoadCarrier(patData.PrimaryCarrierId);
        var carrier2Data = _insuranceService.LoadCarrier(patData.SecondaryCarrierId);

        // Each condition holds if it is true for either carrier.
        bool hasNote = carrier1Data?.Note?.Length > 0 || carrier2Data?.Note?.Length > 0;
        bool hasMissingTooth = carrier1Data?.MissingToothClause == BlankYesNo.Yes
          || carrier2Data?.MissingToothClause == BlankYesNo.Yes;

        var carrier1Id = patData.PrimaryCarrierId;
        var carrier2Id = patData.SecondaryCarrierId;
        var hasExceptions = _insuranceService.CarrierHasExceptions(carrier1Id, false)
          || _insuranceService.CarrierHasExceptions(carrier2Id, false);

        return ComputeAlertFlags(hasNote, hasExceptions, hasMissingTooth);
      }
      catch(Exception e)
      {
        Console.WriteLine($"[E] Unable to get Insurance alerts for patient {patientId} for all positions - {e.Message}");
      }
      finally
      {
        _insuranceService.AbortTransaction();
      }

      return 0;
    }

    /// <summary>
    /// Bit 1 is always set. Bit 2 means a note with no exceptions, bit 4 means exceptions and bit 8
    /// means a missing tooth clause. A note plus a missing tooth clause with no exceptions gives
    /// 1|2|8 = 11. A note with exceptions gives 1|4 = 5, because exceptions suppress the note bit.
    /// </summary>
    int ComputeAlertFlags(bool hasNote, bool hasExceptions, bool hasMissingTooth)
    {
      int flags = 1;

      if (hasNote && !hasExceptions)
        flags |= 2;
      if (hasExceptions)
        flags |= 4;
      if (hasMissingTooth)
        flags |= 8;

      return flags;
    }
  }
}
