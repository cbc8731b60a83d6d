/*
 * Read-only criteria for a payment search report: a date range with all-dates switches, check and
 * bank numbers, carrier kinds and range, an amount range as strings, payment types, history and
 * practice name. ListData is the only settable member and is typed as object.
 */
using System;

namespace Rallato.Common.Reports
{
	/// <summary>
	/// Summary description for ArchiveReportPayment.
	/// </summary>
	public interface ISearchPayment
	{
		DateTime		DateFrom       {get;}
		bool			AllDatesFrom   {get;}
		DateTime		DateTo         {get;}
		bool			AllDatesTo     {get;}
		DateTime		ReportDate     {get;}
		string			CheckNum       {get;}
		string			BankNum        {get;}
		bool			IncludeDentalCarriers {get;}
        bool            IncludeMedicalCarriers { get; }
		string			InsCarriersFrom{get;}
		string			InsCarriersTo  {get;}
		string			AmountFrom     {get;}
		string			AmountTo       {get;}
        string[]        PaymentTypes { get; }
		bool			IncludeHistory {get;}
		string			PracticeName   {get;}
		object			ListData       {get; set;}
	}
}
