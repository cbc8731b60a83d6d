/*
 * Loads claims, notes, attachments, attachment statuses, procedures and provider data through DAO
 * interfaces that share one connection taken from the connection DAO. Each public load opens the
 * connection only if it is closed and records that in connectionOpenedHere. Its finally block
 * closes the connection only in that case, so a connection that was already open stays open. Each
 * load catches any exception, logs its message and the inner message, and returns an empty object
 * or list instead of throwing.
 */
using System;

namespace ClaimsManager.Core;

using System.Collections.Generic;
using Entities;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto.ClaimStatus;
using Brivino.Logging;
using Rallato.Common.Claims;
using Rallato.Persist.Common;

public class ClaimsManagerLoaderUseCase
{
	/// <summary>
	/// Static and reassigned by each constructor call, so all instances log through the logger made
	/// most recently.
	/// </summary>
	public static ILog log { get; set; }

	private readonly IClaimManagerDAO claimManagerDao;
	private readonly IClaimNotesDAO claimNotesDAO;
	private readonly IClaimStatusDao claimStatusDao;
	private readonly IProviderDao providerDao;
	private readonly IConnection connection;
	/// <summary>
	/// Set only when OpenConnection itself opened the connection. It tells CloseConnection whether
	/// to close it.
	/// </summary>
	private bool connectionOpenedHere;

	public ClaimsManagerLoaderUseCase(IClaimManagerDAO dao, IClaimNotesDAO claimNotesDao,
		IClaimStatusDao claimStatusDao, IProviderDao providerDao, IConnectionDao connectionDao)
	{
		claimManagerDao = dao;
		claimNotesDAO = claimNotesDao;
		this.claimStatusDao = claimStatusDao;
		this.providerDao = providerDao;
		connection = connectionDao.Get();
		// The constructor opens the connection but leaves connectionOpenedHere false, so later
		// loads find it open and do not close it afterwards.
		connection.Open();

		log = Logging.MakeLogger(typeof(ClaimsManagerLoaderUseCase));
	}

    /// <summary>
    /// Opens the connection only when it is closed, so a connection that is already open is not
    /// reopened.
    /// </summary>
    void OpenConnection()
    {
	    if (!connection.IsConnectionOpen())
	    {
		    connection.Open();
		    connectionOpenedHere = true;
	    }
    }

    void CloseConnection()
    {
	    if (connectionOpenedHere)
	    {
		    connection.Close();
		    connectionOpenedHere = false;
	    }
    }
    
    public ClaimExtraIDsModel LoadClaimExtraIDs(int claimId)
    {
	    try
	    {
		    OpenConnection();
		    return claimNotesDAO.LoadClaimExtraIDs(claimId, connection);
	    }
	    catch (Exception ex)
	    {
		    // Appends the inner message after a dash when one exists, for example "Outer - Inner".
		    // Only message text is logged, not the stack trace.
		    var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
		    log.Error("Exception thrown while loading Claim Extended Data: " + ex.Message + innerException);
	    }
	    finally
	    {
		    CloseConnection();
	    }
	    // Reached only after a logged exception, so callers get an empty model rather than null.
	    return new ClaimExtraIDsModel();
    }

	public List<StatusNoteModel> LoadNotesFromClaimId(int claimId)
	{
		try
		{
			OpenConnection();
			return claimNotesDAO.LoadNotes(claimId, connection);
		}
		catch (Exception ex)
		{
			var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
			log.Error("Exception thrown while loading Claim Status Notes: " + ex.Message + innerException);
		}
		finally
		{
			CloseConnection();
		}
		return new List<StatusNoteModel>();
	}

	public List<ClaimModel> LoadClaimsFromDateRange(DateTime from, DateTime to)
	{
		try
		{
			OpenConnection();
			return claimManagerDao.LoadClaims(from, to, connection);
		}
		catch (Exception ex)
		{
			var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
			log.Error("Exception thrown while loading Claims by date range: " + ex.Message + innerException);
		}
		finally
		{
			CloseConnection();
		}
		return new List<ClaimModel>();
	}

	public List<ProcedureModel> LoadProcedureData(int primaryInsuranceClaimId, EClaimInsType insType)
	{
		try
		{
			OpenConnection();
			return claimManagerDao.GetProcedureModels(primaryInsuranceClaimId, insType, connection);
		}
		catch (Exception ex)
		{
			var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
			log.Error($"Exception thrown while loading Procedures for claim id {primaryInsuranceClaimId}: {ex.Message}{innerException}");
		}
		finally
		{
			CloseConnection();
		}
		return new List<ProcedureModel>();
	}

	public List<ClaimAttachmentModel> LoadClaimAttachments(int claimId)
	{
		try
		{
			OpenConnection();
			return claimManagerDao.LoadClaimAttachments(claimId, connection);
		}
		catch (Exception ex)
		{
			var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
			log.Error($"Exception thrown while loading Attachments Types for claim id {claimId}: {ex.Message}{innerException}");
		}
		finally
		{
			CloseConnection();
		}
		return new List<ClaimAttachmentModel>();
	}

	public List<AttachmentStatusInfoDto> LoadClaimAttachmentsStatuses(int claimId)
	{
		try
		{
			OpenConnection();
			return claimStatusDao.LoadAttachmentStatuses(claimId, connection);
		}
		catch (Exception ex)
		{
			var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
			log.Error($"Exception thrown while loading Attachments Statuses for claim id {claimId}: {ex.Message}{innerException}");
		}
		finally
		{
			CloseConnection();
		}
		return new List<AttachmentStatusInfoDto>();
	}

	public ProviderData LoadProviderData(string providerId, int insuranceCompanyId)
	{
		try
		{
			OpenConnection();
			// The NPI and TIN lookups may each call the provider DAO twice. A failure in any
			// lookup discards the whole result, and the empty ProviderData below is returned
			// instead.
			return new ProviderData
			{
				ProviderId = providerId,
				NPI = GetNpi(providerId, insuranceCompanyId),
				TIN = GetTin(providerId, insuranceCompanyId),
				Name = GetName(providerId)
			};
		}
		catch (Exception ex)
		{
			var innerException = ex.InnerException != null ? " - " + ex.InnerException.Message : "";
			log.Error("Exception thrown while loading Provider data: " + ex.Message + innerException);
		}
		finally
		{
			CloseConnection();
		}
		return new ProviderData();
	}

	private string GetName(string providerId)
	{
		// If Load returns null, this throws a NullReferenceException, which LoadProviderData
		// catches and logs.
		return providerDao.Load(providerId, connection).Name_IDLFM;
	}

	private string GetNpi(string providerId, int insuranceCompanyId)
	{
		// Tries the provider's reference id with code XX for this insurer first. Only a null or
		// empty result falls back to the provider record's field.
		string d = GetRefID(providerId, "XX", insuranceCompanyId);
		if (string.IsNullOrEmpty(d))
		{
			d = providerDao.Load(providerId, connection).NationalInsurancePlanId; //NPI
		}
		return d;
	}

	private string GetTin(string providerId, int insuranceCompanyId)
	{

		// Follows the same pattern as GetNpi, using reference code 24 and falling back to AdaId.
		string d = GetRefID(providerId, "24", insuranceCompanyId);
		if (string.IsNullOrEmpty(d))
		{
			d = providerDao.Load(providerId, connection).AdaId; //TIN
		}
		return d;
	}

	private string GetRefID(string providerId, string refId, int insuranceCompanyId)
	{
		return providerDao.LoadRef(providerId, refId, insuranceCompanyId, connection);
	}
}
