/*
 * Picks the claims and attachments to process for a chosen claim-type option. LoadClaimIds reads
 * report claim records for that option. GetProcessReportValue classifies each record as a claim,
 * an attachment or invalid. GetClaims then pairs claims with attachments of the same claim id into
 * ClaimAndAttachmentId entries. The static helpers test whether a record is medical, a normal
 * report type, or an electronic form by report name.
 */
using System;
using System.Collections.Generic;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using Rallato.Common.Claims;
using Rallato.Common.Reports;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace ClaimsApi.Business
{
	/// <summary>
	/// Equality looks at ClaimId only, so entries with different report names still match;
	/// List.Remove in GetClaims relies on this through IEquatable.
	/// </summary>
	public class ClaimIdandReportName : IEquatable<ClaimIdandReportName>
	{
		public int ClaimId { get; set; }
		public string ReportName { get; set; }

		public ClaimIdandReportName(int claimId, string reportName)
		{
			ClaimId = claimId;
			ReportName = reportName;
		}

		public bool Equals(ClaimIdandReportName other)
		{
			if (other == null) return false;
			return ClaimId.Equals(other.ClaimId);
		}
	}

	public class SelectedClaimsUseCase : ISelectedClaimsUseCase
	{
		public const byte REPORTSTATUS_PRINTED = 1; // means claim has been printed
		public const byte REPORTSTATUS_SENT = 4; // means electronic claim has been transmitted, otherwise value should be 5 indicating printed paper claim or printed electronic claim
		public const byte REPORTSTATUS_UNSENT = 5; // Unsent value will be 5 in case of all the claims either printed or unprinted
		private readonly IReportClaimsDao reportClaimsDao;
		private static readonly ILog log = Logging.MakeLogger<SelectedClaimsUseCase>();
		public SelectedClaimsUseCase(IReportClaimsDao reportClaimsDao=null)
		{
			this.reportClaimsDao = reportClaimsDao ?? new ReportClaimsDao();
		}

		/// <summary>
		/// The int option is cast to ReportClaimOptionEnums. Any exception is logged and returns an
		/// empty list, so a failure looks the same as having no matching claims.
		/// </summary>
		public List<IClaimAndAttachmentId> LoadClaimIds(int claimTypeSelection, IConnection connection)
		{
			try
			{
				var reportClaimRecords = reportClaimsDao.LoadIReportClaimRecords((ReportClaimOptionEnums)claimTypeSelection, connection);
				return GetClaims(reportClaimRecords, (ReportClaimOptionEnums)claimTypeSelection);
			}
			catch (Exception e)
			{
				log.Error("error LoadClaimIds", e);
				return new List<IClaimAndAttachmentId>();
			}
		}

		/// <summary>
		/// Example: records for claim 7 (claim), claim 7 (attachment) and claim 9 (attachment) give
		/// 7 as ClaimAndAttachment and 9 as AttachmentOnly. Invalid records are dropped, claims
		/// come first in record order, and leftover attachments follow.
		/// </summary>
		private List<IClaimAndAttachmentId> GetClaims(List<IReportClaimRecord> reportClaimRecords, ReportClaimOptionEnums reportClaimOption)
		{
			List<ClaimIdandReportName> primaryClaimIdList = new List<ClaimIdandReportName>();
			List<ClaimIdandReportName> secondaryClaimIdList = new List<ClaimIdandReportName>();
			List<IClaimAndAttachmentId> claimIdList = new List<IClaimAndAttachmentId>();

			foreach (var reportClaim in reportClaimRecords)
			{
				var processType = GetProcessReportValue(reportClaimOption, reportClaim);
				if (processType == ReportProcessType.Claim)
				{
					primaryClaimIdList.Add(new ClaimIdandReportName(reportClaim.ClaimId, reportClaim.Rptname));
				}
				if (processType == ReportProcessType.Attachment)
				{
					secondaryClaimIdList.Add(new ClaimIdandReportName(reportClaim.ClaimId, reportClaim.Rptname));
				}
			}

			foreach (var primaryClaimId in primaryClaimIdList)
			{
				// Remove takes out only the first attachment with the same claim id. A second
				// attachment for that id stays and is later listed as AttachmentOnly.
				if (secondaryClaimIdList.Remove(primaryClaimId))
				{
					claimIdList.Add(new ClaimAndAttachmentId(primaryClaimId.ClaimId, EClaimAttachType.ClaimAndAttachment, primaryClaimId.ReportName));
				}
				else
				{
					claimIdList.Add(new ClaimAndAttachmentId(primaryClaimId.ClaimId, EClaimAttachType.ClaimOnly, primaryClaimId.ReportName));
				}
			}

			foreach (var secondaryClaimIdListItem in secondaryClaimIdList)
			{
				claimIdList.Add(new ClaimAndAttachmentId(secondaryClaimIdListItem.ClaimId, EClaimAttachType.AttachmentOnly, secondaryClaimIdListItem.ReportName));
			}

			return claimIdList;
		}

		/// <summary>
		/// The all-dental, all-medical and all-claims options accept only ReportClaim or Pof report
		/// types, whatever the sent status. The other options need a status other than 4 (sent).
		/// Electronic options also check the report name, the paper options check only the medical
		/// flag, and Unsent_Electronic takes any unsent record. A record matching nothing stays
		/// Invalid.
		/// </summary>
		public ReportProcessType GetProcessReportValue(ReportClaimOptionEnums reportClaimOption, IReportClaimRecord reportClaim)
		{
			ReportProcessType processType = ReportProcessType.Invalid;
			bool isMed = IsClaimMedical(reportClaim);
			// Validate med option
			if (reportClaimOption == ReportClaimOptionEnums.keAllDental && IsNormalReportType(reportClaim.RptType) && !isMed)
				processType = GetProcessReportType(reportClaim);
			else if ((reportClaimOption == ReportClaimOptionEnums.keAllMed && IsNormalReportType(reportClaim.RptType) && isMed))
				processType = GetProcessReportType(reportClaim);
			else if (reportClaimOption == ReportClaimOptionEnums.keAllClaims && IsNormalReportType(reportClaim.RptType))
				processType = GetProcessReportType(reportClaim);
			else if (reportClaim.Rptstatus != REPORTSTATUS_SENT)
			{
				if (reportClaimOption == ReportClaimOptionEnums.keAllElecDental && IsAnyEClaim(reportClaim.Rptname) && !isMed)
					processType = GetProcessReportType(reportClaim);
				else if ((reportClaimOption == ReportClaimOptionEnums.keAllElecMed && isMed && IsAnyMedEClaim(reportClaim.Rptname)))
					processType = GetProcessReportType(reportClaim);
				else if (reportClaimOption == ReportClaimOptionEnums.Unsent_Paper && !isMed)
					processType = GetProcessReportType(reportClaim);
				else if (reportClaimOption == ReportClaimOptionEnums.Unsent_Med_Paper && isMed)
					processType = GetProcessReportType(reportClaim);
				else if (reportClaimOption == ReportClaimOptionEnums.Unsent_Electronic)
					processType = GetProcessReportType(reportClaim);
			}
			return processType;
		}


		public static bool IsNormalReportType(ReportType type)
		{
			return ((int)type == (int)ReportType.ReportClaim || (int)type == (int)ReportType.Pof);
		}

		/// <summary>
		/// Medical means a primary or secondary medical insurance type, and GetProcessReportValue
		/// treats everything else as dental.
		/// </summary>
		public static bool IsClaimMedical(IReportClaimRecord reportClaim)
		{
			return ((int)reportClaim.InsuranceType == (int)EClaimInsType.PrimaryMedicalClaim || (int)reportClaim.InsuranceType == (int)EClaimInsType.SecondaryMedicalClaim);
		}

		/// <summary>
		/// An AttachRpt of exactly 1 marks an attachment; every other value, including 0, counts as
		/// a claim.
		/// </summary>
		public static ReportProcessType GetProcessReportType(IReportClaimRecord reportClaim)
		{
			return reportClaim.AttachRpt == 1 ? ReportProcessType.Attachment : ReportProcessType.Claim;
		}

		/// <summary>
		/// Exact, case-sensitive match against a fixed list of form names, and ReportName must not
		/// be null. ECSHCFA is also in the medical list, so it passes both checks.
		/// </summary>
		public static bool IsAnyEClaim(string ReportName)
		{
			bool result = false;
			if (ReportName.Equals("ECSFORM") || ReportName.Equals("ECSFRMF") || ReportName.Equals("PAMEDE") ||
				ReportName.Equals("WIMEDFE") || ReportName.Equals("CAMEDFE") || ReportName.Equals("MIDLTAE")
				 || ReportName.Equals("NYMEDE") || ReportName.Equals("MAMEDE") || ReportName.Equals("MAMED2E") || ReportName.Equals("MIMEDE")
				 || ReportName.Equals("MIMED91E") || ReportName.Equals("CAMED2E") || ReportName.Equals("WAMEDE") || ReportName.Equals("WAMED2E")
				 || ReportName.Equals("WAMED3E") || ReportName.Equals("NDCFORM") || ReportName.Equals("SHAREDH") || ReportName.Equals("PBCFORM")
				 || ReportName.Equals("CDFORM") || ReportName.Equals("ECSHCFA"))
			{
				result = true;
			}
			return result;
		}

		public static bool IsAnyMedEClaim(string ReportName)
		{
			bool result = false;
			if (ReportName.Equals("HCFANPI") || ReportName.Equals("HCFA212") || ReportName.Equals("HCFA") ||
				ReportName.Equals("ECSHCFA"))
			{
				result = true;
			}
			return result;
		}
	}

}
