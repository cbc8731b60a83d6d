/*
 * Contract for data access behind patient-linked insurance. Every method takes an IConnection from
 * the caller, so the connection's lifetime is not managed through this interface. It loads and
 * saves patients, subscribers, carriers and carrier notes, and reads the provider staff list. It
 * also reads and writes copayment calculation options by carrier id.
 */
using Rallato.Persist.Common;
using Rallato.Common.Insurance;
using InsuranceCoverage.Models;

using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces {
    public interface IInsuranceWithPatientDao {
        void SaveData(IConnection connection, InsurancePatient insurancePatient, InsuranceSubscriber insuranceSubscriber);
        void SaveCarrier(IConnection connection, InsuranceCarrier insuranceCarrier);
        InsurancePatient LoadPatient(IConnection connection, int patientId);
        InsuranceSubscriber LoadSubscriber(IConnection connection, int subscriberId);
        InsuranceCarrier LoadCarrier(IConnection connection, int carrierId);
        List<string> GetProvStaffList(IConnection connection);
        CoPayCalcOptions GetCopaymentOptionsForCarrier(IConnection connection, int carrierId);
        void SaveCopaymentOptions(IConnection connection, CoPayCalcOptions currentInsuranceCopayCalculations,
                                  int carrierId);
        void SaveCarrierNote(IConnection connection, InsuranceCarrier carrier);
    }
}
