/*
 * Exposes managed features to native callers as static entry points. Most methods turn
 * zero-terminated ANSI strings, int flags and raw struct pointers into .NET values, call a
 * controller, wrapper or dialog, and hand the outcome back as an int, a one-byte bool or text
 * written into a buffer the caller supplies. The CRT imports at the top do the native buffer work,
 * and PopulateLPSTRFromString is the shared way several methods return text into a sized buffer.
 * Several dialog launchers start an STA thread when the calling thread is not in a single-threaded
 * apartment, then poll it every 100 ms, so the native caller stays blocked until the form is done.
 * The QuickBill, BridaTo and LearnEdition paths initialize their IoC container right before they
 * make controllers. Defining DEBUG on this line keeps every Debug.Assert in this file compiled in,
 * whatever the build configuration.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

internal partial class Module1
{
	/// <summary>
	/// The CRT imports below use Cdecl and raw pointers, so the caller owns and sizes every buffer
	/// passed in. strcpy_s takes the destination size as its second argument and places the
	/// terminator within that size.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "strcpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal unsafe static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	/// <summary>
	/// strncpy copies at most the count and pads the rest with zeros. It adds no terminator when
	/// the source is at least count bytes long, so callers that need a C string set the last byte
	/// themselves, as GetRequiredAttachmentsForClaim does.
	/// </summary>
	[DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Blocks from malloc here and from calloc below belong to this CRT heap. They must be released
	/// with the free import, not with Marshal.FreeHGlobal, which is only for the
	/// StringToHGlobalAnsi copies.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-heap-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* malloc(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("api-ms-win-crt-heap-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", SetLastError = true)]
	internal unsafe static extern void free(void* p0);

	/// <summary>
	/// strncpy_s takes the destination size separately from the copy count. Most callers here pass
	/// uint.MaxValue as the count, which is the _TRUNCATE value where size_t is 32 bits.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-string-l1-1-0.dll", EntryPoint = "strncpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);

	/// <summary>
	/// calloc zero-fills count times size bytes. CopyStringToNewBuffer asks for length plus one
	/// single bytes, so the final byte is already a terminator before any copy.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("api-ms-win-crt-heap-l1-1-0.dll", EntryPoint = "calloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* calloc(uint p0, uint p1);

	/// <summary>
	/// status is narrowed to short before the enum cast, so only its low 16 bits count: 65537
	/// becomes 1. The text reaches buffer through PopulateLPSTRFromString, bounded by bufferSize,
	/// and an empty result still leaves a terminated empty string.
	/// </summary>
	internal static unsafe void GetClaimStatusString(int status, sbyte *buffer, int bufferSize)
	{
		string claimStatusString = Rallato.Common.Claims.EClaimSentStatusConverter.GetClaimStatusString((Rallato.Common.Claims.EClaimSentStatus)(short)status);
		PopulateLPSTRFromString(buffer, bufferSize, claimStatusString);
	}

	internal unsafe static void ShowContextSensitiveHelp(sbyte *topic)
	{
		// new string(sbyte*) reads up to the first zero byte using the system ANSI code page, so
		// topic must be zero-terminated.
		string helpTopic = new string(topic);
		Rallato.Common.Helpers.ContextSensitiveHelpController.OpenHelp(helpTopic);
	}

	internal unsafe static int GetCountUnsignedClinicalNotes(sbyte *date)
	{
		string dateText = new string(date);
		new CountClinicalNotesWrapper();
		return CountClinicalNotesWrapper.LaunchGetCountUnsignedClinicalNotes(dateText);
	}

	internal unsafe static int GetCountMissingClinicalNotes(sbyte *date)
	{
		string dateText = new string(date);
		new CountClinicalNotesWrapper();
		return CountClinicalNotesWrapper.LaunchGetMissingUnsignedClinicalNotes(dateText);
	}

	/// <summary>
	/// Writes the filing data as an XML file in the temp folder and passes its generated name back
	/// to the caller. The IdKey, type, category, description, format and both flags all come from
	/// the native arguments.
	/// </summary>
	internal unsafe static void BuildDocumentUnfiledInfo(int idKey, byte attachmentType, byte docFormat, sbyte *szDesscription, sbyte *szCategory, int openDocCenter, int showPreview, sbyte *szFileNameBuffer, int bufferSize)
	{
		// The file is named <guid>.XML in the user's temp folder, but only the guid goes back to
		// the caller. The native side must add the temp path and the extension to find the file
		// again.
		string tempPath = Path.GetTempPath();
		Guid guid = System.Guid.NewGuid();
		// Guid.ToString() gives the 36-character hyphenated form, so szFileNameBuffer needs at
		// least 37 bytes for strcpy_s to fit the name and its terminator.
		string fileName = guid.ToString();
		Rallato.Document.Unfiled.FilingInfoAttachment attachment = new Rallato.Document.Unfiled.FilingInfoAttachment();
		attachment.IdKey = idKey;
		// TypeString stores the enum member's name, not its number. A byte with no named member
		// turns into its decimal digits instead.
		attachment.TypeString = ((Rallato.Common.Documents.EAttachmentEntityType)attachmentType).ToString();
		Rallato.Document.Unfiled.FilingInfo filingInfo = new Rallato.Document.Unfiled.FilingInfo(attachment);
		filingInfo.Category = new string(szCategory);
		DateTime now = DateTime.Now;
		// ReferenceDate is the local time at the moment the file is built, not a value from the
		// caller.
		filingInfo.ReferenceDate = now;
		filingInfo.Description = new string(szDesscription);
		filingInfo.Format = (Rallato.Common.Documents.EDocumentFormat)docFormat;
		byte openFlag;
		// Any nonzero openDocCenter or showPreview counts as true; the byte steps only normalize
		// the int to a flag.
		if (openDocCenter != 0)
			openFlag = 1;
		else
			openFlag = 0;
		filingInfo.OpenDocCenter = (openFlag != 0);
		byte previewFlag;
		if (showPreview != 0)
			previewFlag = 1;
		else
			previewFlag = 0;
		filingInfo.ShowPrintPreview = (previewFlag != 0);
		Rallato.Document.Unfiled.FilingInfo.WriteToFile(filingInfo, Path.Combine(tempPath, fileName + ".XML"));
		// StringToHGlobalAnsi makes the zero-terminated ANSI copy that strcpy_s reads, and that
		// copy is freed right after.
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(fileName);
		strcpy_s(szFileNameBuffer, (uint)bufferSize, (sbyte *)(void *)intPtr);
		Marshal.FreeHGlobal(intPtr);
	}

	/// <summary>
	/// Returns 1 for enabled and 0 otherwise. Any exception, from reading the name or from the
	/// controller, is printed and reported as 0, so a failure looks the same as a disabled feature.
	/// </summary>
	internal unsafe static int IsFeatureEnabled(sbyte *featureName)
	{
		try
		{
			string name = new string(featureName);
			if (FeatureFlipper.Controllers.FeatureFlipperController.Make().IsDatabaseFeatureEnabled(name))
			{
				return 1;
			}
			return 0;
		}
		catch (Exception ex)
		{
			Console.WriteLine("Error getting feature flipper setting: " + ex.Message);
		}
		return 0;
	}

	/// <summary>
	/// Errors are printed and swallowed, so the native caller gets no sign when the setting was not
	/// stored. DisableFeature below behaves the same with false.
	/// </summary>
	internal unsafe static void EnableFeature(sbyte *featureName)
	{
		try
		{
			string name = new string(featureName);
			FeatureFlipper.Controllers.FeatureFlipperController.Make().SetDatabaseFeature(name, true);
		}
		catch (Exception ex)
		{
			Console.WriteLine("Error enabling feature flipper setting: " + ex.Message);
		}
	}

	internal unsafe static void DisableFeature(sbyte *featurename)
	{
		try
		{
			string name = new string(featurename);
			FeatureFlipper.Controllers.FeatureFlipperController.Make().SetDatabaseFeature(name, false);
		}
		catch (Exception ex)
		{
			Console.WriteLine("Error disabling feature flipper setting: " + ex.Message);
		}
	}

	internal static void LaunchStartupServices()
	{
		new LaunchStartupServicesWrapper().LaunchStartupServices();
	}

	/// <summary>
	/// The QuickBill container is initialized before the controller factory runs. The other
	/// QuickBill entry points below, such as the submission history and delivery method calls,
	/// repeat this step on every call.
	/// </summary>
	internal static void LaunchPracticeOptimizer()
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Pelnero.BillingStatements.PracticeOptimizer.LaunchPracticeOptimizerController.Factory.Make().Execute("/pelnero/payments");
	}



	/// <summary>
	/// Bool parameters marked MarshalAs U1 arrive as a single byte, where 0 is false and any other
	/// value is true.
	/// </summary>
	internal static void MigrateInsurancePlanPatients(int sourcePlanId, int destinationPlanId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool employerMatch)
	{
		InsuranceCoverage.Controllers.InsuranceMigrationController.Factory.Make().MigratePlan(sourcePlanId, destinationPlanId, employerMatch);
	}

	/// <summary>
	/// Ids are passed through unchanged, and the controller's answer goes back as a one-byte bool.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool MigratePatientInsurance(int patid, int position, int sourcePlanInsuredId, int sourcePlanCarrierId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool wasSubscriber, int destinationInsuredId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool resetBenefits)
	{
		return InsuranceCoverage.Controllers.InsuranceMigrationController.Factory.Make().MigratePatient(patid, position, sourcePlanInsuredId, sourcePlanCarrierId, wasSubscriber, destinationInsuredId, resetBenefits);
	}
















	/// <summary>
	/// Reads the current domain through a new connection. Returns 1 when the domain is non-blank;
	/// null, empty and whitespace-only values all give 0. Exceptions from the data access are not
	/// caught here.
	/// </summary>
	internal static int IsActiveDirectoryEnabled()
	{
		if (!string.IsNullOrWhiteSpace(new Pelnero.DataAccess.Faircom.ActiveDirectoryDao((Rallato.Persist.Common.IConnectionDao)new Pelnero.DataAccess.Faircom.ConnectionDao()).GetCurrentDomain()))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Only DatabaseException is caught and printed; any other exception propagates to the native
	/// caller.
	/// </summary>
	internal static void LaunchManageActiveDirectoryForm()
	{
		try
		{
			Rallato.Security.ActiveDirectoryController.Make().Manage();
		}
		catch (Rallato.Common.Data.DatabaseException e)
		{
			Console.WriteLine("Failed to launch Manage Active Directory : " + e.Message);
		}
	}

	/// <summary>
	/// Only bClearFlag equal to exactly 1 asks for clearing: 2 or -1 give false, unlike the methods
	/// here that treat any nonzero value as true. A DatabaseException is printed and swallowed.
	/// </summary>
	internal static void DisableActiveDirectory(int bClearFlag)
	{
		try
		{
			Rallato.Security.IActiveDirectoryController iActiveDirectoryController = Rallato.Security.ActiveDirectoryController.Make();
			byte clearFlag;
			if (bClearFlag == 1)
				clearFlag = 1;
			else
				clearFlag = 0;
			iActiveDirectoryController.Disable(clearFlag != 0);
		}
		catch (Rallato.Common.Data.DatabaseException e)
		{
			Console.WriteLine("Failed to disable Active Directory : " + e.Message);
		}
	}

	internal static void LaunchAllocateCreditBalancesForm(int patid)
	{
		new AllocateCreditBalancesFormWrapper().LaunchForm(patid);
	}

	internal static void LaunchDeleteOffsettingAdjustmentsForm(int adjustmentId)
	{
		new DeleteOffsettingAdjustmentsFormWrapper().LaunchForm(adjustmentId);
	}

	/// <summary>
	/// Returns "" when inLen is zero or negative, when inText is null, or when malloc fails.
	/// Otherwise it returns the first inLen bytes as a string.
	/// </summary>
	internal unsafe static string ConvertCharBuffToString(sbyte *inText, int inLen)
	{
		sbyte* ptr = null;
		string result = "";
		if (inLen > 0)
		{
			if (inText != null)
			{
				// One extra byte is allocated for the terminator, so the string stops at inLen
				// even when the source has none: inLen 3 over "abcdef" gives "abc". A zero byte
				// earlier in the source ends the string sooner.
				ptr = (sbyte*)malloc((uint)(inLen + 1));
				if (ptr != null)
				{
					memcpy_s((void *)ptr, (uint)(inLen + 1), (void *)inText, (uint)inLen);
					*(ptr + inLen) = 0;
					result = new string(ptr);
					// The managed string already holds its own characters, so the native copy can
					// be freed straight away.
					free((void*)ptr);
				}
			}
		}
		return result;
	}






	internal unsafe static int _WriteEvent(sbyte *startTime, sbyte *endTime, int startDate, int endDate, int selectedOpIDListPtr, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bAllDayChecked, byte bCheckedDays, int g_eventID)
	{
		return 0;
	}

	/// <summary>
	/// Returns 1 only when the form closes with DialogResult.OK; Cancel or any other result gives
	/// 0.
	/// </summary>
	internal static int LaunchApptMedAlertsForm(int patientId, int appointmentId)
	{
		if (Rallato.ApptBook.API.HelperForms.HealthHistoryNotesForm.Launch(patientId, appointmentId) == DialogResult.OK)
		{
			return 1;
		}
		return 0;
	}

	internal static void _LaunchAppointmentHistoryDialog(int apptid)
	{
		new AppointmentHistoryDlgWrap().LaunchAppointmentHistoryDlg(apptid);
	}

	internal unsafe static int _CreateAppointmentHistoryRallato(int _apptID, sbyte *_userid)
	{
		string userId = new string(_userid);
		return new AppointmentHistoryDlgWrap().CreateAppointmentHistoryRecRallato(_apptID, userId);
	}

	/// <summary>
	/// All nine C-string arguments are converted in argument order. The short length and the byte
	/// fields go to the wrapper unconverted. Every pointer has the same type, so two swapped
	/// arguments on the native side would land in the wrong fields without any error.
	/// </summary>
	internal unsafe static int _CreateAppointmentHistoryEx(int _parentapptid, int _patid, sbyte *_userid, sbyte *_provid, sbyte *_opid, sbyte *_staffid, sbyte *_apptreason, short _apptlen, byte _status, byte _schedflag, byte _appttype, sbyte *_apptdate, byte _timehr, byte _timemin, byte _labcaseappt, sbyte *_createdate, sbyte *_createduserid, sbyte *_note)
	{
		string userId = new string(_userid);
		string providerId = new string(_provid);
		string operatoryId = new string(_opid);
		string staffId = new string(_staffid);
		string apptReason = new string(_apptreason);
		string apptDate = new string(_apptdate);
		string createDate = new string(_createdate);
		string createdUserId = new string(_createduserid);
		string noteText = new string(_note);
		return new AppointmentHistoryDlgWrap().CreateAppointmentHistoryRecEx(_parentapptid, _patid, userId, providerId, operatoryId, staffId, apptReason, _apptlen, _status, _schedflag, _appttype, apptDate, _timehr, _timemin, _labcaseappt, createDate, createdUserId, noteText);
	}

	internal static void SetupApptHoverWindow()
	{
		new ApptHoverWrapper().SetupApptHoverWindow();
	}

	internal static void LaunchApptHoverWindow(int appointmentId)
	{
		Rallato.ApptBook.API.HoverWindow.HoverWindow.LaunchHoverWindow(appointmentId);
	}

	internal static int _ImportRequiredClaimAttachmentInfo()
	{
		return new ReqClaimAttachWrap().ImportRequiredClaimAttachments();
	}

	/// <summary>
	/// Visual styles are enabled before the form is created so its controls draw themed. The entity
	/// type is the enum default and the last argument is an empty string.
	/// </summary>
	internal static void LaunchManageAtachmentForm(int claimId)
	{
		Application.EnableVisualStyles();
		Rallato.AttachmentAPI.UI.ManageAttachmentsForm.Launch(Rallato.Common.Claims.ElectronicAttachmentTarget.Claim, claimId, default(Rallato.Common.Documents.EAttachmentEntityType), "");
	}

	/// <summary>
	/// The broker for sourceId is wrapped in the plug, which moves that claim's attachments to
	/// destId. Its success goes back as a one-byte bool. HandleCopyClaimAttachment below does the
	/// same with a copy.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool HandleMoveClaimAttachment(int sourceId, int destId)
	{
		return new Rallato.AttachmentAPI.Business.ClaimAttachmentPlug(new Rallato.AttachmentAPI.Business.AttachmentBroker(Rallato.Common.Claims.ElectronicAttachmentTarget.Claim, sourceId)).MoveClaimAttachments(destId);
	}

	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool HandleCopyClaimAttachment(int claimId, int copyClaimId)
	{
		return new Rallato.AttachmentAPI.Business.ClaimAttachmentPlug(new Rallato.AttachmentAPI.Business.AttachmentBroker(Rallato.Common.Claims.ElectronicAttachmentTarget.Claim, claimId)).CopyClaimAttachments(copyClaimId);
	}

	/// <summary>
	/// Returns true whenever DoAutoCreate returns; a failure only shows up as an exception.
	/// PopulateAttachmentDirectory below follows the same pattern.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool CreateAutoAttachmentsForClaim(int claimId)
	{
		new Rallato.AttachmentAPI.Business.AttachmentBroker(Rallato.Common.Claims.ElectronicAttachmentTarget.Claim, claimId).DoAutoCreate();
		return true;
	}

	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PopulateAttachmentDirectory(sbyte *szPath, int targetType, int targetId)
	{
		string path = new string(szPath);
		new Rallato.AttachmentAPI.Business.AttachmentBroker((Rallato.Common.Claims.ElectronicAttachmentTarget)targetType, targetId).ExportAttachmentFiles(path);
		return true;
	}

	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveElectornicAttachments(int targetType, int targetId)
	{
		return new Rallato.AttachmentAPI.Business.AttachmentBroker((Rallato.Common.Claims.ElectronicAttachmentTarget)targetType, targetId).DeleteAttachmentsForTarget();
	}

	/// <summary>
	/// Returns NONE when the controller gives null, FOUND when the copied text is non-empty, and
	/// EMPTY when it is empty. Any exception, including one during the copy, is printed and gives
	/// ERROR.
	/// </summary>
	internal unsafe static EATTACH_REQ_ATTACH_RETURNTYPE GetRequiredAttachmentsForClaim(int claimId, sbyte *reqClaimText, int reqClaimTextSize)
	{
		try
		{
			string requirementStringForClaim = Rallato.AttachmentAPI.Controllers.RequiredAttachmentController.Factory.Make().GetRequirementStringForClaim(claimId);
			if (requirementStringForClaim != null)
			{
				IntPtr intPtr = IntPtr.Zero;
				try
				{
					intPtr = Marshal.StringToHGlobalAnsi(requirementStringForClaim);
					// strncpy does not terminate when the text is as long as reqClaimTextSize or
					// longer. The last byte is then set to zero so the scan below stops inside
					// the buffer.
					strncpy(reqClaimText, (sbyte *)(void *)intPtr, (uint)reqClaimTextSize);
					if (reqClaimTextSize > 0)
					{
						reqClaimText[reqClaimTextSize - 1] = 0;
					}
					// Scans to the terminator; the length only chooses between FOUND and EMPTY and
					// is not returned.
					sbyte* textEnd = reqClaimText;
					while (*textEnd != 0)
					{
						textEnd++;
					}
					if (textEnd - reqClaimText > 0)
					{
						return EATTACH_REQ_ATTACH_RETURNTYPE.EATTACH_REQ_ATTACH_FOUND;
					}
					return EATTACH_REQ_ATTACH_RETURNTYPE.EATTACH_REQ_ATTACH_EMPTY;
				}
				finally
				{
					if (intPtr != IntPtr.Zero)
					{
						Marshal.FreeHGlobal(intPtr);
					}
				}
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Exception occured getting claim attachment requirements: " + e.Message);
			return EATTACH_REQ_ATTACH_RETURNTYPE.EATTACH_REQ_ATTACH_ERROR;
		}
		return EATTACH_REQ_ATTACH_RETURNTYPE.EATTACH_REQ_ATTACH_NONE;
	}

	internal static void SetupRequiredAttachmentsForClaim()
	{
		Application.EnableVisualStyles();
		Rallato.AttachmentAPI.Controllers.RequiredAttachmentController.Factory.Make().ManageRequirements();
	}

	/// <summary>
	/// Lets the user pick a payor starting from the id already in payorIdBuff. On acceptance it
	/// writes the chosen payor id, and the second string when there is one, back into the caller's
	/// buffers and returns true. It returns false with both buffers untouched when the selection is
	/// declined.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ShowPayorSelectionForm([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isMedical, sbyte *payorIdBuff, int iPayorIdBuffLen, sbyte *sopBuff, int iSopBufferLen)
	{
		Application.EnableVisualStyles();
		// The current contents of payorIdBuff are read as the starting selection, so that buffer
		// must be zero-terminated on entry.
		Tuple<bool, string, string> tuple = Rallato.AttachmentAPI.Controllers.RequiredAttachmentController.Factory.Make().SelectPayor(isMedical, new string(payorIdBuff));
		if (tuple.Item1)
		{
			IntPtr payorPtr = IntPtr.Zero;
			IntPtr sopPtr = IntPtr.Zero;
			try
			{
				payorPtr = Marshal.StringToHGlobalAnsi(tuple.Item2);
				strncpy(payorIdBuff, (sbyte *)(void *)payorPtr, (uint)iPayorIdBuffLen);
				// The second value is optional; when it is null, sopBuff keeps what it held
				// before.
				if (tuple.Item3 != null)
				{
					sopPtr = Marshal.StringToHGlobalAnsi(tuple.Item3);
					strncpy(sopBuff, (sbyte *)(void *)sopPtr, (uint)iSopBufferLen);
				}
				return true;
			}
			finally
			{
				if (payorPtr != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(payorPtr);
				}
				if (sopPtr != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(sopPtr);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The command text is passed through after the QuickBill container is initialized. Execute's
	/// true result maps to 1 and anything else to 0.
	/// </summary>
	internal unsafe static int SendElectronicStatementsToWebService(sbyte *commands)
	{
		bool expected = true;
		string commandString = new string(commands);
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();

		if (Pelnero.BillingStatements.ElectronicBillingStatementsController.Execute(commandString) == expected)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Unzip returns a path string. strcpy_s copies it into tempPath within size bytes, and the
	/// ANSI copy is then freed. SaveEBillFileAsZip below follows the same path with the saved zip's
	/// returned path.
	/// </summary>
	internal unsafe static void UnzipDocCenterEBillReportAndReturnPath(sbyte *path, sbyte *tempPath, int size)
	{
		IntPtr pathPtr = Marshal.StringToHGlobalAnsi(Pelnero.BillingStatements.DataAccess.UnzipDocCenterEBillReport.Unzip(new string(path)));
		sbyte *ptr = (sbyte *)pathPtr.ToPointer();
		strcpy_s(tempPath, (uint)size, ptr);
		Marshal.FreeHGlobal(pathPtr);
	}

	internal unsafe static void SaveEBillFileAsZip(sbyte *filename, sbyte *tempPath, int size)
	{
		IntPtr pathPtr = Marshal.StringToHGlobalAnsi(Pelnero.BillingStatements.DataAccess.Daos.SaveToDocumentCenterDao.SaveFileToDocumentCenterAsZip(new string(filename)));
		sbyte *ptr = (sbyte *)pathPtr.ToPointer();
		strcpy_s(tempPath, (uint)size, ptr);
		Marshal.FreeHGlobal(pathPtr);
	}

	/// <summary>
	/// The notification controller runs first and the payment settings controller second, both
	/// after the QuickBill container is initialized.
	/// </summary>
	internal static void LaunchQuickBillSettings()
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Pelnero.BillingStatements.Education.NotificationController.Factory.Make().Execute();
		Rallato.PaymentSettings.PaymentSettingsController.Factory.Make().Execute(2);
	}

	internal static void LaunchSubmissionHistory()
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Pelnero.BillingStatements.History.SubmissionHistoryController.Factory.Make().Execute();
	}

	internal static void LaunchSubmissionHistoryForGuarantor(int guarId)
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Pelnero.BillingStatements.History.SubmissionHistoryController.Factory.Make().ExecuteForGuarantor(guarId);
	}

	/// <summary>
	/// The controller's true result maps to 1, and false to 0.
	/// </summary>
	internal static int UpdateSubmissionHistoryHeadOfHousehold(int oldGuarantorId, int newGuarantorId)
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		if (Pelnero.BillingStatements.History.SubmissionHistoryController.Factory.Make().UpdateSubmissionHistoryHeadOfHousehold(oldGuarantorId, newGuarantorId))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Only consent equal to exactly 1 passes true; any other value passes false. The dialog
	/// controller's int is returned unchanged.
	/// </summary>
	internal static int LaunchDeliveryMethodDialog(int billingPref, int guarId, int consent)
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Pelnero.BillingStatements.DeliveryMethodDialog.LaunchDeliveryMethodDialogController launchDeliveryMethodDialogController = Pelnero.BillingStatements.DeliveryMethodDialog.LaunchDeliveryMethodDialogController.Factory.Make();
		byte consentFlag;
		if (consent == 1)
			consentFlag = 1;
		else
			consentFlag = 0;
		return launchDeliveryMethodDialogController.Execute(billingPref, guarId, consentFlag != 0);
	}

	internal static void DataServicesLinkAccount()
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Pelnero.BillingStatements.Settings.RegisterETransAccountService.Factory.Make().DataServicesLinkAccount();
	}

	internal unsafe static int _BringWindowToFrontByName(sbyte *windowName)
	{
		string name = new string(windowName);
		new BringWindowToFrontByNameWrapper();
		return BringWindowToFrontByNameWrapper.BringWindowToFront(name);
	}

	internal static void LaunchCareCreditPracticeSetupDialog()
	{
		new CareCreditWrapper().LaunchCareCreditPracticeSetupDialog();
	}

	internal static void LaunchCareCreditDialog(int patId, double amt)
	{
		new CareCreditWrapper().LaunchCareCreditDialog(patId, amt);
	}

	internal static int LaunchCareCreditProcessRefund(int patId, double amt)
	{
		return new CareCreditWrapper().LaunchCareCreditProcessRefund(patId, amt);
	}

	internal static void LaunchCareCreditSetupDialog()
	{
		new CareCreditWrapper().LaunchCareCreditSetupDialog();
	}

	internal static int IsCareCreditMidPresent()
	{
		return new CareCreditWrapper().IsCareCreditMidPresent();
	}

	internal static int IsCareCreditAdjustmentType(int defId)
	{
		return new CareCreditWrapper().IsCareCreditAdjustmentType(defId);
	}

	internal static int IsCareCreditFeatureAvailable()
	{
		return new CareCreditWrapper().IsCareCreditFeatureAvailable();
	}


	internal static int NETW_AreDeprecatedCodesUsedInMultiCodes()
	{
		if (Rallato.PORep.MultiCodeRecord.AreDeprecatedCodesUsedInMultiCodes())
		{
			return 1;
		}
		return 0;
	}


	internal static void CopyContactToNewFamily(int patId, int oldGuarId, int newGuardId)
	{
		new EntityLinkWrapper().CopyContactToNewFamily(patId, oldGuarId, newGuardId);
	}

	internal static void LaunchFillAppointmentDlg()
	{
		new LaunchFillAppointmentWrap().LaunchFillAppointmentDlg();
	}

	internal static void LaunchHealthHistoryAlertDlg(int patId, int HHAlertLocation)
	{
		new LaunchHealthHistoryAlertsWrap().LaunchHealthHistoryAlertDlg(patId, HHAlertLocation);
	}













	/// <summary>
	/// The wrapper's true result becomes 1 and false becomes 0. hWnd goes through as the raw window
	/// handle.
	/// </summary>
	internal unsafe static int _LaunchPatientArchiveWizard(HWND__* hWnd, int iPatientId)
	{
		int result;
		if (!new PatientArchiveWizardWrapper().LaunchPatientArchiveWizard(hWnd, iPatientId))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static void ShowFailedTaskToast()
	{
		Rallato.RTask.Engine.Controllers.ToastMessageController.Factory.Make().Execute();
	}

	internal static void ShowCloseMonthForm()
	{
		Rallato.RTask.Engine.Controllers.CloseMonthController.Factory.Make().Execute();
	}


	/// <summary>
	/// Handles the deferred toast set up by LaunchFailedTaskToastMessage.
	/// </summary>
	internal static void OnToastTimerTick(object sender, EventArgs e)
	{
		try
		{
			// A null sender skips the stop and goes straight to the toast. A sender of another
			// type throws InvalidCastException, which the catch prints, as it does for any failure
			// showing the toast.
			Timer timer = (Timer)sender;
			if (timer != null)
			{
				// Stopping and unsubscribing together make this handler run once for a given
				// timer.
				timer.Stop();
				timer.Tick -= new EventHandler(OnToastTimerTick);
			}
			ShowFailedTaskToast();
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
		}
	}

	/// <summary>
	/// Opens the close-month form on an STA thread and returns only after it ends.
	/// </summary>
	internal static void LaunchMonthEndTaskForm()
	{
		bool stillRunning = true;
		// Windows Forms needs a single-threaded apartment. From any other apartment the form runs
		// on a new STA thread, otherwise on the caller's thread.
		if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
		{
			Thread thread = new Thread(ShowCloseMonthForm);
			thread.ApartmentState = ApartmentState.STA;
			thread.Start();
			// Polls every 100 ms until the thread ends, so the native caller is blocked for as
			// long as the form runs, just as in the same-thread branch.
			do
			{
				Thread.Sleep(100);
			}
			while (thread.IsAlive == stillRunning);
		}
		else
		{
			ShowCloseMonthForm();
		}
	}

	/// <summary>
	/// From a non-STA thread this shows the toast on a new STA thread and waits for it, like
	/// LaunchMonthEndTaskForm. From an STA thread it only schedules the toast.
	/// </summary>
	internal static void LaunchFailedTaskToastMessage()
	{
		bool stillRunning = true;
		if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
		{
			Thread thread = new Thread(ShowFailedTaskToast);
			thread.ApartmentState = ApartmentState.STA;
			thread.Start();
			do
			{
				Thread.Sleep(100);
			}
			while (thread.IsAlive == stillRunning);
		}
		else
		{
			// On an STA thread the toast is deferred: the Windows Forms timer raises Tick through
			// this thread's message loop after 60000 ms, one minute, and OnToastTimerTick then
			// shows the toast once.
			Form form = new Form();
			Timer timer = new Timer();
			timer.Tick += new EventHandler(OnToastTimerTick);
			timer.Tag = (object)form;
			timer.Interval = 60000;
			timer.Start();
		}
	}








	internal static void LaunchViewLabCase(int patientID, int apptID)
	{
		new VALDETIALabCaseWrapper().LaunchViewLabCase(patientID, apptID);
	}

	internal static void InitializeDorroRix()
	{
		DorroRixWrapper.InitializeDorroRix();
	}

	internal static void LaunchDorroRixSettings()
	{
		DorroRixWrapper.LaunchSettings();
	}

	internal static void EnableDorroRix()
	{
		DorroRixWrapper.EnableDorroRix();
	}

	internal static void LaunchCreditCardManager(int guarId)
	{
		DorroRixWrapper.LaunchCreditCardManager(guarId);
	}

	/// <summary>
	/// The refund entity is parsed from the native PROCEDURE record. Only a positive doManualEntry
	/// means manual entry; zero and negative values give false.
	/// </summary>
	internal unsafe static int DorroRixProcessRefund(int doManualEntry, PROCEDURE* adjustmentRecord, int patientId, sbyte *patientName)
	{
		Brivino.Pos.Entities.Adjustment adjustmentEntity = DorroRixWrapper.ParseAdjustmentRecord(adjustmentRecord);
		bool manualEntry = doManualEntry > 0;
		string name = new string(patientName);
		return DorroRixWrapper.ProcessRefund(manualEntry, patientId, name, adjustmentEntity);
	}

	internal static int IsDorroRixActivated()
	{
		return DorroRixWrapper.IsDorroRixActivated();
	}

	internal static void SetDorroRixActivated(int isActivated)
	{
		// Only isActivated equal to exactly 1 activates; every other value deactivates.
		bool activated = isActivated == 1;
		DorroRixWrapper.SetDorroRixActivated(activated);
	}

	internal static int IsDorroRixFeatureAvailable()
	{
		int result;
		// The feature check's bool becomes 1 or 0.
		if (!Pelnero.Common.Main.DorroRix.IsDorroRixFeatureAvailable())
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static int IsDorroRixSaveCardFeatureAvailable()
	{
		return DorroRixWrapper.IsDorroRixSaveCardFeatureAvailable();
	}

	internal static int IsDorroRixReprintFeatureAvailable()
	{
		return DorroRixWrapper.IsDorroRixReprintFeatureAvailable();
	}

	internal static void LaunchReprintReceipt(int creditCardReceiptId)
	{
		DorroRixWrapper.LaunchReprintReceipt(creditCardReceiptId);
	}

	internal static int _ReplaceDorroRixDefinitions(byte oldId, byte newId)
	{
		return DorroRixWrapper.ReplaceDorroRixDefinitions(oldId, newId);
	}

	internal static int IsPracticePayFeatureAvailable()
	{
		return DorroRixWrapper.IsPracticePayEnabled();
	}

	/// <summary>
	/// Each BridaTo call creates a new BraroTixClass, and its bool result maps to 1 for true and 0
	/// for false. The comparison with expected only names the true value.
	/// </summary>
	internal static int ShowBridaToPatientImports()
	{
		bool expected = true;
		if (new Rallato.BridaTo.BraroTix.BraroTixClass().ShowPatientImports() == expected)
		{
			return 1;
		}
		return 0;
	}

	internal static int GetBridaToUpdates()
	{
		bool expected = true;
		if (new Rallato.BridaTo.BraroTix.BraroTixClass().GetUpdates() == expected)
		{
			return 1;
		}
		return 0;
	}

	internal static int ShowBridaToSyncSettings()
	{
		bool expected = true;
		if (new Rallato.BridaTo.BraroTix.BraroTixClass().ShowWebSyncSettings() == expected)
		{
			return 1;
		}
		return 0;
	}

	internal static int ShowBridaToCommServices()
	{
		bool expected = true;
		if (new Rallato.BridaTo.BraroTix.BraroTixClass().ShowCommServices() == expected)
		{
			return 1;
		}
		return 0;
	}

	internal static int ShowBridaToSyncWizard()
	{
		bool expected = true;
		// The BridaTo container is initialized before the sync wizard opens. The other BridaTo calls
		// here do not do this.
		Pelnero.Common.Main.IocContainerBridaTo.Initialize();
		
		if (new Rallato.BridaTo.BraroTix.BraroTixClass().ShowWebSyncWizard() == expected)
		{
			return 1;
		}
		return 0;
	}

	internal unsafe static void LogBridaToSyncData(sbyte *msg)
	{
		string message = new string(msg);
		new Rallato.BridaTo.BraroTix.BraroTixClass().LogWebSyncData(message);
	}

	/// <summary>
	/// Both strings are converted before the call, and type is passed through unchanged.
	/// </summary>
	internal unsafe static void LogBridaToXML(sbyte *filepath, sbyte *xmlStr, int type)
	{
		string filePath = new string(filepath);
		string xml = new string(xmlStr);
		new Rallato.BridaTo.BraroTix.BraroTixClass().LogXML(filePath, xml, type);
	}

	internal unsafe static void LogBridaToSettings(sbyte *xmlStr)
	{
		string xml = new string(xmlStr);
		new Rallato.BridaTo.BraroTix.BraroTixClass().LogSettings(xml);
	}

	/// <summary>
	/// Allocates a new native buffer and copies copyForMe into it as ANSI text, storing its address
	/// in *szPopulateMe. Ownership of that buffer passes to the caller.
	/// </summary>
	internal unsafe static void CopyStringToNewBuffer(void** szPopulateMe, string copyForMe)
	{
		if (!string.IsNullOrEmpty(copyForMe))
		{
			// The size is the character count plus one: "abc" gets 4 zeroed bytes and the copy
			// fills the first 3, leaving the zero at the end.
			int length = 0;
			// The ANSI copy is only the source for strncpy_s and is freed right after.
			IntPtr intPtr = Marshal.StringToHGlobalAnsi(copyForMe);
			length = copyForMe.Length;
			*szPopulateMe = calloc((uint)(length + 1), 1u);
			// The destination is allocated with calloc, so the caller must release it with free,
			// for example through FreeBridaToLabnetXmlString. Null or empty input leaves
			// *szPopulateMe untouched.
			strncpy_s((sbyte*)*szPopulateMe, (uint)(length + 1), (sbyte*)intPtr.ToPointer(), uint.MaxValue);
			Marshal.FreeHGlobal(intPtr);
		}
	}

	internal static int ShowBridaToPatQuestUploadOverride()
	{
		bool expected = true;
		if (new Rallato.BridaTo.BraroTix.BraroTixClass().ShowPatQuestUploadOverride() == expected)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Releases a block that CopyStringToNewBuffer allocated with calloc. *allocateXMLBufferHere
	/// still holds the old address afterwards, so the caller must not read through it again.
	/// </summary>
	internal unsafe static void FreeBridaToLabnetXmlString(void** allocateXMLBufferHere)
	{
		free(*allocateXMLBufferHere);
	}

	internal static int LaunchEligibility(int patientId)
	{
		return new EligibilityWrap().LaunchEligibility(patientId);
	}

	/// <summary>
	/// The provider id is converted and passed to the same wrapper method as LaunchEligibility,
	/// using its two-argument form.
	/// </summary>
	internal unsafe static int LaunchEligibilityWithProvider(int patientId, sbyte *providerId)
	{
		string provider = new string(providerId);
		return new EligibilityWrap().LaunchEligibility(patientId, provider);
	}



	/// <summary>
	/// Returns 1 only on the call that creates the shared log. While a log exists, later calls
	/// return 0 and keep the first module name and flag. Only bForceAutoLog equal to 1 turns forced
	/// auto logging on.
	/// </summary>
	internal unsafe static int OpenGenericErrorLog(sbyte *szModuleName, int bForceAutoLog)
	{
		int result = 0;
		if (GolbalGenericLogInstance.GenericLog == null)
		{
			string moduleName = new string(szModuleName);
			byte forceAutoLog;
			if (bForceAutoLog == 1)
				forceAutoLog = 1;
			else
				forceAutoLog = 0;
			GolbalGenericLogInstance.GenericLog = new Rallato.TcDiagnostics.GenericErrorLog(moduleName, forceAutoLog != 0);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// The text always goes to the console. The return is 0 while the shared log exists and 1 when
	/// none is open, and the log object itself is not written to here.
	/// </summary>
	internal unsafe static int WriteErrorLogLine(sbyte *szText)
	{
		Console.WriteLine(new string(szText));
		if (GolbalGenericLogInstance.GenericLog != null)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Drops the shared reference and returns 0 whether or not a log was open, which lets
	/// OpenGenericErrorLog create a new log afterwards.
	/// </summary>
	internal static int CloseGenericErrorLog()
	{
		if (GolbalGenericLogInstance.GenericLog != null)
		{
			GolbalGenericLogInstance.GenericLog = null;
		}
		return 0;
	}

	internal static void EnableVisualStyles()
	{
		Application.EnableVisualStyles();
	}



	internal static void InitializeIocContainer()
	{
		Pelnero.Common.Main.IocContainer.Initialize();
	}


	/// <summary>
	/// Sets up the same container that ShowBridaToSyncWizard initializes itself before opening the
	/// wizard.
	/// </summary>
	internal static void InitializeWebSyncIocContainer()
	{
		Pelnero.Common.Main.IocContainerBridaTo.Initialize();
	}


	/// <summary>
	/// The wrapper fills populateMe in place, and its int result is returned unchanged.
	/// </summary>
	internal unsafe static int _InsEstGetProcedureData(int ProcId, PROCEDURE_EST_DATA* populateMe, int key)
	{
		return new InsEstGetProcedureDataWrap().InsEstGetProcedureData(ProcId, populateMe, key);
	}

	/// <summary>
	/// The guess options enum reaches the wrapper as its numeric value.
	/// </summary>
	internal static void _SetInsEstimator(int patId, int caseId, InsEstimator.GuesEnums.GuestimateOptions guesOptions, int refresh)
	{
		new InsEstGetProcedureDataWrap().SetInsEstimator(patId, caseId, (int)guesOptions, refresh);
	}

	internal static void _SetDB_Connection(int start)
	{
		new InsEstGetProcedureDataWrap().SetDB_Connection(start);
	}

	internal static int _GetInsEstOutput(int outputType, int inputParam)
	{
		return new InsEstGetProcedureDataWrap().GetInsEstOutput(outputType, inputParam);
	}

	/// <summary>
	/// The wrapper writes the help text into buffer itself, given bufferSize.
	/// </summary>
	internal unsafe static void _GetProcedureHelpText(int procId, int insPosition, int enumValue, sbyte *buffer, int bufferSize)
	{
		new InsEstGetProcedureDataWrap().GetProcedureHelpText(procId, insPosition, enumValue, buffer, bufferSize);
	}




	internal static int LaunchMedAlertsDlg(int patId)
	{
		return Rallato.Shared.Forms.MedAlertsViewer.Launch(patId);
	}






	/// <summary>
	/// Encrypts szText with szKey and writes the text it gets back into szOutput.
	/// </summary>
	internal unsafe static void NETWRAP_EncryptString(sbyte *szText, sbyte *szKey, sbyte *szOutput, int nBufferSize)
	{
		byte hasText;
		if (szText != null && *szText != 0)
			hasText = 1;
		else
			hasText = 0;
		// Because DEBUG is defined at the top, this assert runs in every build. A failed assert
		// shows its message but does not stop the method, which then works on whatever text new
		// string produced.
		Debug.Assert(hasText != 0, "You must supply a string to be encrypted");
		byte hasKey;
		if (szKey != null && *szKey != 0)
			hasKey = 1;
		else
			hasKey = 0;
		Debug.Assert(hasKey != 0, "Invalid Key");
		string plainText = new string(szText);
		string output = string.Empty;
		string key = new string(szKey);
		output = Brivino.Pos.Core.Settings.Crypto.EncryptStringAes(plainText, key);
		// The result is written through PopulateLPSTRFromString, bounded by nBufferSize; an empty
		// result leaves an empty string when nBufferSize is positive.
		PopulateLPSTRFromString(szOutput, nBufferSize, output);
	}

	/// <summary>
	/// Same checks and output path as NETWRAP_EncryptString, using DecryptStringAes on the cipher
	/// text.
	/// </summary>
	internal unsafe static void NETWRAP_DecryptString(sbyte *szCipherText, sbyte *szKey, sbyte *szOutput, int nBufferSize)
	{
		byte hasText;
		if (szCipherText != null && *szCipherText != 0)
			hasText = 1;
		else
			hasText = 0;
		Debug.Assert(hasText != 0, "You must supply a string to be decrypted");
		byte hasKey;
		if (szKey != null && *szKey != 0)
			hasKey = 1;
		else
			hasKey = 0;
		Debug.Assert(hasKey != 0, "Invalid Key");
		string cipherText = new string(szCipherText);
		string output = string.Empty;
		string key = new string(szKey);
		output = Brivino.Pos.Core.Settings.Crypto.DecryptStringAes(cipherText, key);
		PopulateLPSTRFromString(szOutput, nBufferSize, output);
	}

	internal static void _LaunchPatientVisitDialog(int AppointmentID)
	{
		new PatientVisitFormDlgWrap().LaunchPatientVisitDialog(AppointmentID);
	}

	/// <summary>
	/// The wrapper holds the dialog's outcome. GetResult is read only after the dialog has finished
	/// on either path, because the non-STA branch waits for its thread to end.
	/// </summary>
	internal static int LaunchPaymentDialog(int paymentId, int patientId, int amount)
	{
		bool stillRunning = true;
		Thread thread = default(Thread);
		PaymentFormWrapper paymentFormWrapper = new PaymentFormWrapper(paymentId, patientId, amount);
		if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
		{
			thread = new Thread(paymentFormWrapper.LaunchPaymentDialog_Instant);
			thread.ApartmentState = ApartmentState.STA;
			thread.Start();
			do
			{
				Thread.Sleep(100);
			}
			while (thread.IsAlive == stillRunning);
		}
		else
		{
			paymentFormWrapper.LaunchPaymentDialog_Instant();
		}
		return paymentFormWrapper.GetResult();
	}

	internal static int LaunchPaymentDialogForPowerPay(int patientId, int amount, int powerPayTransactionId, short paymentTypeId, int tryApplyWithoutUI)
	{
		// amount arrives in cents and is divided by 100 as a decimal: 12345 gives 123.45. An int
		// divided by 100 has at most two decimals, so the rounding leaves the value as it is.
		decimal amountInCents = (decimal)amount;
		decimal centsPerUnit = (decimal)100;
		decimal paymentAmount = Math.Round(amountInCents / centsPerUnit, 2);
		byte autoApply;
		// Only tryApplyWithoutUI equal to exactly 1 asks for applying without the UI.
		if (tryApplyWithoutUI == 1)
			autoApply = 1;
		else
			autoApply = 0;
		return Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentController.LaunchForPowerPay(patientId, paymentAmount, powerPayTransactionId, paymentTypeId, autoApply != 0);
	}



	/// <summary>
	/// The manager's true result maps to 1. ApplyPostDatedCheque below does the same for a single
	/// cheque id.
	/// </summary>
	internal static int ApplyOutStandingPostDatedCheques()
	{
		if (Rallato.AccountAPI.Payments.Business.PostDatedCheckManager.PostAllPendingPostDatedCheques())
		{
			return 1;
		}
		return 0;
	}

	internal static int ApplyPostDatedCheque(int CheckId)
	{
		if (Rallato.AccountAPI.Payments.Business.PostDatedCheckManager.PostPendingPostDatedCheque(CheckId))
		{
			return 1;
		}
		return 0;
	}




	internal static void _LaunchPrintApptBookViewDlg()
	{
		new PrintApptBookViewDlgWrap().LaunchPrintApptBookViewDlg();
	}


	/// <summary>
	/// The three strings are converted, and both one-byte bools go to the merge unchanged. The
	/// merge's int result is returned as is.
	/// </summary>
	internal unsafe static int _LetterMerge(sbyte *_templte, sbyte *_data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool sendToPrinter, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bAddJournalEntries, sbyte *journalTitle)
	{
		QueryLetterMergeWrap queryLetterMergeWrap = new QueryLetterMergeWrap();
		string templateFileName = new string(_templte);
		string dataFileName = new string(_data);
		string journalEntryTitle = new string(journalTitle);
		return queryLetterMergeWrap.DoLetterMerge(templateFileName, dataFileName, sendToPrinter, bAddJournalEntries, journalEntryTitle);
	}

	internal static void _UpdateQuestionnairesWithMedicalAlertQuestions()
	{
		new QuestionnaireManagerWrapper().UpdateQuestionnairesWithMedicalAlertQuestions();
	}

	internal static int _LaunchRxPatView(int patientId)
	{
		return Rallato.Rx.RxPatView.LaunchRxPatView(patientId);
	}





	internal unsafe static int SelectProcedureCode(HINSTANCE__* hInst, sbyte *code, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool showDeprecatedCodes, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool showMultiCodes)
	{
		// A null code becomes an empty starting selection for the wrapper.
		string codeSelection = null;
		if (code != null)
		{
			codeSelection = new string(code);
		}
		else
		{
			codeSelection = "";
		}
		// The wrapper may replace codeSelection through ref, and only a nonzero result copies it
		// back into code.
		int result = new SelectProcedureCodeWrapper().SelectProcedureCode(hInst, ref codeSelection, showDeprecatedCodes, showMultiCodes);
		if (result != 0)
		{
			int index = 0;
			if (0 < codeSelection.Length)
			{
				// Each UTF-16 char is cut to its low byte with no code-page conversion, then a
				// terminator follows. code must therefore hold the new text's length plus one:
				// "AB12" writes 5 bytes.
				do
				{
					*(sbyte *)(index + (nint)code) = (sbyte)codeSelection[index];
					index++;
				}
				while (index < codeSelection.Length);
			}
			*(sbyte *)(codeSelection.Length + (nint)code) = 0;
		}
		return result;
	}


	/// <summary>
	/// ModuleNumber is cast to the module enum by number, and false is passed for the third
	/// argument.
	/// </summary>
	internal static void SendEMailMessageToPatient(int PatientId, int ModuleNumber, int ReferralId)
	{
		Rallato.Shared.UIPOAssist.PatientSendEMail.SendPatientEMail(new Rallato.POAssist.Patient(PatientId), (Rallato.Common.EPelneroModule)ModuleNumber, false, ReferralId);
	}

	internal unsafe static void SendEMailMessageToNewPatient(sbyte *email, int ModuleNumber)
	{
		string emailAddress = new string(email);
		Rallato.Shared.UIPOAssist.PatientSendEMail.SendNewPatientEMail(emailAddress, (Rallato.Common.EPelneroModule)ModuleNumber);
	}


	internal static void _SetSpellCheckReg()
	{
		new SetSpellCheckRegWrap().SetSpellCheckRegistries();
	}

	/// <summary>
	/// Runs the setup on an STA thread when the caller's apartment is not STA and waits by polling
	/// every 100 ms, as the other blocking launchers do. hWnd is wrapped as an IntPtr for the
	/// wrapper.
	/// </summary>
	internal unsafe static void _ShowAllocationOptionsSetup(HWND__* hWnd)
	{
		bool stillRunning = true;
		Thread thread = default(Thread);
		IntPtr intPtr = new IntPtr((void*)hWnd);
		ShowAllocationOptionsSetupWrapper showAllocationOptionsSetupWrapper = new ShowAllocationOptionsSetupWrapper(intPtr);
		if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
		{
			thread = new Thread(showAllocationOptionsSetupWrapper.Execute);
			thread.ApartmentState = ApartmentState.STA;
			thread.Start();
			do
			{
				Thread.Sleep(100);
			}
			while (thread.IsAlive == stillRunning);
		}
		else
		{
			showAllocationOptionsSetupWrapper.Execute();
		}
	}


	/// <summary>
	/// The instance handle is wrapped as an IntPtr and passed with patid to the dialog.
	/// </summary>
	internal unsafe static void _ShowEditFamilyRelationsDialog(HINSTANCE__* hInst, int patid)
	{
		ShowEditFamilyRelationsWrapper showEditFamilyRelationsWrapper = new ShowEditFamilyRelationsWrapper();
		IntPtr intPtr = new IntPtr((void*)hInst);
		showEditFamilyRelationsWrapper.ShowDialog(intPtr, patid);
	}




	internal static void _ShowHeadOfHouseChangeWarning(int oldGuarId, int newGuarId)
	{
		new ShowHeadOfHouseChangeWarning().Execute(oldGuarId, newGuarId);
	}

	/// <summary>
	/// Shared helper that writes stringToCopy into a caller buffer of bufferSize bytes as a
	/// zero-terminated ANSI string.
	/// </summary>
	internal unsafe static void PopulateLPSTRFromString(sbyte *buffer, int bufferSize, string stringToCopy)
	{
		// Null and empty text both leave an empty C string when bufferSize is positive; with
		// bufferSize 0 or below nothing is written.
		if (!string.IsNullOrEmpty(stringToCopy))
		{
			IntPtr intPtr = Marshal.StringToHGlobalAnsi(stringToCopy);
			// The destination limit is bufferSize, and the count uint.MaxValue is the _TRUNCATE
			// value where size_t is 32 bits. The ANSI copy is freed after the copy.
			strncpy_s(buffer, (uint)bufferSize, (sbyte *)intPtr.ToPointer(), uint.MaxValue);
			Marshal.FreeHGlobal(intPtr);
		}
		else if (bufferSize > 0)
		{
			*buffer = 0;
		}
	}


	internal static void LaunchSendPaymentRequestByTextDialog(int guarId)
	{
		Pelnero.Common.Main.IocContainerQuickBill.Initialize();
		Rallato.RequestToPay.SendPaymentRequestByTextController.Factory.Make().Execute(guarId);
	}

	/// <summary>
	/// Takes the serial number from the legacy helper. _StartTrackingSerial below passes one
	/// supplied by the caller instead.
	/// </summary>
	internal unsafe static void _StartTracking(sbyte *module)
	{
		string moduleName = new string(module);
		Rallato.Common.Tracker.Tracker.Start(moduleName, Rallato.Shared.Legacy.LegacyFuncs.GetSerialNumber());
	}

	internal unsafe static void _StartTrackingSerial(sbyte *module, sbyte *serialNum)
	{
		string moduleName = new string(module);
		string serialNumber = new string(serialNum);
		Rallato.Common.Tracker.Tracker.Start(moduleName, serialNumber);
	}

	/// <summary>
	/// _TrackEvent and _TrackEventNow differ only in the third argument to TrackEvent: false here,
	/// true there.
	/// </summary>
	internal unsafe static void _TrackEvent(sbyte *eventname, sbyte *customdata)
	{
		string eventName = new string(eventname);
		string customData = new string(customdata);
		Rallato.Common.Tracker.Tracker.TrackEvent(eventName, customData, false);
	}

	internal unsafe static void _TrackEventNow(sbyte *eventname, sbyte *customdata)
	{
		string eventName = new string(eventname);
		string customData = new string(customdata);
		Rallato.Common.Tracker.Tracker.TrackEvent(eventName, customData, true);
	}

	internal unsafe static void _TrackEventForce(sbyte *eventname, sbyte *customdata)
	{
		string eventName = new string(eventname);
		string customData = new string(customdata);
		Rallato.Common.Tracker.Tracker.ForceTrack(eventName, customData);
	}

	internal unsafe static void _TrackOverrideModule(sbyte *module, sbyte *eventname, sbyte *customdata)
	{
		string moduleName = new string(module);
		string eventName = new string(eventname);
		string customData = new string(customdata);
		Rallato.Common.Tracker.Tracker.OverrideModuleTrack(moduleName, eventName, customData);
	}

	internal static void _StopTracking()
	{
		Rallato.Common.Tracker.Tracker.StopTracking();
	}


	/// <summary>
	/// Any nonzero overrideShow becomes true.
	/// </summary>
	internal static void _UseDorroRixEducation(int overrideShow)
	{
		UseDorroRixEducation useDorroRixEducation = new UseDorroRixEducation();
		byte overrideFlag;
		if (overrideShow == 0)
			overrideFlag = 0;
		else
			overrideFlag = 1;
		useDorroRixEducation.Execute(overrideFlag != 0);
	}


	internal unsafe static int IsValidEPadDevice(sbyte *deviceId)
	{
		int result;
		// The device check's bool becomes 1 or 0.
		if (!Pelnero.Common.Main.DorroRix.IsValidEPadDevice(new string(deviceId)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}


	internal static void WinFormsEnableVisualStyle()
	{
		Application.EnableVisualStyles();
	}

	internal static void LaunchPracticeSetupForm()
	{
		Rallato.Office.API.PracticeSetup.PracticeSetupController.Launch();
	}

	/// <summary>
	/// Returns 1 whenever the update call returns, since no result is read from it.
	/// </summary>
	internal unsafe static int NETW_UpdateRemovedProcedureCodes(HWND__* hWnd)
	{
		IntPtr intPtr = new IntPtr((void*)hWnd);
		Rallato.Office.API.ProcedureCodes.ProcedureCodesUpdateController.UpdateRemovedProcedureCodes(intPtr);
		return 1;
	}

	/// <summary>
	/// The same window handle is wrapped twice: once for the logger and once for the dialog. The
	/// dialog's true result maps to 1.
	/// </summary>
	internal unsafe static int NETW_LaunchProcedureCodeReplacementDialog(HWND__* hWnd)
	{
		IntPtr intPtr = new IntPtr((void*)hWnd);
		Rallato.Office.API.ProcedureCodes.CDTUtilLogger logger = new Rallato.Office.API.ProcedureCodes.CDTUtilLogger(intPtr);
		IntPtr intPtr2 = new IntPtr((void*)hWnd);
		if (Rallato.Office.API.ProcedureCodes.MultiCodeProcedureCodeReplacementDialog.Launch(intPtr2, (Rallato.Shared.ISimpleLogger)(object)logger))
		{
			return 1;
		}
		return 0;
	}

	internal unsafe static int NETW_LaunchApptReasonProcedureCodeReplacementDialog(HWND__* hWnd)
	{
		IntPtr intPtr = new IntPtr((void*)hWnd);
		Rallato.Office.API.ProcedureCodes.CDTUtilLogger logger = new Rallato.Office.API.ProcedureCodes.CDTUtilLogger(intPtr);
		IntPtr intPtr2 = new IntPtr((void*)hWnd);
		if (Rallato.Office.API.ProcedureCodes.ApptReasonProcedureCodeReplacementDialog.Launch(intPtr2, (Rallato.Shared.ISimpleLogger)(object)logger))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// The report controller's int is returned unchanged.
	/// </summary>
	internal unsafe static int LaunchStandardAuditReport(HWND__* hWnd)
	{
		return Rallato.Office.API.AuditReport.AuditReportController.LaunchStandardReport();
	}

	internal unsafe static int LaunchProvStaffAuditReport(HWND__* hWnd)
	{
		return Rallato.Office.API.AuditReport.AuditReportController.LaunchProviderStaffReport();
	}

	internal unsafe static void CreateArchiveAuditReport(sbyte *szInactivedProviderId)
	{
		Rallato.Office.API.AuditReport.AuditReportController.CreateInactivedUserAuditReport(new string(szInactivedProviderId));
	}

	internal static void _LaunchDailyHuddleDlg()
	{
		new DailyHuddleDlgWrap().LaunchDailyHuddleDlg();
	}

	/// <summary>
	/// A null category pointer becomes an empty category name rather than failing the conversion.
	/// </summary>
	internal unsafe static void _ShowDocumentForCategoriesForm(int lPatId, sbyte *documentCategoryName)
	{
		string categoryName;
		if (documentCategoryName != null)
		{
			categoryName = new string(documentCategoryName);
		}
		else
		{
			categoryName = "";
		}
		new ShowDocumentsForCategoriesWrapper().ShowDocument(lPatId, categoryName);
	}

	/// <summary>
	/// Initializes the LearnEdition container before making the services, then maps the check to 1
	/// or 0.
	/// </summary>
	internal static int IsLearnEdition()
	{
		Pelnero.Common.Main.IocContainerLearnEdition.Initialize();
		int result;
		if (!Pelnero.Common.DataAccess.LearnEditionServices.Factory.Make().IsLearnEdition())
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static void InitializeLearnEditionIocContainer()
	{
		Pelnero.Common.Main.IocContainerLearnEdition.Initialize();
	}

	internal static int LaunchHasHealthHistory(int patId)
	{
		if (Rallato.Shared.Forms.MedAlertsViewer.HasHealthHistory(patId))
		{
			return 1;
		}
		return 0;
	}

	internal static int LaunchHasCriticalHealthHistory(int patId)
	{
		if (Rallato.Shared.Forms.MedAlertsViewer.HasCriticalHealthHistory(patId))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Both one-byte bools are passed through, and the wrapper's int is returned unchanged.
	/// </summary>
	internal static int _LaunchMoreInformation(int patId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool showSelect, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool showAddJournalEntry)
	{
		return new MoreInformationWrapper().LaunchMoreInformation(patId, showSelect, showAddJournalEntry);
	}

	/// <summary>
	/// Nine C strings are converted in argument order and handed to the wrapper.
	/// </summary>
	internal unsafe static int _LaunchMoreInformationNP(sbyte *formattedPatientName, sbyte *addressStreet1, sbyte *addressStreet2, sbyte *city, sbyte *state, sbyte *zip, sbyte *formattedPhoneNumber, sbyte *formattedMobileNumber, sbyte *eMail)
	{
		string patientName = new string(formattedPatientName);
		string street1 = new string(addressStreet1);
		string street2 = new string(addressStreet2);
		string cityText = new string(city);
		string stateText = new string(state);
		string zipText = new string(zip);
		string phoneNumber = new string(formattedPhoneNumber);
		string mobileNumber = new string(formattedMobileNumber);
		string emailAddress = new string(eMail);
		return new MoreInformationNPWrapper().LaunchMoreInformationNP(patientName, street1, street2, cityText, stateText, zipText, phoneNumber, mobileNumber, emailAddress);
	}

	internal unsafe static int ShowPaymentAgreementForm(HWND__* hWnd, int GuarId)
	{
		return new PaymentAgreementWrap().ShowPaymentAgreementForm(hWnd, GuarId);
	}

	internal static void ShowPaymentAgreementSetup()
	{
		new PaymentAgreementWrap().ShowPaymentAgreementSetup();
	}

	internal static void ShowPaymentAgreementDefaultSettings()
	{
		new PaymentAgreementWrap().ShoPaymentAgreementDefaultSettings();
	}

	/// <summary>
	/// Works like SelectProcedureCode. A null user starts with an empty selection, and the wrapper
	/// may replace it and fill *pPatId. On a nonzero result the selection is written back into user
	/// one low byte per char plus a terminator, so user must hold its length plus one.
	/// </summary>
	internal unsafe static int SelectPatient(int *pPatId, sbyte *user, int flavor, int moduleType)
	{
		string patientSelection = null;
		if (user != null)
		{
			patientSelection = new string(user);
		}
		else
		{
			patientSelection = "";
		}
		int result = new SelectPatientWrapper().SelectPatient(pPatId, ref patientSelection, flavor, moduleType);
		if (result != 0)
		{
			int index = 0;
			if (0 < patientSelection.Length)
			{
				do
				{
					*(sbyte *)(index + (nint)user) = (sbyte)patientSelection[index];
					index++;
				}
				while (index < patientSelection.Length);
			}
			*(sbyte *)(patientSelection.Length + (nint)user) = 0;
		}
		return result;
	}

	internal unsafe static sbyte* LaunchSelectProviderStaffForm(int filter, int showAll, sbyte *intialSelectProviderId, int AlwaysOnTop)
	{
		return new SelProvStaffWrapper().LaunchSelectProviderStaffForm(filter, showAll, intialSelectProviderId, AlwaysOnTop);
	}

	/// <summary>
	/// Parses dateString, writes it back reformatted and fills year, month and day.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ProcessDateString(sbyte *dateString, int dateStringSize, sbyte *outDateString, int outDateStringSize, int *year, int *month, int *day)
	{
		DateTime result = default(DateTime);
		// TryParse uses the current culture's date rules.
		bool parsed = DateTime.TryParse(new string(dateString), out result);
		// year, month, day and the output buffer are written only on success. On failure they keep
		// their old values and false is returned.
		if (parsed)
		{
			string twoDigitDateFormat = Rallato.Common.RegionSpecificStringGetter.GetSmallDateFormat();
			// In a .NET format string "/" stands for the culture's date separator, and quoting it
			// keeps a literal slash. "MM/dd/yy" becomes "MM'/'dd'/'yy", so a culture using "."
			// still gets slashes.
			string format = twoDigitDateFormat.Replace("/", "'/'");
			string formattedDate = result.ToString(format);
			*year = result.Year;
			*month = result.Month;
			*day = result.Day;
			PopulateLPSTRFromString(outDateString, outDateStringSize, formattedDate);
		}
		return parsed;
	}

	internal unsafe static int ValidateEmailAddress(sbyte *address)
	{
		int result;
		if (!Rallato.Shared.Nondb.ValidateEmailAddress.IsEmailValid(new string(address)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal static void _LaunchCaseNoteTemplateSetupDlg()
	{
		new CaseNoteSetupDlgWrap().LaunchCaseNoteTemplateSetupDlg();
	}

	internal static int _TxGetFutureDate(int PatId)
	{
		return new TxGetFutureDateWrapper().TxGetFutureDate(PatId);
	}

	/// <summary>
	/// Inserts appt_new as a new appointment in one transaction and returns 1 on success.
	/// </summary>
	internal unsafe static int _WriteAppointment(APPT_REC* appt_orig, APPT_REC* appt_new, int silent, sbyte *note)
	{
		Rallato.Persist.Core.Connection connection = null;
		Rallato.PORep.AppointmentRecord appointmentRecord = null;
		int result = 0;
		string title = "Appointment Book";
		byte hasProvider;
		// Byte 27 of the native record is read as the provider field. A zero there fails the
		// assert, which runs in any build because DEBUG is defined, but the insert still goes
		// ahead.
		if (*(sbyte*)((byte*)appt_new + 27) != 0)
			hasProvider = 1;
		else
			hasProvider = 0;
		Debug.Assert(hasProvider != 0, "Invalid Provider");
		// Open, BeginTransaction, build and insert run in this order, so the record is built on
		// the same connection as the transaction.
		try
		{
			connection = Rallato.Persist.Core.Manager.GetNewConnection();
			connection.Open();
			connection.BeginTransaction();
			appointmentRecord = EditAppointmentWrapper.BuildApptRecFromStruct(appt_new, (Rallato.Persist.Common.IConnection)connection);
			string noteText = null;
			if (note != null)
			{
				noteText = new string(note);
			}
			// On a successful insert the new id is written into offset 13 of appt_new before
			// Commit, so the caller's struct carries it. _BreakAppointment and _DeleteAppointment
			// test that same offset. A false Insert commits nothing and leaves the result 0.
			if (appointmentRecord.Insert(noteText, (Rallato.Persist.Common.IConnection)connection))
			{
				*(int*)((byte*)appt_new + 13) = appointmentRecord.ApptId;
				connection.Commit();
				result = 1;
			}
		}
		catch (Exception e)
		{
			// A rollback is attempted only when the connection exists and a transaction is still
			// open, because a failure may occur before either is set up.
			if (connection != null && connection.IsTransactionOpened())
			{
				connection.Rollback();
			}
			// When the APPTBOOK Debug app setting is nonzero and a record was built, its XML is
			// shown before the friendly error message.
			if (Rallato.Shared.Nondb.RegFuncs.GetAppSettingsInt("APPTBOOK", "Debug", 0u) != 0 && appointmentRecord != null)
			{
				MessageBox.Show("ApptXML that errored\n\n\n" + Rallato.Persist.Persistent.ToXML((object)appointmentRecord));
			}
			EditAppointmentWrapper.ShowFriendlyException(e, title);
		}
		finally
		{
			// The finally closes the connection on every path, including after a commit or
			// rollback.
			if (connection != null && connection.IsConnectionOpen())
			{
				connection.Close();
			}
		}
		return result;
	}

	/// <summary>
	/// Does nothing and returns 0 when the id at offset 13 is zero. Otherwise it builds the record
	/// without a connection and breaks it. Exceptions are printed, shown to the user and give 0;
	/// _DeleteAppointment below follows the same pattern.
	/// </summary>
	internal unsafe static int _BreakAppointment(APPT_REC* appt)
	{
		int result = 0;
		if (*(int*)((byte*)appt + 13) != 0)
		{
			try
			{
				EditAppointmentWrapper.BuildApptRecFromStruct(appt, null).Break();
				result = 1;
			}
			catch (Exception e)
			{
				Console.WriteLine("Error occured breaking appointment" + e.Message);
				EditAppointmentWrapper.ShowFriendlyException(e, "Appointment Book");
			}
		}
		return result;
	}

	internal unsafe static int _DeleteAppointment(APPT_REC* appt)
	{
		int result = 0;
		if (*(int*)((byte*)appt + 13) != 0)
		{
			try
			{
				EditAppointmentWrapper.BuildApptRecFromStruct(appt, null).Delete((Rallato.Persist.Common.IConnection)null);
				result = 1;
			}
			catch (Exception e)
			{
				Console.WriteLine("Error occured Deleting appointment" + e.Message);
				EditAppointmentWrapper.ShowFriendlyException(e, "Appointment Book");
			}
		}
		return result;
	}

	/// <summary>
	/// Fills the native APPT_REASON_INFO struct from the reason info built for appt, and returns 1
	/// on success.
	/// </summary>
	internal unsafe static int _BuildAppointmentReasonInfo(APPT_REC* appt, APPT_REASON_INFO* reasonstruct)
	{
		int result = 0;
		Rallato.Persist.Core.Connection connection = null;
		try
		{
			connection = Rallato.Persist.Core.Manager.GetNewConnection();
			connection.Open();
			Rallato.PORep.ResultSetOnly.ApptReasonInfo apptReasonInfo = Rallato.PORep.AppointmentRecord.BuildReasonInfo(EditAppointmentWrapper.BuildApptRecFromStruct(appt, (Rallato.Persist.Common.IConnection)connection), connection);
			IntPtr reasonPtr = Marshal.StringToHGlobalAnsi(apptReasonInfo.ApptReason);
			// The reason text goes into bytes 0 to 60 of the native struct, 61 bytes including the
			// terminator.
			strncpy_s((sbyte*)reasonstruct, 61u, (sbyte*)reasonPtr.ToPointer(), 61u);
			Marshal.FreeHGlobal(reasonPtr);
			// The other fields are written at fixed offsets: the length as a short at 61, the
			// amount at 63, the type byte at 67, 18 pattern bytes at 68 to 85, and five ints at
			// 86, 90, 94, 98 and 102. Any change to the native struct layout means changing these
			// numbers.
			byte* reasonBytes = (byte*)reasonstruct;
			*(short*)(reasonBytes + 61) = (short)apptReasonInfo.ApptLength;
			*(int*)(reasonBytes + 63) = apptReasonInfo.ApptAmount;
			*(reasonBytes + 67) = (byte)apptReasonInfo.ApptType;
			*(int*)(reasonBytes + 86) = apptReasonInfo.ApptCC1;
			*(int*)(reasonBytes + 90) = apptReasonInfo.ApptCC2;
			*(int*)(reasonBytes + 94) = apptReasonInfo.ApptCC3;
			*(int*)(reasonBytes + 98) = apptReasonInfo.ApptCC4;
			*(int*)(reasonBytes + 102) = apptReasonInfo.ApptCC5;
			int index = 0;
			// Copies exactly 18 pattern entries, each cut to a byte. An ApptPattern shorter than
			// 18 throws, and the catch turns that into a message and a result of 0.
			while (index < 18)
			{
				*(reasonBytes + index + 68) = (byte)apptReasonInfo.ApptPattern[index];
				index++;
			}
			result = 1;
		}
		catch (Exception e)
		{
			EditAppointmentWrapper.ShowFriendlyException(e, "Appointment Book");
		}
		finally
		{
			if (connection != null && connection.IsConnectionOpen())
			{
				connection.Close();
			}
		}
		return result;
	}

	internal unsafe static int _ValidateEventRSC(sbyte *startTime, sbyte *endTime, int startDate, int endDate, int selectedOpIDListPtr, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bAllDayChecked, byte bCheckedDays, int oldEventID, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bPerfectEnabled, int unavailableoplistptr, int unavailablelistsize, int unavailcount)
	{
		// Times are turned into five-minute slot numbers: the first byte times 12 plus the second
		// byte divided by 5. Bytes 9 and 30 give 108 + 6 = 114, and 9 and 34 also give 114 through
		// integer division.
		int startSlot = startTime[1] / 5 + startTime[0] * 12;
		int endSlot = endTime[1] / 5 + endTime[0] * 12;
		// selectedOpIDListPtr is an int holding the address of a zero-terminated list, which is
		// read as a C string.
		string selectedOpIds = new string((sbyte*)selectedOpIDListPtr);
		return new EditAppointmentWrapper().ValidateEventRsc(startSlot, endSlot, startDate, endDate, selectedOpIds, bAllDayChecked, bCheckedDays, bPerfectEnabled, oldEventID, unavailableoplistptr, unavailablelistsize, unavailcount);
	}

	internal static int NETW_AreDeprecatedCodesUsedInAppointmentReasons()
	{
		if (Rallato.PORep.Misc.DefAppointmentReasonRecord.AreDeprecatedCodesUsedInAppointmentReasons())
		{
			return 1;
		}
		return 0;
	}

	internal static void LaunchAutoTask()
	{
		Rallato.Shared.Nondb.RallatoLauncherFuncs.LaunchPelneroApp(Rallato.Common.EPelneroModule.AUTOTASK, null);
	}

	internal unsafe static int LaunchCompleteAppointmentProcedures(int apptId, sbyte *szJson)
	{
		string json = new string(szJson);
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CompleteApptRecProcedures(apptId, json))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Parses recordCount native PROCEDURE records into containers and creates them as one batch
	/// with the referral id. Returns 1 when the batch is created.
	/// </summary>
	internal unsafe static int CreateNewProcedures(void* recordsToSave, int recordCount, int referralIdNumType, sbyte *szReferralIdNumber)
	{
		Console.WriteLine("[T]CreateNewProcedures called to generate procedures");
		int result = 0;
		// Returns 0 without reading anything when recordCount is zero or negative.
		if (recordCount > 0)
		{
			List<Rallato.POAssist.Progress.Items.ProcedureContainer> list = new List<Rallato.POAssist.Progress.Items.ProcedureContainer>();
			int created = 0;
			if (0 < recordCount)
			{
				int remaining = recordCount;
				void* ptr = recordsToSave;
				do
				{
					PROCEDURE* procedureRecord = (PROCEDURE*)ptr;
					// Native records sit 186 bytes apart, so the pointer moves by that stride. The
					// int at offset 13 goes to ParseProcedureRecord as the second argument, the
					// slot SetTxComplete fills with patientId.
					ptr = (void*)((byte*)ptr + 186);
					Rallato.POAssist.Progress.Items.ProcedureContainer procedureContainer = ProcedureCompleteHelperWrapper.ParseProcedureRecord(procedureRecord, *(int*)((byte*)procedureRecord + 13));
					procedureContainer.OverrideProcedureFlag = true;
					list.Add(procedureContainer);
					remaining--;
				}
				while (remaining > 0);
			}
			string idNumber = new string(szReferralIdNumber);
			// The whole list is created in one call with the referral id type and number; the
			// call's true result sets the return to 1.
			if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CreateProcedures(list, referralIdNumType, idNumber))
			{
				created = 1;
			}
			result = created;
		}
		return result;
	}

	internal unsafe static int SetTxComplete(PROCEDURE* procedureRecord, int patientId)
	{
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.SetTxComplete(ProcedureCompleteHelperWrapper.ParseProcedureRecord(procedureRecord, patientId)))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// The patient argument again comes from offset 13. Any nonzero overrideProcFlag becomes true.
	/// </summary>
	internal unsafe static int UpdateExistingProcedure(PROCEDURE* pProcedure, int overrideProcFlag)
	{
		Rallato.POAssist.Progress.Items.ProcedureContainer procedureContainer = ProcedureCompleteHelperWrapper.ParseProcedureRecord(pProcedure, *(int*)((byte*)pProcedure + 13));
		byte overrideFlag;
		if (overrideProcFlag == 0)
			overrideFlag = 0;
		else
			overrideFlag = 1;
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.UpdateProcedure(procedureContainer, overrideFlag != 0))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Any nonzero byQuery becomes true, and the delete's result maps to 1 or 0.
	/// </summary>
	internal static int DeleteProcedure(int procedureId, int byQuery)
	{
		byte queryFlag;
		if (byQuery == 0)
			queryFlag = 0;
		else
			queryFlag = 1;
		if (Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.DeleteProcedure(procedureId, queryFlag != 0))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Loads one procedure per id through con, keeping the order of the ids. numOfIds 0 gives an
	/// empty array, and a negative count throws OverflowException when the array is created.
	/// </summary>
	internal unsafe static Rallato.POAssist.Progress.Items.ProcedureContainer[] GetPlanArray(Rallato.Persist.Core.Connection con, int* txPlanProcIds, int numOfIds)
	{
		Rallato.POAssist.Progress.Items.ProcedureContainer[] array = new Rallato.POAssist.Progress.Items.ProcedureContainer[numOfIds];
		int index = 0;
		if (0 < numOfIds)
		{
			do
			{
				Rallato.POAssist.DTOObjects.ProcedureContainerDTO procedureContainerDTO = new Rallato.POAssist.DTOObjects.ProcedureContainerDTO(con, txPlanProcIds[index]);
				array[index] = procedureContainerDTO.BOInstance;
				index++;
			}
			while (index < numOfIds);
		}
		return array;
	}

	internal static Rallato.POAssist.Patient GetPatientForProcs(Rallato.POAssist.Progress.Items.ProcedureContainer procContainer)
	{
		return new Rallato.POAssist.Patient(procContainer.PatientId);
	}

	/// <summary>
	/// Completes the given treatment-planned procedures on one connection and returns 1 on commit,
	/// 0 otherwise.
	/// </summary>
	internal unsafe static int SetTreatmentPlanProcsComplete(int* txPlanProcIds, int numOfIds)
	{
		int index = 0;
		bool completed = false;
		Rallato.Persist.Core.Connection newConnection = Rallato.Persist.Core.Manager.GetNewConnection();
		try
		{
			newConnection.Open(true);
			Rallato.POAssist.Progress.Items.ProcedureContainer[] plans = GetPlanArray(newConnection, txPlanProcIds, numOfIds);
			// The patient comes from the first procedure only, so all ids are expected to belong
			// to one patient. With numOfIds 0 this index throws, the catch rolls back and the
			// method returns 0.
			Rallato.POAssist.Patient procPatient = GetPatientForProcs(plans[0]);
			index = 0;
			// Each procedure's TpDate takes its current Date before completion.
			while (index < numOfIds)
			{
				plans[index].TpDate = plans[index].Date;
				index++;
			}
			Rallato.Shared.UIPOAssist.ProcedureUILogicUnitOfWork.CompleteProcedures(plans, procPatient);
			// Commit follows CompleteProcedures. Any exception rolls back instead, and the finally
			// closes the connection on both paths.
			newConnection.Commit();
			completed = true;
		}
		catch (Exception ex)
		{
			Console.WriteLine("Error setting treatment planned procedures complete: " + ex.Message);
			newConnection.Rollback();
		}
		finally
		{
			newConnection.Close();
		}
		byte resultFlag;
		if (completed)
			resultFlag = 1;
		else
			resultFlag = 0;
		return (int)resultFlag;
	}

	/// <summary>
	/// Unlike the other STA launchers, this one does not wait for the new thread, so it may return
	/// while the form is still open.
	/// </summary>
	internal unsafe static void _ShowHelpAboutForm(sbyte *serialno)
	{
		string serialNumber = new string(serialno);
		Thread thread = default(Thread);
		HelpAboutFormWrap helpAboutFormWrap = new HelpAboutFormWrap(serialNumber);
		if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
		{
			thread = new Thread(helpAboutFormWrap.ShowHelpAboutForm);
			thread.ApartmentState = ApartmentState.STA;
			thread.Start();
		}
		else
		{
			helpAboutFormWrap.ShowHelpAboutForm();
		}
	}

	internal static void _ShowHelpAboutDocForm()
	{
		new HelpAboutFormWrap(null).ShowHelpAboutDocForm();
	}

	/// <summary>
	/// Only PDF, XLS and XLSX are printed; any other type returns 0 without touching the file. The
	/// cast keeps the numeric value, so the native and managed enums must use the same numbers for
	/// these three members.
	/// </summary>
	internal unsafe static int _DoPrintOfficeDocument(EDOCUMENTFORMAT documentType, sbyte *documentFilename)
	{
		Rallato.Common.Documents.EDocumentFormat documentFormat;
		switch (documentType)
		{
		case EDOCUMENTFORMAT.EDT_PDF:
		case EDOCUMENTFORMAT.EDT_XLS:
		case EDOCUMENTFORMAT.EDT_XLSX:
			documentFormat = (Rallato.Common.Documents.EDocumentFormat)(int)documentType;
			break;
		default:
			return 0;
		}
		PrintOfficeDocument printOfficeDocument = new PrintOfficeDocument();
		string filePath = new string(documentFilename);
		return printOfficeDocument.Print(documentFormat, filePath);
	}

	internal static int StartupServer()
	{
		return new ServerStartupWrapper().StartupServer();
	}

	internal static int ShowExportWarning()
	{
		new ShowExportWarningWrap().ShowExportWarning();
		return 0;
	}

	/// <summary>
	/// Downloads a URL to saveFileName, resuming after read timeouts up to nMaxRetryCnt times.
	/// Returns true only when a download succeeds and the file exists.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NETWRAP_Web_DownloadFile(sbyte *downloadURL, sbyte *saveFileName, int nMaxRetryCnt)
	{
		byte hasUrl;
		if (downloadURL != null && *downloadURL != 0)
			hasUrl = 1;
		else
			hasUrl = 0;
		Debug.Assert(hasUrl != 0, "Download URL was not supplied");
		byte hasFileName;
		if (saveFileName != null && *saveFileName != 0)
			hasFileName = 1;
		else
			hasFileName = 0;
		Debug.Assert(hasFileName != 0, "SaveFile location was not provided");
		bool result = false;
		Chilkat.Http http = new Chilkat.Http();
		// The download runs only after UnlockComponent succeeds; otherwise false is returned
		// without any request.
		if (http != null && http.UnlockComponent("CHILKAT_UNLOCK_CODE"))
		{
			http.VerboseLogging = true;
			bool downloaded = false;
			string uriString = new string(downloadURL);
			string filePath = new string(saveFileName);
			downloaded = http.Download(uriString, filePath);
			if (!downloaded)
			{
				// Resumes are tried only while retries remain and the last status is neither 404
				// nor 407. Each resume uses up one retry, so nMaxRetryCnt 3 allows at most three
				// resumes.
				while (nMaxRetryCnt > 0 && http.LastStatus != 404 && http.LastStatus != 407)
				{
					// Only an error text that shows a successful connect followed by a timeout
					// reading the response body leads to a resume.
					if (http.LastErrorText.Contains("connect successful") && http.LastErrorText.Contains("Reading response body") && http.LastErrorText.Contains("Timeout waiting to read"))
					{
						downloaded = http.ResumeDownload(uriString, filePath);
						nMaxRetryCnt = nMaxRetryCnt - 1;
						if (downloaded)
						{
							break;
						}
					}
					else
					{
						// Any other error prints the status as three digits and ends the retries:
						// 500 prints (Error 500) and 5 prints (Error 005).
						Console.WriteLine(string.Format("(Error {0:000})", http.LastStatus));
						break;
					}
				}
			}
			// Success also needs the file to exist at filePath after the download.
			if (downloaded)
			{
				result = File.Exists(filePath);
			}
		}
		return result;
	}

	internal static void LaunchCdtUpdateNotificationForm()
	{
		Rallato.Shared.Forms.CdtUpdateNotificationDialog.Launch();
	}

	/// <summary>
	/// On acceptance, copies the selected payment and adjustment values into the caller's arrays
	/// and sets the check-detail flag, then returns 1. Returns 0 with nothing written when the
	/// dialog is declined.
	/// </summary>
	internal unsafe static int NETW_LaunchDaySheetSelectPaymentAdjustmentTypeDialog(HWND__* hWnd, sbyte *payments, int nPaymentsSize, sbyte *adjustments, int nAdjustmentsSize, int *bIsCheckDetailIncluded)
	{
		Rallato.Shared.Forms.SelectPaymentAdjustmentTypesResult selections = null;
		if (Rallato.Shared.Forms.DaySheetSelectPaymentAdjustmentTypesDialog.Launch((IntPtr)(void*)hWnd, ref selections))
		{
			int paymentCount = selections.SelectedPayments.Count;
			int adjustmentCount = selections.SelectedAdjustments.Count;
			IntPtr paymentsPtr = new IntPtr((void *)payments);
			// Marshal.Copy counts elements, not bytes, and copies at most the buffer size. With 5
			// payments selected and nPaymentsSize 3, only the first 3 are written, and the caller
			// gets no count back.
			Marshal.Copy(selections.SelectedPayments.ToArray(), 0, paymentsPtr, Math.Min(paymentCount, nPaymentsSize));
			IntPtr adjustmentsPtr = new IntPtr((void *)adjustments);
			Marshal.Copy(selections.SelectedAdjustments.ToArray(), 0, adjustmentsPtr, Math.Min(adjustmentCount, nAdjustmentsSize));
			*bIsCheckDetailIncluded = (selections.IsCheckDetailIncluded ? 1 : 0);
			return 1;
		}
		return 0;
	}

	internal unsafe static int NETW_LaunchDxPortExportSetupDialog(HWND__* hWnd)
	{
		if (Rallato.Shared.Forms.DxPortSetupDialog.Launch((IntPtr)(void*)hWnd))
		{
			return 1;
		}
		return 0;
	}

	internal static int _LaunchClaimOptionsDialog(int flags, int flavor, short claimFormat)
	{
		return Rallato.Shared.Forms.Insurance.ClaimOptionsForm.Launch(flags, flavor, claimFormat);
	}

	internal static int LaunchBatchPaymentDialog()
	{
		if (Rallato.AccountAPI.Payments.Forms.BatchPaymentForm.LaunchBatchPaymentForm() == DialogResult.OK)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// parameters is cast to the dialog options enum by numeric value, and the dialog's true result
	/// maps to 1.
	/// </summary>
	internal unsafe static int NETW_LaunchAssignAdjustmentsTypesDialog(HWND__* hWnd, sbyte *szNote, byte parameters)
	{
		IntPtr intPtr = new IntPtr((void*)hWnd);
		if (Rallato.Shared.Forms.AssignAdjustmentsDialog.Launch(intPtr, new string(szNote), (Rallato.Shared.Forms.AssignAdjustmentsDialogOptions)parameters))
		{
			return 1;
		}
		return 0;
	}

	internal static int LaunchMedAlertsEditorDlg(int patId)
	{
		return Rallato.Shared.Forms.MedAlertsEditor.Launch(patId);
	}

	/// <summary>
	/// The static IsCalledViaWrapper flag is set before Launch so the dialog sees it; only
	/// isCalledViaWrapper equal to 1 sets it to true.
	/// </summary>
	internal static int LaunchMergeMedAlertsDlg(int isCalledViaWrapper)
	{
		byte calledViaWrapper;
		if (isCalledViaWrapper == 1)
			calledViaWrapper = 1;
		else
			calledViaWrapper = 0;
		Rallato.Shared.Forms.MergeMedAlertDlg.IsCalledViaWrapper = (calledViaWrapper != 0);
		return Rallato.Shared.Forms.MergeMedAlertDlg.Launch();
	}

	/// <summary>
	/// The URL built from the JSON text is copied into urlString with strncpy, limited to urlSize
	/// bytes, and the ANSI copy is then freed.
	/// </summary>
	internal unsafe static void _GenerateMyVoiceURL(sbyte* urlString, int urlSize, sbyte* szJSONText)
	{
		string jsonString = new string(szJSONText);
		string url = Rallato.Shared.MVSingleSignOn.CreateURL(jsonString);
		sbyte* ptr = (sbyte*)(void*)Marshal.StringToHGlobalAnsi(url);
		strncpy(urlString, ptr, (uint)urlSize);
		Marshal.FreeHGlobal((IntPtr)(void*)ptr);
	}

	internal unsafe static void _LaunchFeeScheduleMaintDialog(HWND__* hWnd)
	{
		new FeeScheduleDlgWrap().LaunchFeeScheduleMaintDlg(hWnd);
	}

	internal unsafe static void _LaunchFeeScheduleSetupDialog(HWND__* hWnd)
	{
		new FeeScheduleDlgWrap().LaunchFeeScheduleSetupDlg(hWnd);
	}

	internal static void ManageUserPermissions()
	{
		Rallato.Security.Management.SecurityManagementController.Make().ManageUserSecurityPermissions();
	}

	internal static int _LaunchPostDatedCheques(int PatientId)
	{
		return new PostDatedChequesLaunchWrap().LaunchPostDatedCheques(PatientId);
	}

	internal unsafe static void _ShowBatchInsurancePaymentsDialog(HINSTANCE__* hInst, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bInitForElectronic)
	{
		ShowBatchInsurancePaymentsWrapper showBatchInsurancePaymentsWrapper = new ShowBatchInsurancePaymentsWrapper();
		IntPtr intPtr = new IntPtr((void*)hInst);
		showBatchInsurancePaymentsWrapper.ShowDialog(intPtr, bInitForElectronic);
	}

	internal static int _SendEClaims(int claimTypeSelection)
	{
		return new ProcessEClaimsWrapper().SendEClaims(claimTypeSelection);
	}

	internal static int _SendEClaimForComparison(int claimId)
	{
		return new ProcessEClaimsWrapper().SendEClaimForComparison(claimId);
	}

	internal unsafe static int _SaveClaimStatusNoteAndLinkForThreading(int claimid, int claimStatusType, sbyte *claimStatusNote)
	{
		string statusNote = new string(claimStatusNote);
		return new SaveClaimStatusNoteAndLinkWrapper().SaveClaimStatusNoteAndLinkForThreading(claimid, claimStatusType, statusNote);
	}

	internal unsafe static int _SaveClaimStatusNoteAndLink(int claimid, int claimStatusType, sbyte *claimStatusNote)
	{
		string statusNote = new string(claimStatusNote);
		return new SaveClaimStatusNoteAndLinkWrapper().SaveClaimStatusNoteAndLink(claimid, claimStatusType, statusNote);
	}

	/// <summary>
	/// isPartialPaid is passed to the wrapper as an int, not turned into a flag.
	/// </summary>
	internal static int _SavePartialPaidStatusChange(int claimid, int isPartialPaid)
	{
		return new SaveClaimStatusNoteAndLinkWrapper().SavePartialPaidStatusChange(claimid, isPartialPaid);
	}

	internal unsafe static int _SaveClaimPaymentStatusWithUserEnteredNote(int claimid, int isPartialPaid, sbyte *userNote)
	{
		string userEnteredNote = new string(userNote);
		return new SaveClaimStatusNoteAndLinkWrapper().SaveClaimPaymentStatusWithUserNote(claimid, isPartialPaid, userEnteredNote);
	}

	internal static void LaunchInsuranceBenefitsCoverage_Patient(int patId, int insPosition, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isDental, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isEditMode, int defaultPage)
	{
		new LaunchDentalInsuranceBenefitsCoverageFormWrap().LaunchDentalInsuranceBenefitsCoverageForm(patId, insPosition, isDental, isEditMode, defaultPage);
	}

	internal static void LaunchInsuranceBenefitsCoverage_CarrierClaim(int carrierId, int claimId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isEditMode)
	{
		new LaunchDentalInsuranceBenefitsCoverageFormWrap().LaunchDentalInsuranceBenefitsCoverageFormWithoutPatient(carrierId, claimId, isEditMode);
	}

	/// <summary>
	/// Visual styles are enabled before the claim detail form is created. LaunchClaimStatusList and
	/// LaunchEditDefaultCoverageTable below do the same.
	/// </summary>
	internal static void LaunchClaimDetailForm(int claimId, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool isEditMode)
	{
		Application.EnableVisualStyles();
		Pelnero.Common.Main.Insurance.InsuranceMain.CallClaimDetail(claimId, isEditMode);
	}

	internal static void LaunchClaimStatusList(int claimId)
	{
		Application.EnableVisualStyles();
		Pelnero.Common.Main.Insurance.InsuranceMain.CallClaimStatusList(claimId);
	}

	internal static void LaunchEditDefaultCoverageTable(int coverageTableId)
	{
		Application.EnableVisualStyles();
		Pelnero.Common.Main.Insurance.InsuranceMain.CallEditDefaultCoverageTable(coverageTableId);
	}

	internal static int GetInsuranceAlertDetails(int patId, int insPosition)
	{
		return new LaunchDentalInsuranceBenefitsCoverageFormWrap().GetInsuranceAlertDetails(patId, insPosition);
	}

	/// <summary>
	/// month goes to the purge manager unchanged, and its bool result is returned as one byte.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool ResetInsBenefitForMonth(int month)
	{
		return new Rallato.AccountAPI.Insurance_Benifits.Managers.PurgeInsBenefitsManager().PurgeForSpecificMonth(month);
	}

	[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
	internal static bool ResetInsBenefitForCarrier(int carrierId)
	{
		return new Rallato.AccountAPI.Insurance_Benifits.Managers.PurgeInsBenefitsManager().PurgeForSpecificPlan(carrierId);
	}

	internal static void InitializeIocContainerClaimsApi()
	{
		Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
	}
}
