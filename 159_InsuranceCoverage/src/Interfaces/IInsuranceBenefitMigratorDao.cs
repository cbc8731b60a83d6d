/*
 * Data access for moving deductible and maximum amounts between plans, subscribers and custom
 * definitions, plus subscriber, patient and carrier lookups. Every method takes the caller's
 * connection. MoveToOther and MoveToCustom each have a plan-level overload keyed by plan ids and a
 * subscriber-level overload that takes an InsuranceSubscriber.
 */
using InsuranceCoverage.Models;
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace InsuranceCoverage.Interfaces
{
	public interface IInsuranceBenefitMigratorDao
	{
		List<DedMaxAmount> LoadAmountsForPlan(IConnection con, int planId);
		List<DedMaxAmount> LoadAmountsForSubscriber(IConnection con, int insuredId);
		List<CustomDeductibleMaxDefintion> GetDexMaxDefinitions(IConnection con, int planId);
		/// <summary>
		/// The new definition record is passed together with the amounts that go with it.
		/// </summary>
		void InsertCustomDefintion(IConnection con, int planId, CustomDeductibleMaxDefintion newRec, List<DedMaxAmount> requirements);
		void CleanUpOldRecords(IConnection con, List<DedMaxAmount> records);
		List<InsuranceSubscriber> GetAllSubscribersForPlan(IConnection con, int originPlanId);
		InsuranceCarrier LoadCarrier(IConnection connection, int carrierId);
		void SaveSubscriberRecord(IConnection con, InsuranceSubscriber sub);
		InsuranceSubscriber GetSubscriberRecord(IConnection con, int insuredId);
		InsurancePatientBenefits GetPatientRecord(IConnection con, int patid);
		void SavePatientRecord(IConnection con, InsurancePatientBenefits benefitDetail);
		/// <summary>
		/// Both MoveToOther overloads take a name; only the plan version takes a destination plan
		/// id.
		/// </summary>
		void MoveToOther(IConnection con, List<DedMaxAmount> records, int planId, int destPlanId, string name);
		void MoveToOther(IConnection con, List<DedMaxAmount> records, int oldCarrierId, InsuranceSubscriber newSubscriber, string name);
		void MoveToCustom(IConnection con, List<DedMaxAmount> records, int dedMaxDefId, int planId);
		void MoveToCustom(IConnection con, List<DedMaxAmount> records, int dedMaxDefId, InsuranceSubscriber subscriber);
		/// <summary>
		/// Takes both a patient id and an insured id, unlike the other single-id lookups here.
		/// </summary>
		void ClearInsuredForBenefitBeginDate(IConnection con, int patientId, int insuredId);
	}
}
