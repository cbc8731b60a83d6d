/*
 * Describes an insurance plan as read-only data: identifiers, contact and address strings, a
 * renewal month, plan maximums, deductible amounts and the plan's coverage table rows. Every
 * member is a getter, so callers can read plan data through this interface but cannot change it.
 */
using System;
using System.Collections.Generic;

namespace ValtaNix.Common.Interfaces
{
	public interface IRallatoInsurance
	{
		int ID { get; }
		string Name { get; }
		string Group { get; }
		string GroupNum { get; }
		string LocalNum { get; }
		string PayorID { get; }
		string NationalID { get; }
		/// <summary>
		/// Integer key; IRallatoPatient.EmployerID has the same type.
		/// </summary>
		int EmployerID { get; }
		string Contact { get; }
		Int16 RenewalMonth { get; }
		Decimal MaxPerPerson { get; }
		Decimal MaxPerFamily { get; }
		/// <summary>
		/// Deductibles form a grid of three kinds (standard, other, preventive) by three scopes
		/// (per person, per person lifetime, per family), all as Decimal.
		/// </summary>
		Decimal StandardDeductiblePerPerson { get; }
		Decimal StandardDeductiblePerPersonLifeTime { get; }
		Decimal StandardDeductiblePerFamily { get; }
		Decimal OtherDeductiblePerPerson { get; }
		Decimal OtherDeductiblePerPersonLifeTime { get; }
		Decimal OtherDeductiblePerFamily { get; }
		Decimal PreventiveDeductiblePerPerson { get; }
		Decimal PreventiveDeductiblePerPersonLifeTime { get; }
		Decimal PreventiveDeductiblePerFamily { get; }
		string Phone { get; }
		string PhoneExt { get; }
		string Address_Line1 { get; }
		string Address_Line2 { get; }
		string City { get; }
		string State { get; }
		string Zip { get; }
		List<IRallatoCovTableData> CoverageData { get; }
	}
}
