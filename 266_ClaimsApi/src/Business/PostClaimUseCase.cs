/*
 * Posts insurance claims and saves edits made to claims before they are sent. PostClaims loads the
 * selected claim ids and fills them into a ClaimApiDto. It then validates the claims, sends those
 * that pass, and writes sent, failed or unsent statuses and notes through the claim status DAO.
 * After that it submits attachment-only items and shows the combined result. ValidateAndSaveClaims
 * checks permissions, confirms NPI changes with the user, and saves changed patient, subscriber
 * and provider data for all claims inside one database transaction. Each public method gets its
 * own connection from the connection DAO, passes it to every DAO call it makes, and closes it in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsApi.Dto;
using ClaimsApi.Dto_Interfaces;
using ClaimsApi.Interface;
using ClaimsApi.Interfaces;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Forms;
using Rallato.Common.Patient;
using Rallato.Common.Security;
using Rallato.Common.WinInvoke;
using Rallato.Persist.Common;
using Rallato.Shared.Interfaces;
using Rallato.Shared.Legacy;
using Brivino.Logging;

namespace ClaimsApi.Business
{
	/// <summary>
	/// Holds no per-call state besides its collaborators, so each public method opens and closes
	/// its own connection.
	/// </summary>
	public class PostClaimUseCase
	{
		private readonly IValidateClaimsUseCase validateClaimsUseCase;
		private readonly ISelectedClaimsUseCase selectedClaimsUseCase;
		private readonly IClaimsDataServicesDao claimsDataServicesDao;
		private readonly IFillClaimDtoUseCase fillClaimDtoUseCase;
		private readonly IClaimStatusDao claimStatusDao;
		private IConnectionDao connectionDao;
		private readonly IMessageProvider messagePresenter;
		private readonly IPermissionsUseCase permissionsUseCase;
		private readonly IDisplaySubmitClaimResultUseCase displaySubmitClaimResultUseCase;
		private IGenericPacifierDao genericPacifierDao;

		/// <summary>
		/// Report status codes written through the claim status DAO; the sums evaluate to DISPLAYED
		/// 3, SENT 4, UNSENT 5, REJECTED 6, SCHEDULED 7, VALIDATED 8, WARNING 9 and FAILED 10.
		/// </summary>
		private const int REPORTSTATUS_UNPRINTED = 0;
		private const int REPORTSTATUS_PRINTED = 1;
		private const int REPORTSTATUS_DISPLAYED = 2 + 1;
		private const int REPORTSTATUS_SENT = 2 + 1 + 1;
		private const int REPORTSTATUS_UNSENT = 2 + 1 + 1 + 1;

		private const int REPORTSTATUS_REJECTED = 2 + 1 + 1 + 1 + 1;
		private const int REPORTSTATUS_SCHEDULED = 2 + 1 + 1 + 1 + 1 + 1;
		private const int REPORTSTATUS_VALIDATED = 2 + 1 + 1 + 1 + 1 + 1 + 1;
		private const int REPORTSTATUS_WARNING = 2 + 1 + 1 + 1 + 1 + 1 + 1 + 1;
		private const int REPORTSTATUS_FAILED = 2 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 1;

		private readonly ILog log = Logging.MakeLogger(typeof(PostClaimUseCase));

		/// <summary>
		/// genericPacifierDao may be omitted, but InitiatePacifier dereferences it whenever
		/// PostClaims reaches claim preparation, so callers that post claims must supply it.
		/// </summary>
		public PostClaimUseCase(IClaimsDataServicesDao dataServices, IClaimStatusDao claimStatusDao,
			IFillClaimDtoUseCase fillClaim, IValidateClaimsUseCase validateClaimsUseCase,
			ISelectedClaimsUseCase selectedClaimsUseCase, IPermissionsUseCase permissionsUseCase,
			IConnectionDao connectionDao, IMessageProvider messagePresenter,
			IDisplaySubmitClaimResultUseCase displaySubmitClaimResultUseCase, IGenericPacifierDao genericPacifierDao  = null)
		{
			this.validateClaimsUseCase = validateClaimsUseCase;
			this.selectedClaimsUseCase = selectedClaimsUseCase;
			claimsDataServicesDao = dataServices;
			this.claimStatusDao = claimStatusDao;
			fillClaimDtoUseCase = fillClaim;
			this.permissionsUseCase = permissionsUseCase;
			this.connectionDao = connectionDao;
			this.messagePresenter = messagePresenter;
			this.displaySubmitClaimResultUseCase = displaySubmitClaimResultUseCase;
			this.genericPacifierDao = genericPacifierDao;
		}

		/// <summary>
		/// Returns true only when the claim batch response is Success and every attachment-only
		/// submission also succeeded; every other outcome, including a caught exception, returns
		/// false. claimTypeSelection is passed unchanged to the selected-claims use case.
		/// </summary>
		public bool PostClaims(int claimTypeSelection)
		{
			IConnection connection = null;
			
			try
			{
				// The same open connection serves the id lookup and all status updates, and the
				// finally block closes it even on the early returns.
				connection = connectionDao.Get();
				connection.Open();

				var claimIds = selectedClaimsUseCase.LoadClaimIds(claimTypeSelection, connection);

				// An empty selection stops before any DTO is built; the message shows no icon
				// because showErrorIcon is false.
				if (claimIds.Count == 0)
				{
					var messageDetails = BuildErrorMessage("No claims were found that match your selection", false);
					messagePresenter.Show(messageDetails);

					return false;
				}

				var fullClaimDto = fillClaimDtoUseCase.Execute(claimIds);

				// SubmitClaims returns NothingToSend when the DTO has no claims, Canceled when
				// claims existed but none passed validation, and otherwise the service's response.
				var claimResponseDto = SubmitClaims(fullClaimDto, connection);
				// Canceled skips attachments and the result display but still refreshes the office
				// window. NothingToSend is not Canceled, so attachments still go out, and the
				// method then returns false because that response is not Success.
				if (claimResponseDto.Response != SubmitClaimsResponses.Canceled)
				{
					var attachmentResponses = SubmitAttachments(fullClaimDto.AttachmentOnly, connection);
					displaySubmitClaimResultUseCase.DisplayResponseMessage(claimResponseDto, attachmentResponses);
					RefreshOffice();
					// With no attachments the response list is empty and All returns true, so the
					// result then depends only on the claim response.
					return claimResponseDto.Response == SubmitClaimsResponses.Success &&
					       AllAttachmentsSentSuccessfully(attachmentResponses);
				}
				else
				{
					RefreshOffice();
					return false;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				log.Error($"Exception thrown while posting claim: {e.Message}");
			}
			finally
			{
				connection?.Close();
			}

			return false;
		}

		/// <summary>
		/// Called on both the canceled and the completed paths of PostClaims, but not after an
		/// exception or an empty selection.
		/// </summary>
		private void RefreshOffice()
		{
			LegacyFuncs.RefreshLegacyWindow(EPelneroModule.Office);
		}

		private static bool AllAttachmentsSentSuccessfully(List<SubmitClaimsResponseDto> attachmentResponses)
		{
			return attachmentResponses.All(x => x.Response == SubmitClaimsResponses.Success);
		}

		/// <summary>
		/// Returns false without opening a connection when DoesUserHaveRights fails. It returns
		/// false after a rollback when an NPI is invalid, when the user cancels the NPI
		/// confirmation, or when any check or save throws. It returns true only after committing
		/// every claim's changes.
		/// </summary>
		public bool ValidateAndSaveClaims(List<ValidatePelneroClaim> claims)
		{
			// Tracks the claim being processed so the error log names the claim whose step failed.
			var pelneroId = 0;

			var hasDataRights = DoesUserHaveRights(claims);
			if (!hasDataRights)
			{
				return false;
			}

			var dataBaseConnection = connectionDao.Get();

			try
			{
				dataBaseConnection.Open();
				// One transaction spans all claims, so a failure on a later claim also undoes
				// saves already made for earlier ones.
				dataBaseConnection.BeginTransaction();

				foreach (var claim in claims)
				{
					pelneroId = claim.PelneroClaimId;
					// Any changed NPI triggers a check of all three NPI validity flags, not only
					// the ones that changed.
					var isNpiChanged = claim.BillingProviderNpiHasChanged || claim.RenderingProviderNpiHasChanged || claim.payToProviderNpiHasChanged;
					if (isNpiChanged)
					{
						if (!claim.IsBillingProviderNpiValid || !claim.IsRenderingProviderNpiValid ||
						    !claim.IsPayToProviderNpiValid)
						{
							messagePresenter.Show(BuildInvalidNpiMessagePresenter());
							dataBaseConnection.Rollback();
							return false;
						}

						// Show returns the dialog result; any result other than Cancel lets the
						// save continue.
						var messageDetails = messagePresenter.Show(BuildNpiChangingMessage(BuildNpiProviderNames(claim)));
						if (messageDetails == System.Windows.Forms.DialogResult.Cancel)
						{
							dataBaseConnection.Rollback();
							return false;
						}
					}


					// Each section validates its address only when a value is non-null: a zip must
					// pass IsValidZip and a state must be exactly two characters, so "TX" passes
					// and "Tex" throws. A throw skips the remaining sections and claims and lands
					// in the catch, which shows the exception text.
					if (claim.patientDataHasChanged)
					{
						if (claim.PatientZipCode != null && !claim.PatientZipCode.IsValidZip())
						{
							throw new Exception("Please enter a valid zip code");
						}

						if (claim.PatientState != null)
							if (claim.PatientState.Length != 2)
							{
								throw new Exception("Please enter a valid state");
							}

						// A false result from the DAO is turned into an exception so it follows
						// the same rollback path as the validation errors.
						var saveResult = claimsDataServicesDao.SavePatient(BuildPatientData(claim), dataBaseConnection);
						if (saveResult == false)
						{
							throw new Exception("Invalid patient information. Please fix the errors and try again.");
						}
					}

					// A changed subscriber id alone is enough to resave the whole subscriber
					// record; the false argument is SaveSubscriber's useOtherSubscriber flag.
					if (claim.subscriberDataHasChanged || claim.subscriberIdHasChanged)
					{
						if (claim.SubscriberZipCode != null && !claim.SubscriberZipCode.IsValidZip())
						{
							throw new Exception("Please enter a valid zip code");
						}

						if (claim.SubscriberState != null)
							if (claim.SubscriberState.Length != 2)
							{
								throw new Exception("Please enter a valid state");
							}

						var subscriberData = BuildSubscriberData(claim);
						var saveResult = claimsDataServicesDao.SaveSubscriber(subscriberData, false, dataBaseConnection);
						if (saveResult == false)
						{
							throw new Exception("Invalid subscriber information. Please fix the errors and try again.");
						}
					}

					// Same checks as the subscriber section, saved with useOtherSubscriber set to
					// true.
					if (claim.otherSubscriberDataHasChanged || claim.otherSubscriberIdHasChanged)
					{
						if (claim.OtherSubscriberZipCode != null && !claim.OtherSubscriberZipCode.IsValidZip())
						{
							throw new Exception("Please enter a valid zip code");
						}

						if (claim.OtherSubscriberState != null)
							if (claim.OtherSubscriberState.Length != 2)
							{
								throw new Exception("Please enter a valid state");
							}

						var subscriberData = BuildOtherSubscriberData(claim);
						var saveResult =
							claimsDataServicesDao.SaveSubscriber(subscriberData, true, dataBaseConnection);
						if (saveResult == false)
						{
							throw new Exception(
								"Invalid other subscriber information. Please fix the errors and try again.");
						}
					}

					// The three provider sections all save through SaveProvider; their zip
					// messages name the provider, while the state message is shared.
					if (claim.billingProviderDataHasChanged)
					{
						if (claim.BillingProviderZipCode != null && !claim.BillingProviderZipCode.IsValidZip())
						{
							throw new Exception("Please enter a valid zip code for the billing provider");
						}

						if (claim.BillingProviderState != null)
							if (claim.BillingProviderState.Length != 2)
							{
								throw new Exception("Please enter a valid state");
							}

						var billingProviderData = BuildBillingProviderData(claim);
						var saveResult = claimsDataServicesDao.SaveProvider(billingProviderData, dataBaseConnection);
						if (saveResult == false)
						{
							throw new Exception(
								"Invalid billing provider information. Please fix the errors and try again.");
						}
					}

					if (claim.renderingProviderDataHasChanged)
					{
						if (claim.RenderingProviderZipCode != null && !claim.RenderingProviderZipCode.IsValidZip())
						{
							throw new Exception("Please enter a valid zip code for the rendering provider");
						}

						if (claim.RenderingProviderState != null)
							if (claim.RenderingProviderState.Length != 2)
							{
								throw new Exception("Please enter a valid state");
							}

						var renderingProviderData = BuildRenderingProviderData(claim);
						var saveResult = claimsDataServicesDao.SaveProvider(renderingProviderData, dataBaseConnection);
						if (saveResult == false)
						{
							throw new Exception(
								"Invalid rendering provider information. Please fix the errors and try again.");
						}
					}

					if (claim.payToProviderDataHasChanged)
					{
						if (claim.PayToProviderZipCode != null && !claim.PayToProviderZipCode.IsValidZip())
						{
							throw new Exception("Please enter a valid zip code for the pay to provider");
						}

						if (claim.PayToProviderState != null)
							if (claim.PayToProviderState.Length != 2)
							{
								throw new Exception("Please enter a valid state");
							}

						var payToProviderData = BuildPayToProviderData(claim);
						var saveResult = claimsDataServicesDao.SaveProvider(payToProviderData, dataBaseConnection);
						if (saveResult == false)
						{
							throw new Exception(
								"Invalid pay to provider information. Please fix the errors and try again.");
						}
					}
				}

				// Reached only after every claim has passed every section.
				dataBaseConnection.Commit();
			}
			catch (Exception e)
			{
				var message = BuildErrorMessage(e.Message);
				messagePresenter.Show(message);
				dataBaseConnection.Rollback();
				log.Error($"Exception thrown while validating and saving claim Id : {pelneroId}, {message}");
				return false;
			}
			finally
			{
				// Closes the connection on every path after it was obtained, including the early
				// NPI returns inside the try.
				dataBaseConnection.Close();
			}

			return true;
		}

		/// <summary>
		/// Checks only the permissions that each claim's changed sections need: provider or NPI
		/// changes need ProviderIdSetup, and patient, subscriber or subscriber id changes need
		/// InsClaimsEdit. It stops at the first claim whose required check fails, and an empty list
		/// or a list with no changes returns true. The result is logged at info level.
		/// </summary>
		private bool DoesUserHaveRights(List<ValidatePelneroClaim> claims)
		{
			var userHasRights = true;

			var hasProvidersRights = true;
			var hasClaimRights = true;
			var hasClaimTypeIdRights = true;

			foreach (var claim in claims)
			{
				if (claim.BillingProviderNpiHasChanged || claim.RenderingProviderNpiHasChanged ||
				    claim.payToProviderNpiHasChanged ||
				    claim.billingProviderDataHasChanged || claim.renderingProviderDataHasChanged ||
				    claim.payToProviderDataHasChanged)
				{
					hasProvidersRights = permissionsUseCase.CheckPermissions(EPermission.ProviderIdSetup);
				}

				if (claim.patientDataHasChanged || claim.subscriberDataHasChanged ||
				    claim.otherSubscriberDataHasChanged)
				{
					hasClaimRights = permissionsUseCase.CheckPermissions(EPermission.InsClaimsEdit);
				}

				if (claim.subscriberIdHasChanged || claim.otherSubscriberIdHasChanged)
				{
					hasClaimTypeIdRights = permissionsUseCase.CheckPermissions(EPermission.InsClaimsEdit);
				}

				if (!hasProvidersRights || !hasClaimRights || !hasClaimTypeIdRights)
				{
					userHasRights = false;
					break;
				}
			}

			log.Info("User [" + GetRightsString(userHasRights) + "]");
			return userHasRights;
		}

		private string GetRightsString(bool userHasRights)
		{
			return !userHasRights ? "Does not have rights" : "Has rights";
		}

		/// <summary>
		/// showErrorIcon false gives MessageBoxIcon.None; the title is always "Error" and only an
		/// OK button is offered.
		/// </summary>
		private MessageDetails BuildErrorMessage(string errorMessage, bool showErrorIcon = true)
		{
			var icon = System.Windows.Forms.MessageBoxIcon.None;
			if (showErrorIcon)
			{
				icon = System.Windows.Forms.MessageBoxIcon.Error;
			}

			var messageDetails = new MessageDetails()
			{
				Title = "Error",
				Text = errorMessage,
				Icon = icon,
				Buttons = System.Windows.Forms.MessageBoxButtons.OK
			};
			return messageDetails;
		}

		/// <summary>
		/// Maps the other-subscriber fields; unlike the patient and provider builders, the state is
		/// passed without upper-casing.
		/// </summary>
		private SubscriberSaveData BuildOtherSubscriberData(ValidatePelneroClaim claim)
		{
			var subscriberData = new SubscriberSaveData
			{
				PatientId = claim.OtherSubscriberPelneroPatId,
				StreetAddress1 = claim.OtherSubscriberStreetAddress1,
				StreetAddress2 = claim.OtherSubscriberStreetAddress2,
				State = claim.OtherSubscriberState,
				City = claim.OtherSubscriberCity,
				ZipCode = claim.OtherSubscriberZipCode,
				Birthdate = claim.OtherSubscriberBirthdate,
				SubscriberId = claim.OtherSubscriberId,
				InsClaimType = claim.InsClaimType,
				ClaimId = claim.PelneroClaimId
			};
			return subscriberData;
		}

		/// <summary>
		/// Same mapping as BuildOtherSubscriberData, using the primary subscriber fields.
		/// </summary>
		private SubscriberSaveData BuildSubscriberData(ValidatePelneroClaim claim)
		{
			var subscriberData = new SubscriberSaveData
			{
				PatientId = claim.SubscriberPelneroPatId,
				StreetAddress1 = claim.SubscriberStreetAddress1,
				StreetAddress2 = claim.SubscriberStreetAddress2,
				State = claim.SubscriberState,
				City = claim.SubscriberCity,
				ZipCode = claim.SubscriberZipCode,
				Birthdate = claim.SubscriberBirthdate,
				SubscriberId = claim.SubscriberId,
				InsClaimType = claim.InsClaimType,
				ClaimId = claim.PelneroClaimId
			};
			return subscriberData;
		}

		/// <summary>
		/// The state is upper-cased, so "tx" is saved as "TX", and a null state stays null.
		/// </summary>
		private PatientSaveData BuildPatientData(ValidatePelneroClaim claim)
		{
			var patientData = new PatientSaveData
			{
				PatientId = claim.PatientId,
				StreetAddress1 = claim.PatientStreetAddress1,
				StreetAddress2 = claim.PatientStreetAddress2,
				State = claim.PatientState?.ToUpper(),
				City = claim.PatientCity,
				ZipCode = claim.PatientZipCode,
				Birthdate = claim.PatientBirthDate,
			};
			return patientData;
		}

		/// <summary>
		/// The provider builders upper-case the state the same way and carry NPI and TIN along with
		/// the address.
		/// </summary>
		private ProviderSaveData BuildBillingProviderData(ValidatePelneroClaim claim)
		{
			var billingProviderData = new ProviderSaveData
			{
				StreetAddress1 = claim.BillingProviderStreet1,
				StreetAddress2 = claim.BillingProviderStreet2,
				State = claim.BillingProviderState?.ToUpper(),
				City = claim.BillingProviderCity,
				ZipCode = claim.BillingProviderZipCode,
				PelneroProvId = claim.BillingPelneroProvId,
				FirstName = claim.BillingProviderFirstName,
				LastName = claim.BillingProviderLastName,
				NPI = claim.BillingProviderNPI,
				TIN = claim.BillingProviderTIN
			};
			return billingProviderData;
		}

		/// <summary>
		/// The rendering provider's last name is taken from RenderingProvLastOrgName.
		/// </summary>
		private ProviderSaveData BuildRenderingProviderData(ValidatePelneroClaim claim)
		{
			var renderingProviderData = new ProviderSaveData
			{
				StreetAddress1 = claim.RenderingProviderStreet1,
				StreetAddress2 = claim.RenderingProviderStreet2,
				State = claim.RenderingProviderState?.ToUpper(),
				City = claim.RenderingProviderCity,
				ZipCode = claim.RenderingProviderZipCode,
				PelneroProvId = claim.RenderingPelneroProvId,
				FirstName = claim.RenderingProvFirstName,
				LastName = claim.RenderingProvLastOrgName,
				NPI = claim.RenderingProviderNPI,
				TIN = claim.RenderingProviderTIN
			};
			return renderingProviderData;
		}

		private ProviderSaveData BuildPayToProviderData(ValidatePelneroClaim claim)
		{
			var payToProviderData = new ProviderSaveData
			{
				StreetAddress1 = claim.PayToProviderStreet1,
				StreetAddress2 = claim.PayToProviderStreet2,
				State = claim.PayToProviderState?.ToUpper(),
				City = claim.PayToProviderCity,
				ZipCode = claim.PayToProviderZipCode,
				PelneroProvId = claim.PayToPelneroProvId,
				FirstName = claim.PayToProviderFirstName,
				LastName = claim.PayToProviderLastName,
				NPI = claim.PayToProviderNPI,
				TIN = claim.PayToProviderTIN
			};
			return payToProviderData;
		}

		/// <summary>
		/// Lists changed NPIs in the order billing, pay-to, rendering, one per line joined with
		/// CRLF. For example, billing and rendering changes give "first last: npi" for billing, a
		/// CRLF, then the rendering entry. Returns an empty string when no NPI flag is set.
		/// </summary>
		private string BuildNpiProviderNames(ValidatePelneroClaim claim)
		{
			var npiProviderNames = string.Empty;
			if (claim.BillingProviderNpiHasChanged)
			{
				npiProviderNames = claim.BillingProviderFirstName + " " + claim.BillingProviderLastName + ": " +
				                   claim.BillingProviderNPI;
			}

			if (claim.payToProviderNpiHasChanged)
			{
				if (npiProviderNames.Length > 0)
				{
					npiProviderNames += "\r\n";
				}

				npiProviderNames += claim.PayToProviderFirstName + " " + claim.PayToProviderLastName + ": " +
				                    claim.PayToProviderNPI;
			}

			if (claim.RenderingProviderNpiHasChanged)
			{
				if (npiProviderNames.Length > 0)
				{
					npiProviderNames += "\r\n";
				}

				npiProviderNames += claim.RenderingProvFirstName + " " + claim.RenderingProvLastOrgName + ": " +
				                    claim.RenderingProviderNPI;
			}

			return npiProviderNames;
		}

		/// <summary>
		/// Builds an OK/Cancel dialog whose result ValidateAndSaveClaims checks for Cancel.
		/// </summary>
		private MessageDetails BuildNpiChangingMessage(string npiProviderNames)
		{
			var messageDetails = new MessageDetails
			{
				Title = "Pelnero Dental Systems",
				Text = "You are modifying the NPI number for one or more providers. Please verify that the first and lastname and NPI number match exactly how it is listed on the NPI registry:" +
				       "\r\n\r\n"
				       + npiProviderNames +
				       "\r\n\r\nClick OK to continue saving or cancel to return and make changes",
				Icon = System.Windows.Forms.MessageBoxIcon.Asterisk,
				Buttons = System.Windows.Forms.MessageBoxButtons.OKCancel
			};
			return messageDetails;
		}

		/// <summary>
		/// Shown just before the rollback when any of the three NPIs is invalid.
		/// </summary>
		private MessageDetails BuildInvalidNpiMessagePresenter()
		{
			var messageDetails = new MessageDetails
			{
				Title = "Error",
				Text = "You must enter a valid NPI number before you can save.",
				Icon = System.Windows.Forms.MessageBoxIcon.Error,
				Buttons = System.Windows.Forms.MessageBoxButtons.OK
			};
			return messageDetails;
		}

		/// <summary>
		/// The response starts as Canceled, so it stays Canceled when validation filters out every
		/// claim and nothing is sent. One timestamp, taken just before sending, is used for every
		/// claim's status notes. A non-Success response marks every sent claim failed, and Success
		/// marks each one sent.
		/// </summary>
		private SubmitClaimsResponseDto SubmitClaims(ClaimApiDto claimsDto, IConnection connection)
		{
			if (claimsDto.Claims.Count == 0) return BuildNothingToSendResponse();

			var response = CanceledResponse();

			if (claimsDto.Claims.Count > 0)
			{
				// Also writes statuses for claims that will not be sent, before any submission
				// call.
				var claimsToSend = PreparingClaimsToSend(claimsDto, connection);

				if (claimsToSend.Count > 0)
				{
					var sendDate = DateTime.Now;
					response = SendClaims(claimsToSend);
					if (response.Response != SubmitClaimsResponses.Success)
					{
						foreach (var claim in claimsToSend)
						{
							UpdateClaimStatusToFailed(claim.Claim.PelneroClaimId, connection, sendDate);
						}
					}
					else
					{
						foreach (var claim in claimsToSend)
						{
							UpdateClaimStatusToSent(claim.Claim.PelneroClaimId, claim.ValidationStatus, connection, sendDate,
								claim.ValidationStatusNote);
						}
					}
				}
			}

			return response;
		}

		/// <summary>
		/// Validates the whole DTO, then for each result first resets the claim to
		/// REPORTSTATUS_UNSENT with a sent status taken from its validation state. It then either
		/// queues the claim or overwrites that status for a claim that will not be sent. The active
		/// window is captured before the progress dialog starts and given focus again after it
		/// ends.
		/// </summary>
		private List<ValidatedClaim> PreparingClaimsToSend(ClaimApiDto claimsDto, IConnection connection)
		{
			var validatedClaims = validateClaimsUseCase.Execute(claimsDto);

			var claimsToSend = new List<ValidatedClaim>();
			var pacifier = InitiatePacifier();
			var currentWindow = User32.GetActiveWindow();
			var claimNum = 0;
			pacifier.Start();
			foreach (var claim in validatedClaims)
			{
				ResetClaimReportStatus(claim, connection);
				if (claim.SendClaim)
				{
					claimsToSend.Add(claim);
				}
				else
				{
					SetUnsentClaimStatusAndReportStatus(claim, connection);
				}

				claimNum++;
				// Progress uses decimal division truncated to int, so 3 claims report 33, 66, then
				// 100.
				UpdatePacifier(pacifier, claimNum, validatedClaims.Count);
			}

			pacifier.End();
			User32.SetFocus(currentWindow);

			return claimsToSend;
		}

		/// <summary>
		/// The note is stamped 10 ms after now. The report status comes from the validation state;
		/// for example, Rejected gives REPORTSTATUS_REJECTED (6) plus the validation note if one
		/// exists.
		/// </summary>
		private void SetUnsentClaimStatusAndReportStatus(ValidatedClaim claim, IConnection connection)
		{
			claimStatusDao.SaveClaimStatusNote(claim.Claim.PelneroClaimId, GetSentStatus(claim.ValidationStatus), ESentClaimType.ClaimStatus,
				DateTime.Now.AddMilliseconds(10), GetClaimStatusNoteFromValidationState(claim.ValidationStatus, claim.ValidationStatusNote), string.Empty, connection);
			claimStatusDao.UpdateClaimAndReportSentStatuses(claim.Claim.PelneroClaimId, GetSentStatus(claim.ValidationStatus),
				GetReportStatusFromSentStatusWhenClaimIsNotSent(claim.ValidationStatus),
				connection);
		}

		/// <summary>
		/// Runs for every validated claim, sent or not, so each starts from REPORTSTATUS_UNSENT
		/// before its final status is written.
		/// </summary>
		private void ResetClaimReportStatus(ValidatedClaim claim, IConnection connection)
		{
			claimStatusDao.UpdateClaimAndReportSentStatuses(claim.Claim.PelneroClaimId,
				GetSentStatus(claim.ValidationStatus), REPORTSTATUS_UNSENT,
				connection);
		}

		private void UpdatePacifier(IGenericPacifier pacifier, int claimNum, int count)
		{
			var percentComplete = (int) (((decimal) claimNum / (decimal) count) * 100);
			pacifier.ReportProgressPercentage(percentComplete);
		}

		private IGenericPacifier InitiatePacifier()
		{
			var pacifierMessage = "Processing Claims, Please Wait...";
			var pacifier = genericPacifierDao.GetIGenericPacifier("Preparing Claims", pacifierMessage);

			return pacifier;
		}

		private SubmitClaimsResponseDto BuildNothingToSendResponse()
		{
			return new SubmitClaimsResponseDto()
			{
				Response = SubmitClaimsResponses.NothingToSend
			};
		}

		private static SubmitClaimsResponseDto CanceledResponse()
		{
			return new SubmitClaimsResponseDto()
			{
				Response = SubmitClaimsResponses.Canceled
			};
		}

		/// <summary>
		/// A failure to change the sent date is logged and does not stop the status updates that
		/// follow. The validation note is stamped at sendDate and the eSent note 10 ms later, so
		/// the sent note has the later timestamp.
		/// </summary>
		private void UpdateClaimStatusToSent(int claimPelneroClaimId, ValidationState claimValidationStatus,
			IConnection connection, DateTime sendDate, string claimValidationStatusNote)
		{
			try
			{
				claimStatusDao.ChangeClaimSentDate(claimPelneroClaimId, sendDate, connection);
			}
			catch (Exception e)
			{
				log?.Error("Error Updating Claim Sent Date", e);
			}

			claimStatusDao.UpdateClaimAndReportSentStatuses(claimPelneroClaimId,
				EClaimSentStatus.eSent,
				REPORTSTATUS_SENT,
				connection);
			claimStatusDao.SaveClaimStatusNote(claimPelneroClaimId,
				GetSentStatus(claimValidationStatus),
				ESentClaimType.ClaimStatus, sendDate, claimValidationStatusNote, string.Empty, connection);
			claimStatusDao.SaveClaimStatusNote(claimPelneroClaimId,
				EClaimSentStatus.eSent, ESentClaimType.ClaimStatus,
				sendDate.AddMilliseconds(10), string.Empty, string.Empty, connection);
		}

		/// <summary>
		/// Marks the claim NotSent with REPORTSTATUS_FAILED, while the note records Failed with a
		/// fixed message at the shared sendDate.
		/// </summary>
		private void UpdateClaimStatusToFailed(int claimPelneroClaimId, IConnection connection, DateTime sendDate)
		{
			claimStatusDao.UpdateClaimAndReportSentStatuses(claimPelneroClaimId,
				EClaimSentStatus.NotSent,
				REPORTSTATUS_FAILED,
				connection);
			claimStatusDao.SaveClaimStatusNote(claimPelneroClaimId,
				EClaimSentStatus.Failed,
				ESentClaimType.ClaimStatus, sendDate,
				"Error sending the claim electronically", string.Empty, connection);
		}

		/// <summary>
		/// States other than Valid, Warning and Rejected map to eUnprocessed.
		/// </summary>
		private EClaimSentStatus GetSentStatus(ValidationState sentStatus)
		{
			var state = EClaimSentStatus.eUnprocessed;

			switch (sentStatus)
			{
				case ValidationState.Valid:
					state = EClaimSentStatus.eValidated;
					break;
				case ValidationState.Warning:
					state = EClaimSentStatus.eWarning;
					break;
				case ValidationState.Rejected:
					state = EClaimSentStatus.eRejected;
					break;
			}

			return state;
		}

		private int GetReportStatusFromSentStatusWhenClaimIsNotSent(ValidationState sentStatus)
		{
			// The default 5 equals REPORTSTATUS_UNSENT and is kept for any other validation state.
			int state = 2 + 1 + 1 + 1;

			switch (sentStatus)
			{
				case ValidationState.Valid:
					state = REPORTSTATUS_VALIDATED;
					break;
				case ValidationState.Warning:
					state = REPORTSTATUS_WARNING;
					break;
				case ValidationState.Rejected:
					state = REPORTSTATUS_REJECTED;
					break;
			}

			return state;
		}
		
		/// <summary>
		/// Valid always uses fixed text and ignores validationNote. Rejected and Warning prefer a
		/// non-empty validationNote over their default text, and any other state gives an empty
		/// note.
		/// </summary>
		private string GetClaimStatusNoteFromValidationState(ValidationState validationState, string validationNote)
		{
			var state = string.Empty;

			switch (validationState)
			{
				case ValidationState.Valid:
					state = "Claim validated by Pre-submission - Claim not sent";
					break;
				case ValidationState.Rejected:
					state = string.IsNullOrEmpty(validationNote) ? "Claim fails Pre-submission validation - Claim not sent" : validationNote;
					break;
				case ValidationState.Warning:
					state = string.IsNullOrEmpty(validationNote) ? "Claim had warnings during Pre-submission - Claim not sent" : validationNote;
					break;
			}

			return state;
		}

		/// <summary>
		/// Submits each attachment-only item one at a time and collects every response, whatever
		/// its outcome. For each item it also writes a report attachment status and a status note.
		/// A null or empty list returns an empty list.
		/// </summary>
		private List<SubmitClaimsResponseDto> SubmitAttachments(List<IAttachmentOnlyDto> attachmentOnly, IConnection connection)
		{
			var attachmentResponses = new List<SubmitClaimsResponseDto>();

			if (attachmentOnly != null && attachmentOnly.Count > 0)
			{
				foreach (var attachment in attachmentOnly)
				{
					var responseDto = claimsDataServicesDao.SubmitAttachmentOnly(attachment);
					attachmentResponses.Add(responseDto);
					// The claim id comes from SubmitterClaimIdNumber and is parsed again for each
					// call; a value that does not parse becomes 0.
					claimStatusDao.UpdateReportAttachmentStatus(GetClaimId(attachment.SubmitterClaimIdNumber),
						GetReportStatusFromSubmitClaimsResponse(responseDto), connection);
					claimStatusDao.SaveClaimStatusNote(GetClaimId(attachment.SubmitterClaimIdNumber),
						GetEClaimSentStatus(responseDto.Response), ESentClaimType.ClaimStatus, DateTime.Now,
						GetAttachmentStatusNote(responseDto), string.Empty, connection);
				}
			}

			return attachmentResponses;
		}

		/// <summary>
		/// "123" gives 123, while "12A" or null is logged and gives 0.
		/// </summary>
		private int GetClaimId(string attachmentSubmitterClaimIdNumber)
		{
			try
			{
				return int.Parse(attachmentSubmitterClaimIdNumber);
			}
			catch (Exception e)
			{
				log.Error("Unable to parse attachmentSubmitterClaimId " + attachmentSubmitterClaimIdNumber, e);
				return 0;
			}
		}

		private EClaimSentStatus GetEClaimSentStatus(SubmitClaimsResponses attachmentResponseResponse)
		{
			return attachmentResponseResponse == SubmitClaimsResponses.Success
				? EClaimSentStatus.EClaimStatus_AttachmentSent
				: EClaimSentStatus.EClaimStatus_AttachmentFailed;
		}

		private string GetAttachmentStatusNote(SubmitClaimsResponseDto attachmentResponse)
		{
			return attachmentResponse.Response == SubmitClaimsResponses.Success
				? "Attachments were sent successfully"
				: "There were errors sending the attachments";
		}

		/// <summary>
		/// Success maps to REPORTSTATUS_SENT (4), and anything else to REPORTSTATUS_FAILED (10).
		/// </summary>
		private int GetReportStatusFromSubmitClaimsResponse(SubmitClaimsResponseDto attachmentResponse)
		{
			return attachmentResponse.Response == SubmitClaimsResponses.Success ?
				REPORTSTATUS_SENT :
				REPORTSTATUS_FAILED;
		}

		/// <summary>
		/// Builds the same kind of DTO that PostClaims sends, without sending it or touching any
		/// statuses.
		/// </summary>
		public ClaimApiDto GetClaimJson(List<IClaimAndAttachmentId> _claimAndAttachmentIds)
		{
			return fillClaimDtoUseCase.Execute(_claimAndAttachmentIds);
		}

		/// <summary>
		/// Sends only the claim DTOs as one batch, dropping validation state and notes; the single
		/// response covers the whole batch.
		/// </summary>
		private SubmitClaimsResponseDto SendClaims(List<ValidatedClaim> claims)
		{
			return claimsDataServicesDao.SubmitClaims(claims.Select(x => x.Claim).ToList());
		}
	}
}
