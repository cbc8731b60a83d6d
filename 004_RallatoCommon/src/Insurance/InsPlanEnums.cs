using System;
using System.ComponentModel;

namespace Rallato.Common.Insurance
{
	/// <summary>
	/// The pages of the insurance plan window (InsuranceCoverage, 159); None keeps the page shown.
	/// </summary>
	public enum EInsurancePage
	{
		None = 0,
		PlanDetail = 1,
		Deductibles = 2,
		Exceptions = 3,
		Coverages = 4,
		Notes = 5,
		PayTable = 6,
		OutOfNetwork = 7,
		OutOfNetworkExceptions = 8,
		OutOfNetworkCoverages = 9,
		OutOfNetworkPayTable = 10,
		Downgrading = 11,
		OonDribbleFee = 12
	}

	/// <summary>
	/// The carrier record's eligibility coverage level (InsCarrierRecord.EligibilityCoverageLevel).
	/// </summary>
	public enum EligibilityCoverageLevel : byte
	{
		[Description("")] Blank = 0,
		[Description("Primary Plan")] PrimaryPlan = 1,
		[Description("Employee Only")] EmployeeOnly = 2,
		[Description("Family")] Family = 3
	}

	/// <summary>
	/// The month the plan's benefits renew (InsCarrierRecord.RenewMonth, 0 for none).
	/// </summary>
	public enum RenewalMonths : short
	{
		[Description("")] None = 0,
		[Description("January")] January = 1,
		[Description("February")] February = 2,
		[Description("March")] March = 3,
		[Description("April")] April = 4,
		[Description("May")] May = 5,
		[Description("June")] June = 6,
		[Description("July")] July = 7,
		[Description("August")] August = 8,
		[Description("September")] September = 9,
		[Description("October")] October = 10,
		[Description("November")] November = 11,
		[Description("December")] December = 12
	}

	/// <summary>
	/// The unit of a claim's filing deadline; the carrier keeps the deadline in days (InsCarrierRecord.TimeLimit).
	/// </summary>
	public enum ClaimDeadline
	{
		[Description("")] Blank = 0,
		[Description("Year(s)")] Year = 1,
		[Description("Month(s)")] Month = 2,
		[Description("Week(s)")] Week = 3,
		[Description("Day(s)")] Day = 4,
		[Description("Unknown")] Unknown = 5
	}

	/// <summary>
	/// The count of claim deadline units, 0 to 12.
	/// </summary>
	public enum DeadlineValues : short
	{
		Blank = 0, One = 1, Two = 2, Three = 3, Four = 4, Five = 5, Six = 6,
		Seven = 7, Eight = 8, Nine = 9, Ten = 10, Eleven = 11, Twelve = 12
	}

	/// <summary>
	/// Tooth groups an exception covers only, or downgrades on (flags, stored as Int16).
	/// </summary>
	[Flags]
	public enum ToothType : short
	{
		[Description("Primary")] Primary = 1,
		[Description("Permanent")] Permanent = 2,
		[Description("Maxillary")] Maxillary = 4,
		[Description("Mandibular")] Mandibular = 8,
		[Description("Anterior")] Anterior = 16,
		[Description("Posterior")] Posterior = 32,
		[Description("Incisors")] Incisors = 64,
		[Description("Canines")] Canines = 128,
		[Description("Premolars")] Premolars = 256,
		[Description("Molars")] Molars = 512,
		[Description("All")] All = 1023
	}

	/// <summary>
	/// An exception's waiting period unit (combo box index; 0 for none).
	/// </summary>
	public enum WaitingPeriodsOptions : byte
	{
		[Description("")] blank = 0,
		[Description("Days")] days = 1,
		[Description("Weeks")] weeks = 2,
		[Description("Months")] months = 3,
		[Description("Years")] years = 4
	}

	/// <summary>
	/// An exception's frequency kind (combo box index; 0 for none).
	/// </summary>
	public enum FreqTypeOptions : byte
	{
		[Description("")] blank = 0,
		[Description("Per Patient")] perPatient = 1,
		[Description("Per Tooth")] perTooth = 2,
		[Description("Per Visit")] perVisit = 3,
		[Description("Replaced")] replaced = 4,
		[Description("Visits")] visits = 5,
		[Description("Per Quadrant")] perQuadrant = 6,
		[Description("Quadrant")] quadrant = 7,
		[Description("Unlimited Service")] UnlimitedService = 8
	}

	/// <summary>
	/// The period of an exception's frequency (combo box index; 0 for none).
	/// </summary>
	public enum FreqTimeOptions : byte
	{
		[Description("")] blank = 0,
		[Description("Days")] days = 1,
		[Description("Weeks")] weeks = 2,
		[Description("Months")] months = 3,
		[Description("Years")] years = 4,
		[Description("Service Years")] serviceYears = 5,
		[Description("Calendar Years")] calendarYears = 6,
		[Description("Lifetime")] lifetime = 7,
		[Description("Visits")] visits = 8,
		[Description("Other")] other = 9
	}
}
