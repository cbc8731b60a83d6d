/*
 * One row of payment search results: dates, names, carrier, bank and check numbers, a float amount
 * and the provider, all read-write.
 */
using System;

namespace Rallato.Common.Reports
{
	/// <summary>
	/// Summary description for PaymentSearchReportDataInterface.
	/// </summary>
	public interface ISearchPaymentDataInterface
	{
		DateTime    Date { get; set;}
		DateTime    EntryDate { get; set;}
		string      Name { get; set;}
		string      Subscriber { get; set;}
		string      Description {  get; set;}
		string      InsuranceCarrier {  get; set;}
		string      BankNumber {  get; set;}
		string      CheckNumber {  get; set;}
		float       Amount {  get; set;}
		string      Prov {  get; set;}
	}
}
