/*
 * Turns a batch of claim and attachment ids into one ClaimApiDto, reading every value through DAOs
 * over a single connection that Execute opens, keeps in a field and closes at the end. Execute
 * clears cached DAO data, shows a progress pacifier and, for each entry, builds either a full
 * PelneroClaimDto through BuildClaimDto or an AttachmentOnlyDto. BuildClaimDto runs a fixed
 * sequence of Build steps, each filling part of the claim dto. Later steps read dto fields or DAO
 * state that earlier steps set, so that order matters. An exception inside one claim is logged,
 * and that claim's partly filled dto is still returned.
 */
using ClaimsApi.Dao;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using ClaimsApi.Dto_Interfaces;
using ClaimsApi.Interface;
using ClaimsApi.Interfaces;
using ClaimsApi.Business_Interfaces;
using Rallato.AttachmentAPI.Business;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Mouth;
using Rallato.Common.Patient;
using Rallato.Common.Referral;
using Rallato.Common.Documents;
using Rallato.Persist.Common;
using Rallato.PORep.Claims;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Shared.Interfaces;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.WinInvoke;
using ClaimsApi.Business;
using System.Drawing;
using Rallato.PORep.Referral;
using System.IO;
using Rallato.PORep.Practice;

namespace ClaimsApi.Business;

    /// <summary>
    /// Every builder below reads the connection field that Execute assigns and opens, so these
    /// private methods only work while an Execute call is running.
    /// </summary>
    public class FillClaimDtoUseCase : IFillClaimDtoUseCase
    {
        /// <summary>
        /// Receives the attachment-count info line and the errors caught in GetBase64Image and
        /// BuildClaimDto.
        /// </summary>
        Brivino.Logging.ILog log = Brivino.Logging.Logging.MakeLogger<FillClaimDtoUseCase>();

        /// <summary>
        /// Passed as the insurance company id to GetRefID when the carrier-specific "1G" reference
        /// of a provider is empty, giving a second lookup for Upin.
        /// </summary>
        private const int RSC_PROVIDER_USE_BLUECROSS = 0;
        /// <summary>
        /// BuildClaimNotes cuts a note to noteMaxLength characters and splits it into lines of
        /// noteLineLength, so a claim carries at most 400 / 80 = 5 note lines.
        /// </summary>
        private const int noteMaxLength = 400;
        private const int noteLineLength = 80;

        /// <summary>
        /// Selects which specialty definition table LoadProviderSpecialtyString reads:
        /// ProviderSpecialtyDefType for billing, rendering and pay-to providers,
        /// ReferralSpecialtyDefType for the referring provider.
        /// </summary>
        private const byte ProviderSpecialtyDefType = 25;
        private const byte ReferralSpecialtyDefType = 28;

        /// <summary>
        /// Compared with claim.DiagnoticCodesType in GetCodeTypeString; only the SNODENT and ICD10
        /// values get their own qualifiers, and every other value takes the "BK"/"BF" pair.
        /// </summary>
        private const byte CLAIM_DIAGNOSTIC_CODES_TYPE_OTHER = 0;
        private const byte CLAIM_DIAGNOSTIC_CODES_TYPE_SNODENT = 1;
        private const byte CLAIM_DIAGNOSTIC_CODES_TYPE_ICD9 = 2;
        private const byte CLAIM_DIAGNOSTIC_CODES_TYPE_ICD10 = 3;

        /// <summary>
        /// Qualifiers written next to the phone number and the extension in
        /// BuildContactInformation.
        /// </summary>
        private const string CONTACT_TELEPHONE = "TE";
        private const string CONTACT_EXTENSION = "EX";
        /// <summary>
        /// Used both as IdCodeQualifier values in BuildProviderEntity and, for USE_SSN and USE_NPI,
        /// as reference-id keys passed to GetRefID.
        /// </summary>
        private const string USE_SSN = "34";
        private const string USE_TIN = "EI";
        private const string USE_NPI = "XX";

        /// <summary>
        /// Data access objects; each can be injected through the constructor and otherwise falls
        /// back to a concrete default there.
        /// </summary>
        private readonly IClaim2Dao claimDao;
        private readonly IConnectionDao connectionDao;
        private readonly IOverrideBillingProviderDao overrideBillingProviderDao;
        private readonly IProviderDao providerDao;
        private readonly ISubscriberDao otherSubscriberDao;
        private readonly IInsuredDao insuredDao;
        private readonly IPracticeDao practiceDao;
        private readonly IOtherClaimDataDao otherClaimDataDao;
        private readonly IAttachmentDao attachmentDao;
        private readonly IFeeScheduleDao feeScheduleDao;
        private readonly ITaxProcCodeIdsDao taxProcCodeIdsDao;
        private readonly IGenericPacifierDao genericPacifierDao;
        private readonly IInsPayorDao insPayorDao;
        /// <summary>
        /// Merges tax procedures into the claim before the lines are built and adjusts each line's
        /// fee in BuildProcedureList.
        /// </summary>
        private TaxClaimHelper taxHelper = new TaxClaimHelper();
        /// <summary>
        /// Set and opened by Execute and passed to every DAO call; it holds no connection before
        /// the first Execute call.
        /// </summary>
        private IConnection connection;
        /// <summary>
        /// medLogDao is stateful: LoadMedLogDao fills its properties for one procedure, and
        /// BuildMedicalFields and the helpers after it read those properties, so only the last
        /// loaded procedure's values are available.
        /// </summary>
        private IMedicalFacilityAddressDao medicalFacilityAddressDao;
        private IMedLogDao medLogDao;
        /// <summary>
        /// Maps area keys to two-character oral cavity codes. UR, UL, LL and LR give 10, 20, 30 and
        /// 40, the same values used in ToothQuadrantDesignationsCodes, which is what lets
        /// IsRangeInUpperArch and IsRangeInLowerArch compare the two tables. Sextant keys reuse
        /// quadrant or arch codes, for example "S1" gives "10" and "S2" gives "01".
        /// CreateAreaFromToothString matches ToothString against these keys exactly and
        /// case-sensitively.
        /// </summary>
        private Dictionary<string, string> OralCavityAreasAndDesignationsCodes = new Dictionary<string, string>()
        {
            {"UR", "10"}, {"UL", "20"}, {"LL", "30"}, {"LR", "40"},
            {"S1", "10"}, {"S2", "01"}, {"S3", "20"}, {"S4", "30"}, {"S5", "02"}, {"S6", "40"},
            {"UP", "01"}, {"LO", "02"}, {"MOUTH", "00"}
        };

        /// <summary>
        /// Quadrant code of each tooth value that a range can start or end on; Mouth and the
        /// primary entries listed map to "00". GetAreaFromRange and the arch checks use the
        /// indexer, so a range endpoint that is not a key throws KeyNotFoundException, which
        /// BuildClaimDto catches and logs. Example: a range between two primary entries has "00" at
        /// both ends, counts as one quadrant and yields "00".
        /// </summary>
        private Dictionary<ERallatoToothNumber, string> ToothQuadrantDesignationsCodes = new Dictionary<ERallatoToothNumber, string>()
        {
            {ERallatoToothNumber.Position1, "10"}, {ERallatoToothNumber.UpperRightSecondMolar, "10"}, {ERallatoToothNumber.UpperRightThirdMolar, "10"}, {ERallatoToothNumber.UpperRightFourthMolar, "10"},
            {ERallatoToothNumber.UpperRightCuspidBicuspid, "10"}, {ERallatoToothNumber.UpperRightFirstBicuspid, "10"}, {ERallatoToothNumber.UpperRightSecondBicuspid, "10"}, {ERallatoToothNumber.UpperRightThirdBicuspid, "10"},
            {ERallatoToothNumber.SuperNumeraryPQ1PositionA, "10"}, {ERallatoToothNumber.MaxRightLateral, "10"}, {ERallatoToothNumber.MaxRightCuspid, "10"}, {ERallatoToothNumber.MaxRightCuspidBicuspid, "10"},
            {ERallatoToothNumber.MaxRightFirstBicuspid, "10"}, {ERallatoToothNumber.UpperLeftFirstMolar, "20"}, {ERallatoToothNumber.UpperLeftSecondMolar, "20"}, {ERallatoToothNumber.UpperLeftThirdMolar, "20"},
            {ERallatoToothNumber.UpperLeftFourthMolar, "20"}, {ERallatoToothNumber.UpperLeftCuspidBicuspid, "20"}, {ERallatoToothNumber.UpperLeftFirstBicuspid, "20"}, {ERallatoToothNumber.UpperLeftSecondBicuspid, "20"},
            {ERallatoToothNumber.UpperLeftThirdBicuspid, "20"}, {ERallatoToothNumber.MaxLeftCentralSim, "20"}, {ERallatoToothNumber.MaxLeftLateral, "20"}, {ERallatoToothNumber.MaxLeftCuspid, "20"},
            {ERallatoToothNumber.MaxLeftCuspidBicuspid, "20"}, {ERallatoToothNumber.SuperNumeraryPQ1PositionJ, "20"}, {ERallatoToothNumber.LowerLeftFirstMolar, "30"}, {ERallatoToothNumber.LowerLeftSecondMolar, "30"},
            {ERallatoToothNumber.LowerLeftThirdMolar, "30"}, {ERallatoToothNumber.LowerLeftFourthMolar, "30"}, {ERallatoToothNumber.LowerLeftCuspidBicuspid, "30"}, {ERallatoToothNumber.LowerLeftFirstBicuspid, "30"},
            {ERallatoToothNumber.LowerLeftSecondBicuspid, "30"}, {ERallatoToothNumber.LowerLeftThirdBicuspid, "30"}, {ERallatoToothNumber.SuperNumeraryPQ1PositionK, "30"}, {ERallatoToothNumber.MandLeftLateral, "30"},
            {ERallatoToothNumber.MandLeftCuspid, "30"}, {ERallatoToothNumber.MandLeftCuspidBicuspid, "30"}, {ERallatoToothNumber.MandLeftFirstBicuspid, "30"}, {ERallatoToothNumber.LowerRightFirstMolar, "40"},
            {ERallatoToothNumber.LowerRightSecondMolar, "40"}, {ERallatoToothNumber.LowerRightThirdMolar, "40"}, {ERallatoToothNumber.LowerRightFourthMolar, "40"}, {ERallatoToothNumber.LowerRightCuspidBicuspid, "40"},
            {ERallatoToothNumber.LowerRightFirstBicuspid, "40"}, {ERallatoToothNumber.LowerRightSecondBicuspid, "40"}, {ERallatoToothNumber.LowerRightThirdBicuspid, "40"}, {ERallatoToothNumber.MandRightCentralSim, "40"},
            {ERallatoToothNumber.MandRightLateral, "40"}, {ERallatoToothNumber.MandRightCuspid, "40"}, {ERallatoToothNumber.MandRightCuspidBicuspid, "40"}, {ERallatoToothNumber.SuperNumeraryPQ1PositionT, "40"},
            {ERallatoToothNumber.Mouth, "00"}, {ERallatoToothNumber.PrimaryA, "00"}, {ERallatoToothNumber.Primary_B, "00"}, {ERallatoToothNumber.Primary_C, "00"},
            {ERallatoToothNumber.Primary_D, "00"}, {ERallatoToothNumber.Primary_E, "00"}, {ERallatoToothNumber.Primary_F, "00"}, {ERallatoToothNumber.Primary_G, "00"},
            {ERallatoToothNumber.Primary_H, "00"}, {ERallatoToothNumber.Primary_I, "00"}, {ERallatoToothNumber.PrimaryJ, "00"}, {ERallatoToothNumber.PrimaryK, "00"}
        };

        /// <summary>
        /// Every parameter is optional; a null argument is replaced by a new concrete DAO, so
        /// callers can inject only the DAOs they want to replace.
        /// </summary>
        public FillClaimDtoUseCase(IClaim2Dao claimDao = null,
            IOverrideBillingProviderDao overrideBillingProviderDao = null,
            IProviderDao providerDao = null,
            IPracticeDao practiceDao = null,
            ISubscriberDao otherSubscriberDao = null,
            IInsuredDao insuredDao = null,
            IOtherClaimDataDao otherClaimInfoDao = null,
            IAttachmentDao attachmentDao = null,
            IConnectionDao con = null,
            IInsPayorDao insPayorDao = null,
            IFeeScheduleDao feeScheduleDao = null,
            ITaxProcCodeIdsDao taxProcCodeIdsDao = null,
            IGenericPacifierDao genericPacifierDao = null,
            IMedicalFacilityAddressDao medicalFacilityAddressDao = null,
            IMedLogDao medLogDao = null)
        {
            // The null-coalescing defaults mean a partially injected constructor call still gets a
            // full set of DAOs.
            this.claimDao = claimDao ?? new Claim2Dao();
            this.connectionDao = con ?? new Pelnero.DataAccess.Faircom.ConnectionDao();
            this.overrideBillingProviderDao = overrideBillingProviderDao ?? new OverrideBillingProviderDao();
            this.providerDao = providerDao ?? new ProviderDao();
            this.practiceDao = practiceDao ?? new PracticeDao();
            this.otherSubscriberDao = otherSubscriberDao ?? new SubscriberDao();
            this.insuredDao = insuredDao ?? new InsuredDao();
            this.otherClaimDataDao = otherClaimInfoDao ?? new OtherClaimDataDao();
            this.attachmentDao = attachmentDao ?? new AttachmentDao();
            this.insPayorDao = insPayorDao ?? new InsPayorDao();
            this.feeScheduleDao = feeScheduleDao ?? new FeeScheduleDao();
            this.taxProcCodeIdsDao = taxProcCodeIdsDao ?? new TaxProcCodeIdsDao();
            this.genericPacifierDao = genericPacifierDao ?? new GenericPacifierDao();
            this.medicalFacilityAddressDao = medicalFacilityAddressDao ?? new MedicalFacilityAddressDao();
            this.medLogDao = medLogDao ?? new MedLogDao();
        }

        /// <summary>
        /// A null list returns an empty ClaimApiDto without opening a connection or showing the
        /// pacifier. A non-null empty list still opens the connection, loads the submission date,
        /// starts and ends the pacifier, and returns a dto with no claims.
        /// </summary>
        public ClaimApiDto Execute(List<IClaimAndAttachmentId> claimAndAttachmentIds)
        {
            ClaimApiDto claimApiDto = new ClaimApiDto();
            if (claimAndAttachmentIds == null)
            {
                return claimApiDto;
            }

            // Get is called on every Execute, and the result replaces the connection field that
            // all builders use.
            connection = connectionDao.Get();
            connection.Open();
            // The submission date is loaded once and shared by the whole batch rather than set per
            // claim.
            claimApiDto.SubmissionDate = claimDao.LoadPreSubmissionDate(connection);
            // Resets cached practice, provider, override billing, fee schedule and tax data before
            // any claim is built, so each batch reloads them over the new connection.
            ClearDaoData();
            // The handle is static and set only while it is zero, so the window active on the
            // first Execute call is the one that receives focus at the end of this and every later
            // call.
            if (activeWindowHandle == IntPtr.Zero)
            {
                activeWindowHandle = User32.GetActiveWindow();
            }
            string title1 = "Validating Claims, Please Wait...";
            IGenericPacifier genericPacifier = genericPacifierDao.GetIGenericPacifier("Validating eClaims", title1);
            int i = 0;
            genericPacifier.Start();
            // ClaimOnly and ClaimAndAttachment run the same code, and BuildClaimDto adds
            // attachments in both cases; ClaimAttachType is the only field that tells the two
            // apart. An entry with any other Type adds nothing but still advances the progress
            // count.
            foreach (IClaimAndAttachmentId claimAndAttachxmentId in claimAndAttachmentIds)
            {
                switch (claimAndAttachxmentId.Type)
                {
                    case EClaimAttachType.ClaimOnly:
                        PelneroClaimDto retVal = BuildClaimDto(claimAndAttachxmentId);
                        retVal.ClaimAttachType = claimAndAttachxmentId.Type;
                        claimApiDto.Claims.Add(retVal);
                        break;
                    case EClaimAttachType.ClaimAndAttachment:
                        PelneroClaimDto retValDc = BuildClaimDto(claimAndAttachxmentId);
                        retValDc.ClaimAttachType = claimAndAttachxmentId.Type;
                        claimApiDto.Claims.Add(retValDc);
                        break;
                    // Attachment-only entries use the numeric ClaimId as the submitter claim id,
                    // while BuildClaimDto uses the claim's GUID.
                    case EClaimAttachType.AttachmentOnly:
                        var attachmentOnlyDto = new AttachmentOnlyDto();
                        BuildAttachmentOnlyDto(claimAndAttachxmentId.ClaimId, attachmentOnlyDto);
                        claimApiDto.AttachmentOnly.Add(attachmentOnlyDto);
                        break;
                }
                i++;
                // Decimal division keeps the fraction that integer division would drop: with 3
                // entries the pacifier reports 33, 66 and 100 as each entry finishes.
                int percent = (int)((decimal)i / (decimal)claimAndAttachmentIds.Count * 100m);
                genericPacifier.ReportProgressPercentage(percent);
            }
            // Focus goes back to the remembered window after the pacifier closes, and the shared
            // connection is closed only after every entry is built.
            genericPacifier.End();
            User32.SetFocus(activeWindowHandle);
            connection.Close();

            return claimApiDto;
        }

        /// <summary>
        /// Fills an attachment-only dto: the claim id as a string plus the same attachment list
        /// that a full claim would carry.
        /// </summary>
        private void BuildAttachmentOnlyDto(int claimId, AttachmentOnlyDto attachmentOnlyDto)
        {
            attachmentOnlyDto.SubmitterClaimIdNumber = claimId.ToString();
            BuildAttachmentDto(claimId, attachmentOnlyDto.ClaimAttachments);
        }

        /// <summary>
        /// Replaces the contents of the given list with one dto per attachment loaded for the
        /// claim, counting electronic and non-electronic ones for the log line written at the end.
        /// </summary>
        private void BuildAttachmentDto(int claimId, List<ClaimAttachmentDto> attachments)
        {
            int electronicAttachmentCount = 0;
            int nonelectronicAttachmentCount = 0;
            // Clearing first means a list that already holds entries is rebuilt rather than
            // appended to.
            attachments.Clear();
            List<UploadAttachmentData> uploadAttachmentData = attachmentDao.LoadAttachments(claimId, connection);
            foreach (UploadAttachmentData attachment in uploadAttachmentData)
            {
                ClaimAttachmentDto attachmentDto = new ClaimAttachmentDto();
                // Falls back to "EB" when the attachment has no type or its type has no X12
                // identifier.
                attachmentDto.AttachmentTypeCd = attachment.AttachmentType?.X12Identifier ?? "EB";

                // Non-electronic attachments carry a transmission method code and the stored
                // control number and send no file name or image.
                if (!attachment.IsElectronic)
                {
                    nonelectronicAttachmentCount++;
                    // An enum value not listed here leaves AttachmentTransmissionCd at whatever
                    // the new dto holds by default.
                    switch (attachment.NonElectronicTransmissonCode)
                    {
                        case ENonElectronicTransmissonCode.AvailOnRequest:
                            attachmentDto.AttachmentTransmissionCd = "AA";
                            break;
                        case ENonElectronicTransmissonCode.BySnailMail:
                            attachmentDto.AttachmentTransmissionCd = "BM";
                            break;
                        case ENonElectronicTransmissonCode.ByEMail:
                            attachmentDto.AttachmentTransmissionCd = "EM";
                            break;
                        case ENonElectronicTransmissonCode.ByFax:
                            attachmentDto.AttachmentTransmissionCd = "FX";
                            break;
                    }
                    // Clearing FileName on the loaded object makes the file-name step below
                    // produce an empty string for every non-electronic attachment.
                    attachmentDto.AttachmentControlNbr = attachment.ControlNumber;
                    attachment.FileName = string.Empty;
                } else
                {
                    // Electronic attachments use the fixed "EL" code and send the attachment key
                    // as their control number.
                    electronicAttachmentCount++;
                    attachmentDto.AttachmentTransmissionCd = "EL";
                    attachmentDto.AttachmentControlNbr = attachment.AttachmentKey;
                }
               
                // Left maps to "LEFT", None and Normal to "NO"; Right and any other value fall
                // through to "RIGHT".
                switch (attachment.Orientation)
                {
                    case EImageOrientation.Left:
                        attachmentDto.ImageOrientation = "LEFT";
                        break;
                    case EImageOrientation.None:
                    case EImageOrientation.Normal:
                        attachmentDto.ImageOrientation = "NO";
                        break;
                    case EImageOrientation.Right:
                    default:
                        attachmentDto.ImageOrientation = "RIGHT";
                        break;
                }

                // Notes are capped at 2000 characters and an empty or null note becomes an empty
                // string, so Comment is never null; a 2500-character note keeps its first 2000
                // characters.
                if (!string.IsNullOrEmpty(attachment.Note))
                {
                    if (attachment.Note.Length > 2000)
                    {
                        attachmentDto.Comment = attachment.Note.Substring(0, 2000);
                    }
                    else
                    {
                        attachmentDto.Comment = attachment.Note;
                    }
                }
                else
                {
                    attachmentDto.Comment = string.Empty;
                }
                // File names longer than 50 characters keep their first 50; a null file name
                // passes through as null through the else branch.
                if (!string.IsNullOrEmpty(attachment.FileName) && attachment.FileName.Length > 50)
                {
                    attachmentDto.FileName = attachment.FileName.Substring(0, 50);
                }
                else
                {
                    attachmentDto.FileName = attachment.FileName;
                }
                // Only electronic attachments carry image data, and even then the value is null
                // when the image is missing or cannot be encoded.
                attachmentDto.ImageInBase64 = attachment.IsElectronic ? GetBase64Image(attachment.ElectronicImage) : null;
                attachments.Add(attachmentDto);
            }

            // Runs once per claim after the loop, with the counts of what was actually placed in
            // the list.
            LogAttachmentCount(claimId, electronicAttachmentCount, nonelectronicAttachmentCount, connection);
        }

        /// <summary>
        /// Makes an extra database query for the stored attachment total and logs it next to the
        /// two counts, for example "3 attachments in the DB. 2 electronic and 1 non-electronic were
        /// included", so logs show when the totals differ.
        /// </summary>
        private void LogAttachmentCount(int claimId, int electronicAttachmentCount, int nonelectronicAttachmentCount, IConnection connection)
        {
            var attachmentCountInDb = attachmentDao.GetAttachmentCount(claimId, connection);
            log.Info(string.Format("This claim has {0} attachments in the DB. ", attachmentCountInDb) +
                string.Format("{0} electronic and ", electronicAttachmentCount) +
                string.Format("{0} non-electronic were included in this electronic claim.", nonelectronicAttachmentCount));
        }

        /// <summary>
        /// Saves the image in its own RawFormat into a memory stream and returns the bytes as
        /// Base64. A null image gives null, and any exception while saving is logged and also gives
        /// null, so the claim is still built without image data.
        /// </summary>
        private string GetBase64Image(Image electronicImage)
        {
            try
            {

                if (electronicImage == null)
                {
                    return null;
                }
                using (MemoryStream memory = new MemoryStream())
                {
                    // Writing with RawFormat keeps the encoding the image was loaded with instead
                    // of converting it.
                    electronicImage.Save(memory, electronicImage.RawFormat);
                    return Convert.ToBase64String(memory.ToArray());
                }
            }
            catch (Exception e)
            {
                log.Error($"Exception in Creating Attachment Image: ", e);
            }
            return null;
        }

        /// <summary>
        /// Builds one claim dto. The step order carries dependencies: BuildClaimType sets
        /// ReportName and ClaimInsType used by the tax merge, the fee schedule and the facility
        /// lookup; BuildPayerDTO sets Payer, which BuildProcedureList and BuildContractInfo read;
        /// BuildFacilityCodeValue must precede BuildProcedureList, which passes FacilityCodeValue
        /// to every line; the providers must exist before the service facility step; and totals
        /// need the finished lines.
        /// </summary>
        private PelneroClaimDto BuildClaimDto(IClaimAndAttachmentId claimAndAttachId)
        {
            PelneroClaimDto retVal = new PelneroClaimDto();
            // Any exception stops the remaining steps; the catch below only logs, so the caller
            // still adds a partly filled dto to the batch.
            try
            {
                IClaim claim = claimDao.Load(claimAndAttachId.ClaimId, connection);
                ClmInfoRecord claimInfo = claimDao.LoadClaimInfo(claim.ClaimInfoId, connection);
                // Runs first because it sets dto fields that the following steps read.
                BuildClaimType(claim, claimAndAttachId.ReportName, retVal);
                // Receives retVal.ReportName, which is only set by the BuildClaimType call above.
                taxHelper.CombineTaxProcedures(claim, retVal.ReportName);
                BuildSubmitterClaimIdNumber(claim.ClaimGUID, retVal);
                // Payer must be set here: BuildProcedureList uses its PayerId for required
                // attachments and BuildContractInfo reads dto.Payer.
                BuildPayerDTO(claim, retVal);
                BuildBillingProvider(claim, claim.Insurance.CarrierId, retVal);
                // Sets dto.FacilityCodeValue, which BuildProcedureList passes to each line so
                // medical lines can compare it with their own service place.
                BuildFacilityCodeValue(claimInfo.PlaceOfTreat, claimInfo.OtherPlaceOfService, retVal);
                BuildRenderingProvider(claim.ClaimRenderingProvider, claim.IsDental, claim.Insurance.CarrierId, retVal);
                BuildPatient(claim, retVal);
                // Produces the service lines that BuildTotalValues sums on the next line.
                BuildProcedureList(claim, claimInfo, retVal);
                BuildTotalValues(claim, retVal);

                BuildPayToProvider(claim.ClaimPayToProvider, claim.ClaimBillingProvider, claim.IsDental, claim.Insurance.CarrierId, retVal);
                BuildReferringProviders(claimInfo, retVal);
                BuildServiceFacilityInformation(claim, claimInfo, retVal);
                BuildIsPredeterminationOfBenefits(claim.ClaimType, retVal);
                BuildServiceDate(claim.ClaimType, claim.DateCreated, retVal);
                // Attachments are loaded by the loaded claim's ClaimID, while notes below use the
                // id from the request.
                BuildAttachmentDto(claim.ClaimID, retVal.ClaimAttachments);
                // Fills the shared otherClaimDataDao, whose TotalReceived BuildOtherSubscribers
                // reads on the next line, so these two calls must stay in this order.
                BuildOtherClaimDataDao(claimDao, claim, retVal, connection);
                BuildOtherSubscribers(claim, claimInfo.RemainingPatientLiability, claimInfo.COBNonCovered, retVal);
                BuildClaimNotes(claimAndAttachId.ClaimId, retVal);
                BuildOriginalReferenceNumber(claim.ReSentDate, claim.VoidedDate, claimInfo.AuthNum, retVal);
                BuildReferralNbr(claimInfo.ReferralId, retVal);
                BuildPriorAuthNbr(claim.InsType, claimInfo, retVal);
                BuildClaimTypeCode(claim.ReSentDate, claim.VoidedDate, retVal);
                BuildSignatureOnFileCd(claim.ClaimProviderSignatureOnFile, retVal);
                BuildSignatureOnFileAssignmentOfBenefits(claim.SignatureOnFile_AssignmentOfBenefits, retVal);
                BuildSignatureOnFileReleaseOfInformation(claim.SignatureOnFile_ReleaseOfInformation, retVal);
                BuildOrtho(claimInfo.IsOrtho, claim.DateCreated, claimInfo.OrthoDate, claimInfo.OrthoMonthsRemaining, retVal);
                BuildClaimAppliancePlacementDate(claimInfo.OrthoDate, retVal);
                BuildListOfMissingTeethStatuses(claim.PatientId, retVal);
                BuildContractInfo(claim.ClaimID, claim.IsDental, claimInfo, retVal);
                BuildPatientPaidAmount(claimInfo.ClaimInfId, claimInfo.PatientAmountPaid, retVal);
                BuildAccidentInfo(claim.ClaimID, claimInfo, claim.PatientId, retVal);
                BuildDiagnosisCodes(claim, retVal);
                BuildMedicalHospitalizationDates(claim.IsDental, claimInfo, retVal);
                BuildSpecialProgramCd(claimInfo, retVal);
                BuildMedicareAssignCd(claim.IsDental, claim.SignatureOnFile_AssignmentOfBenefits, claim.Insurance.ClaimOptions, retVal);
                BuildAccidentCountry(retVal);
                BuildDelayReason(retVal);
                BuildServiceAuthExceptionCd(retVal);
            }
            catch (Exception ex)
            {
                // The claim id in the message identifies which claim of the batch failed, since
                // processing continues with the next entry.
                log.Error(string.Format("Exception in Building Claims. ClaimId: {0}", claimAndAttachId.ClaimId), ex);
            }
            return retVal;
        }

        /// <summary>
        /// Loads the other-claim values into the otherClaimDataDao field and copies them into a new
        /// OtherClaimDataDto; the DAO keeps the values afterwards for later steps of the same
        /// claim.
        /// </summary>
        private void BuildOtherClaimDataDao(IClaim2Dao claim2Dao, IClaim claim, PelneroClaimDto retVal, IConnection connection)
        {
            otherClaimDataDao.BuildOtherClaimInfoDto(claim2Dao, claim, connection);
            OtherClaimDataDto m = new OtherClaimDataDto();
            m.CopyFromDao(otherClaimDataDao);
            retVal.OtherClaimDataDto = m;
        }

        /// <summary>
        /// ServiceAuthExceptionCd, DelayReasonCd and AccidentCountry are set to null for every
        /// claim by these three methods.
        /// </summary>
        private void BuildServiceAuthExceptionCd(IPelneroClaimDto dto)
        {
            dto.ServiceAuthExceptionCd = null;
        }

        private void BuildDelayReason(IPelneroClaimDto dto)
        {
            dto.DelayReasonCd = null;
        }
        private void BuildAccidentCountry(IPelneroClaimDto dto)
        {
            dto.AccidentCountry = null;
        }

        /// <summary>
        /// Dental claims take the code from a bit test on Insurance.ClaimOptions: the int is
        /// widened to long for the &amp; with the long literal, and any set bit shared with that
        /// mask gives "A", none gives "C". Medical claims use the assignment-of-benefits signature
        /// flag instead.
        /// </summary>
        private void BuildMedicareAssignCd(bool isDental, bool assignmentOfBenefits, int claimOptions, IPelneroClaimDto dto)
        {
            if (isDental)
            {
                dto.MedicareAssignCd = (claimOptions & 1000000000000) != 0 ? "A" : "C";
            }
            else
            {
                dto.MedicareAssignCd = assignmentOfBenefits ? "A" : "C";
            }
        }

        /// <summary>
        /// An unset date gives an empty string here, whereas BuildProcedure gives null for the same
        /// case on each line.
        /// </summary>
        private void BuildClaimAppliancePlacementDate(DateTime orthoDate, IPelneroClaimDto dto)
        {
            dto.ClaimAppliancePlacementDate = orthoDate > DateTime.MinValue ? orthoDate.ToString("yyyyMMdd") : string.Empty;
        }

        /// <summary>
        /// Non-ortho claims report zero for both counts; ortho claims derive the total from the
        /// dates and copy the remaining months unchanged.
        /// </summary>
        private void BuildOrtho(bool isOrtho, DateTime dateCreated, DateTime orthoDate, byte orthoMonthsRemaining, IPelneroClaimDto dto)
        {
            dto.OrthoInd = isOrtho;
            dto.OrthoTreatmentMonthsCount = !isOrtho ? 0 : BuildOrthoMonths(dateCreated, orthoDate, orthoMonthsRemaining);
            dto.OrthoTreatmentMonthsRemaining = !isOrtho ? 0 : orthoMonthsRemaining;
        }

        /// <summary>
        /// A signature on file gives "Y", none gives "I".
        /// </summary>
        private void BuildSignatureOnFileReleaseOfInformation(bool signatureOnFile_ReleaseOfInformation, IPelneroClaimDto dto)
        {
            dto.ReleaseOfInformationCd = BuildReleaseOfInfoStr(signatureOnFile_ReleaseOfInformation);
        }

        private string BuildReleaseOfInfoStr(bool signatureOnFile_ReleaseOfInformation)
        {
            if (!signatureOnFile_ReleaseOfInformation)
            {
                return "I";
            }

            return "Y";
        }

        private void BuildSignatureOnFileAssignmentOfBenefits(bool signatureOnFile_AssignmentOfBenefits, IPelneroClaimDto dto)
        {
            dto.AssignmentOfBenefitsCd = BuildAssignmentOfBenefitsStr(signatureOnFile_AssignmentOfBenefits);
        }

        /// <summary>
        /// A signature on file gives "Y", none gives "N".
        /// </summary>
        private string BuildAssignmentOfBenefitsStr(bool signatureOnFile_AssignmentOfBenefits)
        {
            if (!signatureOnFile_AssignmentOfBenefits)
            {
                return "N";
            }

            return "Y";
        }

        /// <summary>
        /// Only the byte value 1 means a signature is on file; 0, 2 or any other value gives "N".
        /// </summary>
        private void BuildSignatureOnFileCd(byte claimProviderSignatureOnFile, IPelneroClaimDto dto)
        {
            dto.SignatureOnFileCd = (claimProviderSignatureOnFile == 1) ? "Y" : "N";
        }

        /// <summary>
        /// Zero means no referral and sends null; any other id is sent as its decimal string.
        /// </summary>
        private void BuildReferralNbr(int referralId, IPelneroClaimDto dto)
        {
            dto.ReferralNbr = referralId == 0 ? null : referralId.ToString();
        }

        /// <summary>
        /// Loads the unusual-services note and splits it into lines of at most 80 characters. A
        /// null or empty note sets ClaimNotes to null, even when a list was already there; a
        /// non-empty note is appended to an existing list.
        /// </summary>
        private void BuildClaimNotes(int claimId, IPelneroClaimDto dto)
        {
            var note = claimDao.LoadUnusualServicesNote(claimId, connection);
            if (!string.IsNullOrEmpty(note))
            {
                if (dto.ClaimNotes == null)
                {
                    dto.ClaimNotes = new List<string>();
                }
                // Notes shorter than one line are added as they are; a note of exactly 80
                // characters goes through the loop and still yields one line.
                if (note.Length < noteLineLength)
                {
                    dto.ClaimNotes.Add(note);
                    return;
                }
                // Text past noteMaxLength is dropped before splitting: a 450-character note
                // becomes 400 characters, which the loop turns into 5 full lines.
                var noteLine = note;
                if (note.Length > noteMaxLength)
                {
                    noteLine = note.Substring(0, noteMaxLength);
                }
                // Each pass takes the slice starting at i * 80; a 170-character note gives slices
                // starting at 0, 80 and 160, so 3 lines, the last 10 characters long.
                for (int i = 0; (i * noteLineLength) < noteLine.Length; i++)
                {
                    // The last slice can be shorter than a full line, so it is taken to the end of
                    // the string rather than with a fixed length that would run past it.
                    if (noteLine.Length < (i + 1) * noteLineLength)
                    {
                        dto.ClaimNotes.Add(noteLine.Substring(i * noteLineLength));
                    }
                    else
                    {
                        dto.ClaimNotes.Add(noteLine.Substring(i * noteLineLength, noteLineLength));
                    }
                }
            }
            else
            {
                dto.ClaimNotes = null;
            }
        }

        /// <summary>
        /// Predetermination claims leave ServiceDate untouched; other claims use the creation date,
        /// and an unset date becomes an empty string through FormateDate.
        /// </summary>
        private void BuildServiceDate(EClaimType claimType, DateTime dateCreated, IPelneroClaimDto retVal)
        {
            if (claimType != EClaimType.Preauthorize)
            {
                retVal.ServiceDate = FormateDate(dateCreated);
            }
        }

        /// <summary>
        /// True only for Preauthorize claims, which are also the claims that get no service date.
        /// </summary>
        private void BuildIsPredeterminationOfBenefits(EClaimType claimType, IPelneroClaimDto dto)
        {
            dto.IsPredeterminationOfBenefits = claimType == EClaimType.Preauthorize;
        }

        /// <summary>
        /// Builds one service line per claim procedure and then the required attachment list. The
        /// diagnosis pointer flags are worked out once per claim and applied to every line, and
        /// each fee passes through the fee schedule and then the tax adjustment before it becomes
        /// the line charge.
        /// </summary>
        private void BuildProcedureList(IClaim claim, ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            int procedureCount = 0;
            // A new helper per claim, using the shared connection, so fee lookups happen within
            // the current Execute.
            FeeScheduleHelper feeScheduleHelper = new FeeScheduleHelper(feeScheduleDao, connection);
            // The fee schedule type depends on dto.ReportName, which BuildClaimType has already
            // set.
            FeeScheduleType feeScheduleType = feeScheduleHelper.GetFeeScheduleType(claim.Insurance.ClaimOptions, dto.ReportName);
            Tuple<bool, bool, bool, bool> diagnosticCodes = BuildHasDiagCodes(claim.IsDental, claim.DentalDiagnosticCodes1, claim.DentalDiagnosticCodes2,
                                                    claim.DentalDiagnosticCodes3, claim.DentalDiagnosticCodes4, claim.MedicalDiagnosticCodes1,
                                                    claim.MedicalDiagnosticCodes2, claim.MedicalDiagnosticCodes3, claim.MedicalDiagnosticCodes4);
            // Lines are emitted in the reverse of the ClaimProcedures order, and the
            // pre-incremented counter numbers them from 1: procedures A, B, C become lines C=1,
            // B=2, A=3, and the same number becomes each line's control number.
            foreach (IClaimProcedureContainer proc in claim.ClaimProcedures.Reverse())
            {
                var feeAmount = feeScheduleHelper.GetFeeAmount(proc, feeScheduleType, claim, dto);
                // Tax procedures get their amount from the tax helper; other procedures keep the
                // fee schedule amount.
                feeAmount = taxHelper.GetTaxFeeAmount(feeScheduleType, taxProcCodeIdsDao, proc, feeAmount);
                dto.ServiceLines.Add(
                    BuildProcedure(
                        claim, 
                        proc, 
                        feeAmount, 
                        claimInfo.ProsthInit, 
                        diagnosticCodes.Item1, 
                        diagnosticCodes.Item2, 
                        diagnosticCodes.Item3, 
                        diagnosticCodes.Item4, 
                        claimInfo.ProstheticPriorDateIsEstimate, 
                        claimInfo.ProsthDate, 
                        claimInfo.OrthoDate, 
                        ++procedureCount, 
                        claim.IsDental, 
                        claim.Insurance.CarrierId, 
                        claim.DateCreated, 
                        dto.FacilityCodeValue)
                    );
            }

            // Must run after the loop because it reads the finished lines' procedure codes.
            dto.RequiredAttachments = BuildRequiredAttachments(dto.Payer, dto.ServiceLines);
        }

        /// <summary>
        /// Returns the attachment types the payer requires for the procedure codes on the claim. A
        /// missing payer, empty PayerId or no lines give an empty list without a database call;
        /// otherwise codes are reduced to distinct values in first-seen order, so lines with codes
        /// A, A, B query with [A, B].
        /// </summary>
        private List<string> BuildRequiredAttachments(PayerDto payer, List<ServiceLinesItemDto> serviceLines)
        {
            List<string> attachmentTypes = new();
            if (payer == null || string.IsNullOrEmpty(payer.PayerId) || serviceLines.Count == 0)
            {
                return attachmentTypes;
            }
            List<string> procedureCodes = new();
            foreach (ServiceLinesItemDto serviceLine in serviceLines)
            {
                if (!procedureCodes.Contains(serviceLine.ProcedureCode)) 
                {
                    procedureCodes.Add(serviceLine.ProcedureCode);
                }
            }
            var requiredAttachments = claimDao.LoadRequiredAttachmentsListForProvider(payer.PayerId, procedureCodes, connection);
            return requiredAttachments;

        }

        /// <summary>
        /// TotalCharges is recomputed from the built lines, so it reflects the fee schedule and tax
        /// adjustments rather than a stored claim total; TotalReceived is copied from the claim.
        /// </summary>
        private void BuildTotalValues(IClaim claim, IPelneroClaimDto dto)
        {
            dto.TotalCharges = GetTotalFeeCharges(dto);
            dto.TotalReceived = claim.TotalReceived;
        }

        /// <summary>
        /// Each line's double amount is converted to decimal before adding, so the running sum is
        /// kept in decimal.
        /// </summary>
        private decimal GetTotalFeeCharges(IPelneroClaimDto dto)
        {
            decimal totalAmount = 0.00m;
            foreach (ServiceLinesItemDto item in dto.ServiceLines)
            {
                totalAmount += (decimal)item.ChargeAmount;
            }
            return totalAmount;
        }

        private void BuildSubmitterClaimIdNumber(string claimGUID, IPelneroClaimDto dto)
        {
            dto.SubmitterClaimIdNumber = claimGUID;
        }

        /// <summary>
        /// Reports for each of the four diagnosis slots whether its code is non-empty, reading
        /// dental or medical fields by isDental. The four flags are independent: with slots 1 and 3
        /// filled the result is (true, false, true, false), and lines then point to "1" and "3".
        /// </summary>
        private Tuple<bool, bool, bool, bool> BuildHasDiagCodes(bool isDental, string dentalDiag1, string dentalDiag2, string dentalDiag3, string dentalDiag4, string medicalDiag1, string medicalDiag2, string medicalDiag3, string medicalDiag4)
        {
            bool hasDiag1 = false;
            bool hasDiag2 = false;
            bool hasDiag3 = false;
            bool hasDiag4 = false;
            if (isDental)
            {
                hasDiag1 = !string.IsNullOrEmpty(dentalDiag1);
                hasDiag2 = !string.IsNullOrEmpty(dentalDiag2);
                hasDiag3 = !string.IsNullOrEmpty(dentalDiag3);
                hasDiag4 = !string.IsNullOrEmpty(dentalDiag4);
            }
            else
            {
                hasDiag1 = !string.IsNullOrEmpty(medicalDiag1);
                hasDiag2 = !string.IsNullOrEmpty(medicalDiag2);
                hasDiag3 = !string.IsNullOrEmpty(medicalDiag3);
                hasDiag4 = !string.IsNullOrEmpty(medicalDiag4);
            }
            return Tuple.Create(hasDiag1, hasDiag2, hasDiag3, hasDiag4);
        }

        /// <summary>
        /// Medical claims only; each date is written in yyyyMMdd form only when it is set, and
        /// unset dates leave the dto field as it was.
        /// </summary>
        private void BuildMedicalHospitalizationDates(bool isDental, ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            if (!isDental)
            {
                if (claimInfo.AdmissionDate > DateTime.MinValue)
                {
                    dto.HospitalizationDate = claimInfo.AdmissionDate.ToString("yyyyMMdd");
                }

                if (claimInfo.DischargeDate > DateTime.MinValue)
                {
                    dto.DischargeDate = claimInfo.DischargeDate.ToString("yyyyMMdd");
                }

                if (claimInfo.LastWorkedDate > DateTime.MinValue)
                {
                    dto.LastWorkedDate = claimInfo.LastWorkedDate.ToString("yyyyMMdd");
                }
                if (claimInfo.AuthReturnToWorkDate > DateTime.MinValue)
                {
                    dto.ReturnWorkAuthDate = claimInfo.AuthReturnToWorkDate.ToString("yyyyMMdd");
                }

                // The claim's ProsthDate field supplies the symptom onset date on medical claims.
                if (claimInfo.ProsthDate > DateTime.MinValue)
                {
                    dto.CurrentSymptomOnsetDate = claimInfo.ProsthDate.ToString("yyyyMMdd");
                }
            }
        }

        /// <summary>
        /// The first matching condition wins: a special case gives "01", else the child health flag
        /// gives "02", else a StudentStatus of 4, 5 or 6 gives "05"; with none matching the field
        /// is left unchanged.
        /// </summary>
        private void BuildSpecialProgramCd(ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            if (claimInfo.SpecialCase == 1)
            {
                // The += appends to whatever SpecialProgramCd already holds; on a null value it
                // yields just the code.
                dto.SpecialProgramCd += "01";
            }
            else if (claimInfo.ChildHealthAndDisabilityPrev == 1)
            {
                dto.SpecialProgramCd += "02";
            }
            else if (claimInfo.StudentStatus >= 4 && claimInfo.StudentStatus <= 6)
            {
                dto.SpecialProgramCd += "05";
            }
        }

        /// <summary>
        /// Builds the diagnosis list, up to four entries, each code trimmed and capped at 10
        /// characters; the first entry gets the principal qualifier and the others the secondary
        /// one.
        /// </summary>
        private void BuildDiagnosisCodes(IClaim claim, IPelneroClaimDto dto)
        {
            List<DiagnosisCodesItemDto> diagnosisList = new List<DiagnosisCodesItemDto>();
            // The count checks chain the slots: slot 2 is looked at only when the list holds
            // exactly one entry, so an empty slot 1 leaves the list empty even when later slots
            // hold codes.
            if (!string.IsNullOrEmpty(claim.DentalDiagnosticCodes1))
            {
                var diag = new DiagnosisCodesItemDto();
                // Passing true marks this as the first code, which GetCodeTypeString turns into
                // the principal qualifier.
                diag.DiagnosisCodeQual = GetCodeTypeString(claim.DiagnoticCodesType, true);
                if (claim.IsDental)
                {
                    diag.DiagnosisCode = claim.DentalDiagnosticCodes1.Trim();
                }
                else
                {
                    diag.DiagnosisCode = claim.MedicalDiagnosticCodes1.Trim();
                }

                // A 12-character code keeps its first 10 characters, trimmed again in case the cut
                // ends on a space.
                if (diag.DiagnosisCode.Length > 10)
                {
                    diag.DiagnosisCode = diag.DiagnosisCode.Substring(0, 10).Trim();
                }

                diagnosisList.Add(diag);
            }

            // Reached with exactly one entry only when slot 1 was added; the same pattern gates
            // slots 3 and 4.
            if (diagnosisList.Count == 1)
            {
                if (!string.IsNullOrEmpty(claim.DentalDiagnosticCodes2))
                {
                    var diag2 = new DiagnosisCodesItemDto();
                    diag2.DiagnosisCodeQual = GetCodeTypeString(claim.DiagnoticCodesType, false);
                    if (claim.IsDental)
                    {
                        diag2.DiagnosisCode = claim.DentalDiagnosticCodes2.Trim();
                    }
                    else
                    {
                        diag2.DiagnosisCode = claim.MedicalDiagnosticCodes2.Trim();
                    }

                    if (diag2.DiagnosisCode.Length > 10)
                    {
                        diag2.DiagnosisCode = diag2.DiagnosisCode.Substring(0, 10).Trim();
                    }

                    diagnosisList.Add(diag2);
                }
            }

            if (diagnosisList.Count == 2)
            {
                if (!string.IsNullOrEmpty(claim.DentalDiagnosticCodes3))
                {
                    var diag3 = new DiagnosisCodesItemDto();
                    diag3.DiagnosisCodeQual = GetCodeTypeString(claim.DiagnoticCodesType, false);
                    if (claim.IsDental)
                    {
                        diag3.DiagnosisCode = claim.DentalDiagnosticCodes3.Trim();
                    }
                    else
                    {
                        diag3.DiagnosisCode = claim.MedicalDiagnosticCodes3.Trim();
                    }

                    if (diag3.DiagnosisCode.Length > 10)
                    {
                        diag3.DiagnosisCode = diag3.DiagnosisCode.Substring(0, 10).Trim();
                    }

                    diagnosisList.Add(diag3);
                }
            }

            if (diagnosisList.Count == 3)
            {
                if (!string.IsNullOrEmpty(claim.DentalDiagnosticCodes4))
                {
                    var diag4 = new DiagnosisCodesItemDto();
                    diag4.DiagnosisCodeQual = GetCodeTypeString(claim.DiagnoticCodesType, false);
                    if (claim.IsDental)
                    {
                        diag4.DiagnosisCode = claim.DentalDiagnosticCodes4.Trim();
                    }
                    else
                    {
                        diag4.DiagnosisCode = claim.MedicalDiagnosticCodes4.Trim();
                    }

                    if (diag4.DiagnosisCode.Length > 10)
                    {
                        diag4.DiagnosisCode = diag4.DiagnosisCode.Substring(0, 10).Trim();
                    }

                    diagnosisList.Add(diag4);
                }
            }

            dto.DiagnosisCodes = diagnosisList;
        }

        /// <summary>
        /// SNODENT codes get "TQ" in every slot; ICD10 codes get "ABK" for the first and "ABF" for
        /// the rest; every other type value gets "BK" and "BF".
        /// </summary>
        private string GetCodeTypeString(byte codeType, bool firstCode)
        {
            string codeString = string.Empty;
            if (codeType == CLAIM_DIAGNOSTIC_CODES_TYPE_SNODENT)
            {
                codeString = "TQ";
            }
            else if (codeType == CLAIM_DIAGNOSTIC_CODES_TYPE_ICD10)
            {
                codeString = firstCode ? "ABK" : "ABF";
            }
            else
            {
                codeString = firstCode ? "BK" : "BF";
            }

            return codeString;
        }

        /// <summary>
        /// Fills the related-cause codes, the accident date and the accident state. An occupational
        /// illness takes the first cause code and pushes the accident kind into the second; an auto
        /// accident, AccidentType 1, also gets a state.
        /// </summary>
        private void BuildAccidentInfo(int claimId, ClmInfoRecord claimInfo, int patId, IPelneroClaimDto dto)
        {
            // Priority order: OccupIll 1 gives "EM", else AccidentType 1 gives "AA", else 2 gives
            // "OA"; any other combination leaves the code unset.
            if (claimInfo.OccupIll == 1)
            {
                dto.RelatedCausesCd1 = "EM";
            }
            else if (claimInfo.AccidentType == 1)
            {
                dto.RelatedCausesCd1 = "AA";
            }
            else if (claimInfo.AccidentType == 2)
            {
                dto.RelatedCausesCd1 = "OA";
            }

            // Only with an occupational illness does the accident kind move to the second code:
            // OccupIll 1 with AccidentType 2 gives "EM" and "OA".
            if (claimInfo.OccupIll == 1)
            {
                if (claimInfo.AccidentType == 1)
                {
                    dto.RelatedCausesCd2 = "AA";
                }
                else if (claimInfo.AccidentType == 2)
                {
                    dto.RelatedCausesCd2 = "OA";
                }
            }

            if (claimInfo.AccidentDate > DateTime.MinValue)
            {
                dto.AccidentDate = claimInfo.AccidentDate.ToString("yyyyMMdd");
            }

            // AccidentDescription is accepted as a state only when VerifyState recognises it as a
            // code.
            if (claimInfo.AccidentType == 1)
            {
                dto.accidentState = VerifyState(claimInfo.AccidentDescription);

                // When the description is not a recognised code, the state comes from the
                // patient's record for this claim.
                if (string.IsNullOrEmpty(dto.accidentState))
                {
                    dto.accidentState = claimDao.LoadStateFromPatientFromClaim(claimId, patId, connection);
                }
            }
        }

        /// <summary>
        /// Returns the input only when it exactly matches one of the listed two-letter codes;
        /// comparison is case-sensitive with no trimming, so "tx", " TX" and null all give an empty
        /// string.
        /// </summary>
        private string VerifyState(string stateId)
        {
            if (stateId == "AL" || stateId == "AK" || stateId == "AZ" || stateId == "AR" || stateId == "CA" ||
               stateId == "CO" || stateId == "CT" || stateId == "DE" || stateId == "DC" || stateId == "FL" ||
               stateId == "GA" || stateId == "GU" || stateId == "HI" || stateId == "ID" || stateId == "IL" ||
               stateId == "IN" || stateId == "IA" || stateId == "KS" || stateId == "KY" || stateId == "LA" ||
               stateId == "ME" || stateId == "MD" || stateId == "MA" || stateId == "MI" || stateId == "MN" ||
               stateId == "MS" || stateId == "MO" || stateId == "MT" || stateId == "NE" || stateId == "NV" ||
               stateId == "NH" || stateId == "NJ" || stateId == "NM" || stateId == "NY" || stateId == "NC" ||
               stateId == "ND" || stateId == "OH" || stateId == "OK" || stateId == "OR" || stateId == "PA" ||
               stateId == "PR" || stateId == "RI" || stateId == "SC" || stateId == "SD" || stateId == "TN" ||
               stateId == "TX" || stateId == "UT" || stateId == "VI" || stateId == "VA" || stateId == "VT" ||
               stateId == "WA" || stateId == "WV" || stateId == "WI" || stateId == "WY")
            {
                return stateId;
            }

            return string.Empty;
        }

        /// <summary>
        /// Null unless a claim info record exists, meaning a non-zero id, and the amount is above
        /// zero; a zero or negative amount is sent as null.
        /// </summary>
        private void BuildPatientPaidAmount(int claimInfId, double patientAmountPaid, IPelneroClaimDto dto)
        {
            dto.PatientAmtPaid = claimInfId != 0 && patientAmountPaid > 0 ? patientAmountPaid : (double?)null;
        }

        /// <summary>
        /// Medical claims get a null ContractInfo. Dental claims always get an object, which stays
        /// empty unless a claim info record exists, EstimatedAmountDue is positive and the payer id
        /// is one of the two listed; this reads dto.Payer, so BuildPayerDTO must run first.
        /// </summary>
        private void BuildContractInfo(int claimId, bool isDental, ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            ContractInfoDto contractInfoDto = null;

            // From here on a dental claim never ends with a null ContractInfo, even when none of
            // the inner conditions match.
            if (isDental)
            {
                contractInfoDto = new ContractInfoDto();
                if(claimInfo.ClaimInfId != 0 && claimInfo.EstimatedAmountDue > 0 && !string.IsNullOrEmpty(dto.Payer.PayerId))
                {
                    // Partial-plan claims get type "06", 20 percent and the partial coverage start
                    // date as VersionId; all others get type "09", 100 percent and no VersionId.
                    if (dto.Payer.PayerId == "MCMA1" || dto.Payer.PayerId == "CKHSN")
                    {
                        if (claimInfo.HSNPlanPartial)
                        {
                            contractInfoDto.ContractTypeCode = "06";
                            contractInfoDto.ContractPercentage = "20";
                            contractInfoDto.VersionId = claimInfo.PartialCovStartDate.ToString("yyyyMMdd");
                        }
                        else
                        {

                            contractInfoDto.ContractTypeCode = "09";
                            contractInfoDto.ContractPercentage = "100";
                            contractInfoDto.VersionId = null;
                        }
                        contractInfoDto.ContractMonetaryAmount = claimInfo.EstimatedAmountDue;
                        // HSNDeductibleFlag 1 gives "Open", 2 gives "Met", any other value gives
                        // null.
                        if (claimInfo.HSNDeductibleFlag == 1)
                        {
                            contractInfoDto.ContractCode = "Open";
                        }
                        else if (claimInfo.HSNDeductibleFlag == 2)
                        {
                            contractInfoDto.ContractCode = "Met";
                        }
                        else
                        {
                            contractInfoDto.ContractCode = null;
                        }
                        contractInfoDto.TermsDiscountPercentage = null;
                    }
                }
            }
            dto.ContractInfo = contractInfoDto;
        }

        /// <summary>
        /// One tooth status per entry of the missing-teeth dictionary, tooth number from the key
        /// and status from the value; a patient with none gets an empty list, not null.
        /// </summary>
        private void BuildListOfMissingTeethStatuses(int patId, IPelneroClaimDto dto)
        {
            List<ToothStatusesItemDto> list = new List<ToothStatusesItemDto>();
            // Dictionary keys make each tooth number appear at most once in the result.
            Dictionary<string, string> missingTeeth = claimDao.LoadMissingTeeth(patId, connection);
            foreach (var missingTooth in missingTeeth)
            {
                ToothStatusesItemDto toothStatus = new ToothStatusesItemDto
                {
                    ToothNumber = missingTooth.Key,
                    ToothStatusCd = missingTooth.Value
                };
                list.Add(toothStatus);
            }

            dto.ToothStatuses = list;
        }

        /// <summary>
        /// Total ortho months. An unset ortho date or one after the claim date gives just
        /// monthsRemaining. Otherwise whole 30-day periods between the dates count, a remainder of
        /// 15 or more days adds one, and monthsRemaining is added: 100 days with 12 remaining gives
        /// 3 + 0 + 12 = 15, and 110 days gives 3 + 1 + 12 = 16.
        /// </summary>
        private byte BuildOrthoMonths(DateTime claimDate, DateTime orthoDate, byte monthsRemaining)
        {
            byte orthoMonths = 0;
            // A start date later than the claim date is handled here too, which keeps the TimeSpan
            // below from going negative.
            if (orthoDate > claimDate || orthoDate <= DateTime.MinValue)
            {
                orthoMonths = monthsRemaining;
            }
            else if (orthoDate <= DateTime.MinValue)
            {
                orthoMonths = 0;
            }
            else
            {
                // Integer division by 15 of a remainder between 0 and 29 yields 0 or 1, acting as
                // rounding to the nearest 30-day month.
                TimeSpan timeSpan = (claimDate - orthoDate);
                orthoMonths = (byte)((int)timeSpan.Days / 30);
                var daysLeftOver = (byte)((int)timeSpan.Days % 30);
                orthoMonths += (byte)((int)daysLeftOver / 15);
                orthoMonths += monthsRemaining;
            }

            return orthoMonths;
        }

        /// <summary>
        /// A resend date wins over a void date, so a claim with both set gets 7; with neither it
        /// stays 1.
        /// </summary>
        private void BuildClaimTypeCode(DateTime reSentDate, DateTime voidedDate, IPelneroClaimDto dto)
        {
            int claimTypeCd = 1;
            if (reSentDate > DateTime.MinValue)
            {
                claimTypeCd = 7;    //replacement of prior claim
            }
            else if (voidedDate > DateTime.MinValue)
            {
                claimTypeCd = 8;
            }

            dto.ClaimTypeCd = claimTypeCd;
        }
        
        /// <summary>
        /// The four listed insurance types take AuthNum; any other type gets an empty string rather
        /// than null.
        /// </summary>
        private void BuildPriorAuthNbr(EClaimInsType claimType, ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            string priorAuthNbr = string.Empty;
            if (claimType == EClaimInsType.PrimaryDentalClaim ||
                claimType == EClaimInsType.SecondaryMedicalClaim ||
                claimType == EClaimInsType.SecondaryDentalClaim ||
                claimType == EClaimInsType.PrimaryMedicalClaim)
            {
                priorAuthNbr = claimInfo.AuthNum;
            }
            
            dto.PriorAuthNbr = priorAuthNbr;
        }

        /// <summary>
        /// Starts from "11"; placeOfTreatment 1 gives "22", and 3 with a non-empty other place
        /// gives that value cut to two characters ("219" gives "21"). Value 3 with an empty other
        /// place, and any other value, keep "11".
        /// </summary>
        private void BuildFacilityCodeValue(byte placeOfTreatment, string otherPlaceOfService, IPelneroClaimDto dto)
        {
            string defaultValue = "11";
            if (placeOfTreatment == 1)
            {
                defaultValue = "22";
            }
            else if (placeOfTreatment == 3 && !string.IsNullOrEmpty(otherPlaceOfService))
            {
                // Values of one or two characters are used as they are.
                defaultValue = otherPlaceOfService.Length > 2 ? otherPlaceOfService.Substring(0, 2) : otherPlaceOfService;
            }
            dto.FacilityCodeValue = defaultValue;
        }

        /// <summary>
        /// Only resent or voided claims with a non-empty number get OriginalReferenceNbr; the value
        /// comes from claimInfo.AuthNum, which BuildPriorAuthNbr also uses. Otherwise the field is
        /// left untouched.
        /// </summary>
        private void BuildOriginalReferenceNumber(DateTime reSentDate, DateTime voidedDate, string denticalCntrNum, IPelneroClaimDto dto)
        {
            if (reSentDate > DateTime.MinValue || voidedDate > DateTime.MinValue)
            {
                if (!string.IsNullOrEmpty(denticalCntrNum))
                {
                    dto.OriginalReferenceNbr = denticalCntrNum;
                }
            }
        }

        /// <summary>
        /// Adds at most one other-subscriber entry, and only when the claim has a secondary
        /// insurance party. Its responsibility code is the opposite of this claim's: "S" on primary
        /// claims, "P" on secondary ones. OtherClaimSubscriberId is set separately whenever
        /// SecInsId is non-zero.
        /// </summary>
        private void BuildOtherSubscribers(IClaim claim, double remainingPatientLiability, double cobNonCovered, IPelneroClaimDto dto)
        {
            List<OtherSubscribersItemDto> otherSubscribers = new List<OtherSubscribersItemDto>();
            bool skipOtherSubscriberInfoAndUseInsuredInstead = false;
            // With no secondary party, OtherSubscribers ends as an empty list, not null.
            if (claim.SecInsPartyId != 0)
            {
                var secondaryInsuranceId = claim.SecInsId;
                OtherSubscribersItemDto otherSubscriber = GetOtherSubscriberInfo(claim.SecInsId, claim.SecInsPartyId);
                // On a primary claim with no secondary insurance id, the relationship and claim
                // office are not filled, but the entry is still added with the amounts below.
                if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
                {
                    if (secondaryInsuranceId != 0)
                    {
                        otherSubscriber.OtherSubscriberPayer.PayerRespCd = "S";
                    }
                    else
                    {
                        skipOtherSubscriberInfoAndUseInsuredInstead = true;
                    }
                }
                else if (claim.InsType == EClaimInsType.SecondaryDentalClaim || claim.InsType == EClaimInsType.SecondaryMedicalClaim)
                {
                    if (secondaryInsuranceId != 0)
                    {
                        otherSubscriber.OtherSubscriberPayer.PayerRespCd = "P";
                    }
                }

                if (!skipOtherSubscriberInfoAndUseInsuredInstead)
                {
                    // The discarded return value is this claim's relationship; the out value is
                    // the one for the other coverage, which is what the other subscriber's
                    // relationship code needs.
                    GetRelationToPatientByte(claim, out byte claimRelationship);
                    var relation = GetRelationToPatient(claimRelationship);
                    otherSubscriber.OtherSubscriberPayer.RelationshipCd = BuildSubscriberRelationshipCode(relation);
                    otherSubscriber.OtherSubscriberPayer.ClaimOfficeNbr = GetClaimOfficeNumber(otherSubscriber.OtherSubscriberPayer.PayerId);
                }

                // TotalReceived was loaded into otherClaimDataDao by BuildOtherClaimDataDao
                // earlier in BuildClaimDto.
                otherSubscriber.PayerPaidAmt = (double?)otherClaimDataDao?.TotalReceived;

                // Adjustments come from the primary claim; null when that claim has none.
                otherSubscriber.Adjustments = BuildClaimAdjustments(claim.PrimClaimID);
                // Amounts within 0.001 of zero count as absent and become null: 0.0005 gives null,
                // while 12.5 and -3 are kept.
                if (cobNonCovered > 0.001 || cobNonCovered < -0.001)
                {
                    otherSubscriber.NonCoveredChargeAmt = cobNonCovered;
                }
                else
                { 
                    otherSubscriber.NonCoveredChargeAmt = null;
                }
                if (remainingPatientLiability > 0.001 || remainingPatientLiability < -0.001)
                {
                    otherSubscriber.RemainingPatLiabilityAmt = remainingPatientLiability;
                }
                else
                {
                    otherSubscriber.RemainingPatLiabilityAmt = null;
                }
                otherSubscribers.Add(otherSubscriber);
            }
            dto.OtherSubscribers = otherSubscribers;

            // Looks up the secondary insured and strips dashes from its id number; this depends
            // only on SecInsId, not on the party check above.
            if (claim.SecInsId != 0)
            {
                InsuredRecord otherinsured = insuredDao.Load(claim.SecInsuredId, connection);
                dto.OtherClaimSubscriberId = StripDashesFromNumber(otherinsured.IdNum);
            }
        }

        private OtherSubscribersItemDto GetOtherSubscriberInfo(int insId, int subscriberId)
        {
            return claimDao.LoadOtherInsuranceInfo(insId, subscriberId, connection);
        }

        /// <summary>
        /// Groups adjustment rows into AdjustmentsItemDto entries. A new entry starts when the
        /// group value changes or the current one reports IsFull, so groups A, A, B give {A, A} and
        /// {B}, and the same group split by other rows gives separate entries. No rows gives null,
        /// not an empty list.
        /// </summary>
        private List<AdjustmentsItemDto> BuildClaimAdjustments(int claimId)
        {
            var adjData = claimDao.LoadAdjustments(claimId, connection);
            if (adjData.Count == 0)
            {
                return null;
            }
            // -1 forces the first row to open a fresh entry; the initial empty entry is discarded
            // because of the IsEmpty check.
            int currentAdjGroup = -1;
            List<AdjustmentsItemDto> adjustmentsItemDtoList = new List<AdjustmentsItemDto>();
            AdjustmentsItemDto workingAdjItemDto = new AdjustmentsItemDto();
            for (int i = 0; i < adjData.Count; i++)
            {
                // A full entry is closed and a new one opened even when the group is unchanged, so
                // a large group spreads over several entries.
                if (workingAdjItemDto.IsFull || adjData[i].Item1 != currentAdjGroup)
                {
                    if (!workingAdjItemDto.IsEmpty)
                    {
                        adjustmentsItemDtoList.Add(workingAdjItemDto);
                    }
                    workingAdjItemDto = new AdjustmentsItemDto();
                    currentAdjGroup = adjData[i].Item1;
                }
                workingAdjItemDto.AddAdjustment(adjData[i].Item1, adjData[i].Item2, adjData[i].Item3, adjData[i].Item4, 1);
            }
            if (!workingAdjItemDto.IsEmpty)
            {
                adjustmentsItemDtoList.Add(workingAdjItemDto);
            }
  
            return adjustmentsItemDtoList;
        }

        /// <summary>
        /// Decodes relationships packed in relationToSubscriber. Bit 0 says whether the values can
        /// be used; two-bit fields at masks 6, 24, 96 and 384 each hold a relationship minus one.
        /// Example: 5 has bit 0 set, (5 &amp; 6) / 2 + 1 = 3 and (5 &amp; 24) / 8 + 1 = 1, so a
        /// primary dental claim gets 3 and its other claim 1.
        /// </summary>
        private bool GetRelationshipToSubscriber(EClaimInsType insType, short relationToSubscriber, out byte claimRelation, out byte otherClaimRelation)
        {
            // When bit 0 is clear both outputs stay 0 and the caller falls back to the patient
            // record.
            bool valuesAreUsable = ((relationToSubscriber & 1) == 1);
            claimRelation = 0;
            otherClaimRelation = 0;
            if (valuesAreUsable)
            {
                // Secondary claims swap the two fields, so the "claim" value always belongs to the
                // coverage being billed and the "other" value to the other one. An insurance type
                // outside these four returns true with both values 0, which GetRelationToPatient
                // turns into NoRelation.
                if (insType == EClaimInsType.PrimaryDentalClaim)
                {
                    claimRelation = (byte)(((relationToSubscriber & 6) / 2) + 1);
                    otherClaimRelation = (byte)(((relationToSubscriber & 24) / 8) + 1);
                }
                else if (insType == EClaimInsType.SecondaryDentalClaim)
                {
                    otherClaimRelation = (byte)(((relationToSubscriber & 6) / 2) + 1);
                    claimRelation = (byte)(((relationToSubscriber & 24) / 8) + 1);
                }
                else if (insType == EClaimInsType.PrimaryMedicalClaim)
                {
                    claimRelation = (byte)(((relationToSubscriber & 96) / 32) + 1);
                    otherClaimRelation = (byte)(((relationToSubscriber & 384) / 128) + 1);
                }
                else if (insType == EClaimInsType.SecondaryMedicalClaim)
                {
                    otherClaimRelation = (byte)(((relationToSubscriber & 96) / 32) + 1);
                    claimRelation = (byte)(((relationToSubscriber & 384) / 128) + 1);
                }
            }
            return valuesAreUsable;
        }

        /// <summary>
        /// Picks the service facility in order: a medical facility address for medical claims, else
        /// null when billing and rendering NPIs match, else the practice title with the rendering
        /// provider's address and NPI, and null when that title is empty.
        /// </summary>
        private void BuildServiceFacilityInformation(IClaim claim, ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            dto.ServiceFacilityInformation = new ServiceFacilityInformationDto();

            // A medical facility with any usable field ends the method and keeps that facility.
            if (LoadMedicalFacilityAddress(claimInfo, dto))
            {
                return;
            }

            // The ServiceProviderSameAsBilling flag is set on the object just before it is
            // replaced by null.
            if (BillingProviderAndRenderingProviderAreSameThenSkip(dto))
            {
                dto.ServiceFacilityInformation = null;
                return;
            }

            // Reads dto.RenderingProvider, so BuildRenderingProvider must have run earlier in
            // BuildClaimDto.
            LoadRenderingProviderAddress(dto);

            if (string.IsNullOrEmpty(dto.ServiceFacilityInformation.ServiceFacilityEntityInfo.LastOrgName))
            {
                dto.ServiceFacilityInformation = null;
            }
        }

        /// <summary>
        /// string.Equals treats two null NPIs as equal, so providers that both lack an NPI count as
        /// the same.
        /// </summary>
        private static bool BillingProviderAndRenderingProviderAreSameThenSkip(IPelneroClaimDto dto)
        {
            if (string.Equals(dto.BillingProvider.NPI, dto.RenderingProvider.NPI))
            {
                dto.ServiceFacilityInformation.ServiceProviderSameAsBilling = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies only to medical insurance types. The facility is loaded by the claim's RefDocId
        /// and used when any address field or the claim's FacilityId is present; its name is capped
        /// at 95 characters. Returning true tells the caller to keep this facility.
        /// </summary>
        private bool LoadMedicalFacilityAddress(ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            if (dto.ClaimInsType == EClaimInsType.PrimaryMedicalClaim || dto.ClaimInsType == EClaimInsType.SecondaryMedicalClaim)
            {
                var medicalFacilityAddressService = new MedicalFacilityAddressService(medicalFacilityAddressDao);
                FacilityNameAndAddress medicalFacilityAddress = medicalFacilityAddressService.Load(claimInfo.RefDocId);
                // A FacilityId alone is enough, in which case the name and address come from
                // whatever the load returned.
                if (AddressHasValues(medicalFacilityAddress) || !string.IsNullOrEmpty(claimInfo.FacilityId))
                {
                    dto.ServiceFacilityInformation.ServiceFacilityNPI = claimInfo.FacilityId;

                    dto.ServiceFacilityInformation.ServiceFacilityEntityInfo.LastOrgName =
                        GetString(medicalFacilityAddress.Name, 95);

                    dto.ServiceFacilityInformation.ServiceFacilityAddress =
                        BuildServiceFacilityDto(medicalFacilityAddress);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The facility name comes from the practice record, while address and NPI come from the
        /// rendering provider built earlier.
        /// </summary>
        private void LoadRenderingProviderAddress(IPelneroClaimDto dto)
        {
            ClaimPracticeData practiceInfo = practiceDao.Load();
            dto.ServiceFacilityInformation.ServiceFacilityEntityInfo.LastOrgName = practiceInfo.Title;
            dto.ServiceFacilityInformation.ServiceFacilityAddress = dto.RenderingProvider.ProviderAddress;
            dto.ServiceFacilityInformation.ServiceFacilityNPI = dto.RenderingProvider.NPI;
        }

        /// <summary>
        /// Null passes through, and values within the limit are returned as they are;
        /// GetString("ABCDEF", 2) gives "AB".
        /// </summary>
        private string GetString(string value, int maxLength)
        {
            if (value == null)
            {
                return value;
            }
            if (value.Length <= maxLength)
            {
                return value;
            }

            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// Whitespace-only fields count as empty; Address2 is not among the fields checked.
        /// </summary>
        private static bool AddressHasValues(FacilityNameAndAddress result)
        {
            return !string.IsNullOrWhiteSpace(result.Name) ||
                   !string.IsNullOrWhiteSpace(result.Address1) ||
                   !string.IsNullOrWhiteSpace(result.City) ||
                   !string.IsNullOrWhiteSpace(result.State) ||
                   !string.IsNullOrWhiteSpace(result.Zip);
        }

        /// <summary>
        /// Caps each field of the facility address: 55 characters for the two street lines, 30 for
        /// city, 2 for state, 15 for postal code.
        /// </summary>
        private AddressDto BuildServiceFacilityDto(FacilityNameAndAddress facilityAddress)
        {
            return new AddressDto
            {
                Address1 = GetString(facilityAddress.Address1, 55),
                Address2 = GetString(facilityAddress.Address2, 55),
                CityName = GetString(facilityAddress.City, 30),
                StateCd = GetString(facilityAddress.State, 2),
                PostalCd = GetString(facilityAddress.Zip, 15)
            };
        }

        /// <summary>
        /// Builds one service line. Diagnosis pointers are the same for every line of the claim.
        /// Medical lines then get fields from their med log, and a line whose provider differs from
        /// the claim's rendering provider gets its own rendering provider.
        /// </summary>
        private ServiceLinesItemDto BuildProcedure(IClaim claim, IClaimProcedureContainer proc, decimal feeScheduleAmount, byte prothInit, bool hasDiagnostic1, bool hasDiagnostic2, bool hasDiagnostic3, bool hasDiagnostic4, bool exactPlacementDateKnown,
                                                   DateTime priorPlacementDate, DateTime orthoDate, int procedureCount, bool isDental, int carrierId, DateTime claimServiceDate, string facilityCodeValue)
        {
            // The PCI code drives PriorPlacementDate below, which is only filled when the code is
            // "R".
            var pciCode = BuildPCICode(proc.AdaCode, prothInit);
            EClaimType claimType = claim.ClaimType;
            short altProcedureCodeId = claim.Insurance.AltProcedureCodeId;


            // FacilityCodeValue starts null on every line; BuildMedicalFields sets it only when
            // the line's service place differs from the claim value.
            ServiceLinesItemDto retVal = new ServiceLinesItemDto()
            {
                DentalOrMedicalProcedure = proc.isDental() ? "AD" : "HC",
                ProcedureCode = BuildProcedureCode(proc, altProcedureCodeId),
                ChargeAmount = (double)feeScheduleAmount,
                FacilityCodeValue =  null,     
                OralCavityAreas = BuildOralCavityAreas(proc),
                PciCode = pciCode,
                ProcedureCount = procedureCount,
                DiagnosisCdPtr1 = hasDiagnostic1 ? "1" : null,
                DiagnosisCdPtr2 = hasDiagnostic2 ? "2" : null,
                DiagnosisCdPtr3 = hasDiagnostic3 ? "3" : null,
                DiagnosisCdPtr4 = hasDiagnostic4 ? "4" : null,
                ToothInformationList = BuildToothInfoList(proc),
                ExactPriorPlacementDateKnown = exactPlacementDateKnown,
                PriorPlacementDate = pciCode == "R" ? priorPlacementDate.ToString("yyyyMMdd") : null,
                AppliancePlacementDate = orthoDate > DateTime.MinValue ? orthoDate.ToString("yyyyMMdd") : null,
                LineItemControlNbr = procedureCount.ToString(),
                TaxAmount = null,
                TreatmentCompletionDate = proc.ClaimProcedure.WorkStartAndCompleteDatesRequired != 0 ? proc.ClaimProcedure.WorkCompletedDate.ToString("yyyyMMdd") : null,
                TreatmentStartDate = proc.ClaimProcedure.WorkStartAndCompleteDatesRequired != 0 ? proc.ClaimProcedure.WorkStartedDate.ToString("yyyyMMdd") : null
            };
            // Predetermination lines send no service date; other lines use the procedure's own
            // date rather than the claim's creation date.
            if (claimType != EClaimType.Preauthorize)
            {
                retVal.ServiceDate = proc.ClaimProcedure.Date.ToString("yyyyMMdd");
            }
            else
            {
                retVal.ServiceDate = null;
            }
            // Medical lines replace the procedure code chosen above with the CPT code from their
            // med log.
            if (!proc.isDental())
            {
                BuildMedicalFields(proc, facilityCodeValue, ref retVal);
            }
            // A line provider whose record Class is not 0 yields a null rendering provider from
            // BuildProviderDTO.
            if (proc.ProviderId != claim.ClaimRenderingProvider)
            {
                retVal.RenderingProvider = BuildProviderDTO(proc.ProviderId, carrierId, isDental);
            }
            return retVal;
        }

        /// <summary>
        /// Each DAO drops its cached data, so a batch never uses values cached by an earlier
        /// Execute call.
        /// </summary>
        private void ClearDaoData()
        {
            practiceDao.Refresh();
            providerDao.ClearProviderList();
            overrideBillingProviderDao.ClearPracticeRecord();
            feeScheduleDao.ClearFeeScheduleTuples();
            taxProcCodeIdsDao.ClearTaxProcCodes();
        }

        /// <summary>
        /// Fills the medical-only line fields. The four program flags are always false. After
        /// LoadMedLogDao, the CPT code, modifiers, service place and units all come from the med
        /// log of this procedure.
        /// </summary>
        private void BuildMedicalFields(IClaimProcedureContainer proc, string facilityCodeValue, ref ServiceLinesItemDto retVal)
        {
            retVal.IsEPSDT = BuildIsEPSDT(proc);
            retVal.IsEmergency = BuildIsEmergency(proc);
            retVal.IsFamilyPlanning = BuildIsFamilyPlanning(proc);
            retVal.PatientIsExemptFromCopay = BuildPatientIsExemptFromCopay(proc);
            // Must run before every medLogDao read below, since the DAO holds only the last
            // procedure loaded.
            medLogDao.LoadMedLogDao(proc, connection);
            // Overwrites the code chosen in BuildProcedure, whatever value the med log holds.
            retVal.ProcedureCode = BuildAMACPTCode(proc);
            retVal.ProcedureModifiers = BuildProcedureModifiers(proc);
            string servicePlace = medLogDao.ServicePlace;
            // Example: claim facility "11" and med log "22" give the line "22"; a med log value of
            // "11" or null leaves the line's facility null.
            if (servicePlace != null)
            {
                if (string.Compare(facilityCodeValue, servicePlace) != 0)
                {
                    retVal.FacilityCodeValue = servicePlace;
                }
            }

            // Anesthesia minutes take priority over the unit count: 45 minutes gives "MJ" and 45;
            // no minutes and 3 units gives "UN" and 3; neither gives an empty type and 0.
            Tuple<short, byte> units = GetUnitsInfo();
            var anestMinutes = units.Item1;
            var numOfUnits = units.Item2;

            if (anestMinutes > 0)
            {
                retVal.UnitTypeCd = "MJ";
                retVal.UnitQuantity = anestMinutes;
            }
            else if (numOfUnits > 0)
            {
                retVal.UnitTypeCd = "UN";
                retVal.UnitQuantity = numOfUnits;
            }
            else
            {
                retVal.UnitTypeCd = string.Empty;
                retVal.UnitQuantity = 0;
            }
        }

        /// <summary>
        /// Reads the values left by the latest LoadMedLogDao call.
        /// </summary>
        private Tuple<short, byte> GetUnitsInfo()
        {
            return Tuple.Create(medLogDao.AnestMinutes, medLogDao.NumOfUnits);
        }

        private string BuildAMACPTCode(IClaimProcedureContainer proc)
        {
            return medLogDao.AmaCptCode;
        }

        /// <summary>
        /// Dental procedures get an empty list. Medical ones take up to three saved modifiers, each
        /// trimmed and cut to two characters, dropping any that end up empty; " 59X " becomes "59".
        /// </summary>
        private List<string> BuildProcedureModifiers(IClaimProcedureContainer proc)
        {
            List<string> retVal = new List<string>();
            if (!proc.isDental())
            {
                var savedModifiers = GetProcedureModifers();
                foreach (string mod in savedModifiers)
                {
                    string modifier = mod.Trim();
                    // Cutting happens after trimming, so surrounding spaces do not count toward
                    // the two characters.
                    if (modifier.Length > 2)
                    {
                        modifier = modifier.Substring(0, 2);
                    }
                    if (!string.IsNullOrEmpty(modifier))
                    {
                        retVal.Add(modifier);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Keeps the non-empty modifier fields in order 1, 2, 3; whitespace-only values pass here
        /// and are dropped after trimming in BuildProcedureModifiers.
        /// </summary>
        private List<string> GetProcedureModifers()
        {
            List<string> retVal = new List<string>();
            if (!string.IsNullOrEmpty(medLogDao.Modifiers1))
            {
                retVal.Add(medLogDao.Modifiers1);
            }
            if (!string.IsNullOrEmpty(medLogDao.Modifiers2))
            {
                retVal.Add(medLogDao.Modifiers2);
            }
            if (!string.IsNullOrEmpty(medLogDao.Modifiers3))
            {
                retVal.Add(medLogDao.Modifiers3);
            }
            return retVal;
        }

        /// <summary>
        /// These four builders return false for every procedure, so those flags are always false on
        /// medical lines.
        /// </summary>
        private bool BuildPatientIsExemptFromCopay(IClaimProcedureContainer proc)
        {
            return false;
        }

        private bool BuildIsFamilyPlanning(IClaimProcedureContainer proc)
        {
            return false;
        }

        private bool BuildIsEmergency(IClaimProcedureContainer proc)
        {
            return false;
        }

        private bool BuildIsEPSDT(IClaimProcedureContainer proc)
        {
            return false;
        }

        /// <summary>
        /// A procedure on the mouth gets null; a procedure over more than one tooth gets an empty
        /// list; a single tooth gets one entry with its surfaces.
        /// </summary>
        private List<ToothInformationListItemDto> BuildToothInfoList(IClaimProcedureContainer proc)
        {
            List<ToothInformationListItemDto> retVal = null;
            // Anything other than Mouth, including a multi-tooth range, gets a list object even if
            // it stays empty.
            if (proc.RangeStart != ERallatoToothNumber.Mouth)
            {
                retVal = new List<ToothInformationListItemDto>();
                // Only single-tooth procedures list surfaces; ranges carry their area through
                // BuildOralCavityAreas instead.
                if (proc.RangeStart == proc.RangeEnd)
                {
                    retVal.Add(AddToothSurfaces(proc, proc.RangeStart));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Produces one tooth entry with up to five surfaces, filled in the order
        /// FindSurfacesAffectedByProcedure returns them.
        /// </summary>
        private ToothInformationListItemDto AddToothSurfaces(IClaimProcedureContainer proc, ERallatoToothNumber toothNumber)
        {
            ToothInformationListItemDto retToothInformationListItemDto = new ToothInformationListItemDto();
            List<string> surfacesAffectedByProcedure = FindSurfacesAffectedByProcedure(proc);
            // The tooth code is the enum's underlying integer written as a string, so renumbering
            // ERallatoToothNumber changes what is sent.
            retToothInformationListItemDto.ToothCode = ((int)toothNumber).ToString();
            if (surfacesAffectedByProcedure.Count >= 1)
            {
                retToothInformationListItemDto.ToothSurface1 = surfacesAffectedByProcedure[0];
            }
            if (surfacesAffectedByProcedure.Count >= 2)
            {
                retToothInformationListItemDto.ToothSurface2 = surfacesAffectedByProcedure[1];
            }
            if (surfacesAffectedByProcedure.Count >= 3)
            {
                retToothInformationListItemDto.ToothSurface3 = surfacesAffectedByProcedure[2];
            }
            if (surfacesAffectedByProcedure.Count >= 4)
            {
                retToothInformationListItemDto.ToothSurface4 = surfacesAffectedByProcedure[3];
            }
            if (surfacesAffectedByProcedure.Count >= 5)
            {
                retToothInformationListItemDto.ToothSurface5 = surfacesAffectedByProcedure[4];
            }
            return retToothInformationListItemDto;
        }

        /// <summary>
        /// Lists surfaces in the fixed order mesial, occlusal or incisal, distal, lingual, facial
        /// or buccal, so at most five come back. Anterior teeth report "I" instead of "O" and "F"
        /// instead of "B"; for example, occlusal and facial on an anterior tooth give ["I", "F"].
        /// </summary>
        private List<string> FindSurfacesAffectedByProcedure(IClaimProcedureContainer proc)
        {
            bool showMesial = false;
            // When a surface text is present on a mouth-level procedure, the mesial surface is
            // left out.
            if (!string.IsNullOrEmpty(proc.Surface) && proc.RangeStart == ERallatoToothNumber.Mouth)
            {
                showMesial = true;
            }
            List<string> allSurfaces = new List<string> { };
            if (proc != null && (proc.ClaimProcedure != null))
            {
                // Mesial is stored as a number and counts only when exactly 1; the other surfaces
                // are booleans.
                if ((proc.ClaimProcedure.Mesial == 1) && !showMesial)
                {
                    allSurfaces.Add("M");
                }
                if (proc.ClaimProcedure.Occlusal)
                {
                    allSurfaces.Add(ToothIsAnterior(proc.RangeStart) ? "I" : "O");
                }
                if (proc.ClaimProcedure.Distal)
                {
                    allSurfaces.Add("D");
                }
                if (proc.ClaimProcedure.Lingual)
                {
                    allSurfaces.Add("L");
                }
                if (proc.ClaimProcedure.Facial)
                {
                    allSurfaces.Add(ToothIsAnterior(proc.RangeStart) ? "F" : "B");
                }
            }
            return allSurfaces;
        }

        /// <summary>
        /// Each test is an inclusive range between two ERallatoToothNumber members compared by
        /// underlying value, so adding or reordering enum members changes which teeth count as
        /// anterior here.
        /// </summary>
        private bool ToothIsAnterior(ERallatoToothNumber toothNum)
        {
            if ((((toothNum >= ERallatoToothNumber.UpperRightFirstBicuspid) && (toothNum <= ERallatoToothNumber.UpperLeftThirdMolar))) ||
                (((toothNum >= ERallatoToothNumber.LowerLeftFirstBicuspid) && (toothNum <= ERallatoToothNumber.LowerRightThirdMolar))) ||
                (((toothNum >= ERallatoToothNumber.MaxRightCuspid) && (toothNum <= ERallatoToothNumber.MaxLeftCuspid))) ||
                (((toothNum >= ERallatoToothNumber.MandLeftCuspid) && (toothNum <= ERallatoToothNumber.MandRightCuspid))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a prosthesis code only for procedure codes in the listed ranges, with or without
        /// the leading "D". Codes are compared as strings, not numbers.
        /// </summary>
        private string BuildPCICode(string AdaCode, int prothInit)
        {
            string pciCode = null;
            // "D2750" falls inside the D2500–D2899 range; "D0120" matches none, so it gets null
            // whatever prothInit holds.
            if (((string.Compare(AdaCode, "02500") >= 0 && string.Compare(AdaCode, "02899") <= 0) || (string.Compare(AdaCode, "D2500") >= 0 && string.Compare(AdaCode, "D2899") <= 0)
                || (string.Compare(AdaCode, "05100") >= 0 && string.Compare(AdaCode, "06999") <= 0) || (string.Compare(AdaCode, "D5100") >= 0 && string.Compare(AdaCode, "D6999") <= 0)))
            {
                // prothInit 1 gives "I", 2 gives "R", and any other value gives null even for a
                // matching code.
                if (prothInit == 1)
                {
                    pciCode = "I";
                }
                else if (prothInit == 2)
                {
                    pciCode = "R";
                }
            }
            return pciCode;
        }

        /// <summary>
        /// Collects oral cavity area codes for a line. A tooth string that is an area key adds its
        /// code first; then an empty tooth string with start 0 adds the mouth code, a multi-tooth
        /// range adds one area code, and a selection that is neither a range nor a single tooth
        /// adds the mouth code. A single tooth adds nothing more.
        /// </summary>
        private List<string> BuildOralCavityAreas(IClaimProcedureContainer proc)
        {
            List<string> retVal = new List<string>();
            // A tooth string such as "UR" adds "10" here, independent of the range checks below.
            CreateAreaFromToothString(proc.ToothString, retVal);

            // When start is positive and end is 0, IsThereARange fails and the start and end
            // differ, so the last branch adds the mouth code.
            if (IsAreaMouth(proc.ToothString, proc.RangeStart))
            {
                retVal.Add(OralCavityAreasAndDesignationsCodes["MOUTH"]);
            }
            else if (IsThereARange(proc.RangeStart, proc.RangeEnd))
            {
                retVal.Add(GetAreaFromRange(proc.RangeStart, proc.RangeEnd));
            }
            else if(!IsExactlyOneToothSelected(proc))
            {
                /*
                    if there is more than one tooth selected, but we can't use a range because
                    both supernumeraries and primaries are being used, then we need to pass the moth
                    for the oral cavity area
                */
                retVal.Add(OralCavityAreasAndDesignationsCodes["MOUTH"]); 
            }

            return retVal;
        }

        private static bool IsExactlyOneToothSelected(IClaimProcedureContainer proc)
        {
            return proc.RangeStart == proc.RangeEnd;
        }

        /// <summary>
        /// Same quadrant at both ends returns that quadrant's code. Otherwise the arch is judged
        /// from rangeStart alone: an upper-quadrant start gives "01", a lower one "02", anything
        /// else "00". Example: a start mapped to "10" and an end mapped to "20" differ, and "10" is
        /// UR, so the result is "01".
        /// </summary>
        private string GetAreaFromRange(ERallatoToothNumber rangeStart, ERallatoToothNumber rangeEnd)
        {
            // Also true when both ends map to "00", so such ranges return "00".
            if (IsRangeInOneQuadrant(rangeStart, rangeEnd))
            {
                return ToothQuadrantDesignationsCodes[rangeStart];
            }

            // Only rangeStart is checked, so a range from an upper tooth to a lower one also
            // returns the upper arch code.
            if (IsRangeInUpperArch(rangeStart))
            {
                return OralCavityAreasAndDesignationsCodes["UP"];
            }
            if (IsRangeInLowerArch(rangeStart))
            {
                return OralCavityAreasAndDesignationsCodes["LO"];
            }
            return OralCavityAreasAndDesignationsCodes["MOUTH"];
        }

        /// <summary>
        /// True when the start's quadrant code equals the LL or LR code, 30 or 40;
        /// IsRangeInUpperArch does the same with UR and UL, 10 or 20.
        /// </summary>
        private bool IsRangeInLowerArch(ERallatoToothNumber rangeStart)
        {
            return ToothQuadrantDesignationsCodes[rangeStart] == OralCavityAreasAndDesignationsCodes["LL"] ||
                   ToothQuadrantDesignationsCodes[rangeStart] == OralCavityAreasAndDesignationsCodes["LR"];
        }

        private bool IsRangeInUpperArch(ERallatoToothNumber rangeStart)
        {
            return ToothQuadrantDesignationsCodes[rangeStart] == OralCavityAreasAndDesignationsCodes["UR"] ||
                   ToothQuadrantDesignationsCodes[rangeStart] == OralCavityAreasAndDesignationsCodes["UL"];
        }

        private bool IsRangeInOneQuadrant(ERallatoToothNumber rangeStart, ERallatoToothNumber rangeEnd)
        {
            return ToothQuadrantDesignationsCodes[rangeStart] == ToothQuadrantDesignationsCodes[rangeEnd];
        }

        /// <summary>
        /// Both ends must have positive underlying values and differ; equal ends count as a single
        /// tooth, not a range.
        /// </summary>
        private bool IsThereARange(ERallatoToothNumber rangeStart, ERallatoToothNumber rangeEnd)
        {
            return (int)rangeStart > 0 && (int)rangeEnd > 0 && rangeStart != rangeEnd;
        }

        /// <summary>
        /// Mouth-level means no tooth string and a range start whose underlying value is 0.
        /// </summary>
        private static bool IsAreaMouth(string toothString, ERallatoToothNumber rangeStart)
        {
            return string.IsNullOrEmpty(toothString) && (int)rangeStart == 0;
        }

        //Supers + Primaries
        private void CreateAreaFromToothString(string toothString, List<string> oralCavityAreas)
        {
            string area;
            // Only an exact key match adds an area, so "S5" adds "02" while a list of tooth
            // numbers adds nothing.
            if (OralCavityAreasAndDesignationsCodes.TryGetValue(toothString, out area))
            {
                oralCavityAreas.Add(area);
            }
        }

        /// <summary>
        /// Uses the insurance's alternate procedure code when the preference is non-zero and the
        /// lookup returns one; otherwise the ADA code cut to five characters, so "D1234X" becomes
        /// "D1234".
        /// </summary>
        private string BuildProcedureCode(IClaimProcedureContainer proc, short InsuranceProcCodeDescriptionPreference)
        {
            string procedureCode = string.Empty;
            // Zero means no alternate code system, which skips the database lookup.
            if (InsuranceProcCodeDescriptionPreference != 0)
            {
                procedureCode = claimDao.LoadAltProcCodeString(proc.ProcedureCodeId, InsuranceProcCodeDescriptionPreference, connection);
            }
            // An empty alternate lookup falls back to the ADA code as well.
            if (string.IsNullOrEmpty(procedureCode))
            {
                procedureCode = proc.AdaCode.Length < 5 ? proc.AdaCode : proc.AdaCode.Substring(0, 5);
            }
            
            return procedureCode;
        }

        /// <summary>
        /// Builds the patient block: group number, member id and SSN without dashes, relationship
        /// to the subscriber from this claim's coverage, address and name details.
        /// </summary>
        private void BuildPatient(IClaim claim, IPelneroClaimDto dto)
        {
            PatientDto patient = new PatientDto();
            patient.InsurancePolicyGroupNbr = claim.Insurance.GroupNum;
            patient.MemberIdNbr = StripDashesFromNumber(claim.SubscriberID);
            patient.SocSecNbr = StripDashesFromNumber(claim.ClaimPatient.ActualSSN);
            // The returned value is this claim's relationship; the out value for the other
            // coverage is not used here.
            byte patientRelationship = GetRelationToPatientByte(claim, out byte otherClaimRelationship);
            ERelationToPatient relation = GetRelationToPatient(patientRelationship);
            patient.SubscriberRelCd = BuildSubscriberRelationshipCode(relation);
            patient.PatientAddress = BuildAddress(claim.ClaimPatient.ClaimAddress);
            patient.PatientInfo = BuildPatientInfo(claim.ClaimPatient);
            // Overwrites the empty qualifier that BuildPatientInfo sets.
            patient.PatientInfo.IdCodeQualifier = "MI";
            dto.Patient = patient;
        }

        /// <summary>
        /// Returns this claim's relationship and puts the other coverage's in the out value. Packed
        /// bits on the claim are used when usable; otherwise the patient's stored relationships are
        /// read, Items 1 and 2 for dental and 3 and 4 for medical, swapped for secondary claims.
        /// </summary>
        private byte GetRelationToPatientByte(IClaim claim, out byte otherClaimRelationship)
        {
            byte claimRelationship;
            if (!GetRelationshipToSubscriber(claim.InsType, claim.RelationToSubscriber, out claimRelationship, out otherClaimRelationship))
            {
                // A database call happens only when the packed bits are flagged unusable.
                Tuple<byte, byte, byte, byte> relationships = claimDao.GetPatientRelationships(claim.PatientId, connection);
                if (claim.InsType == EClaimInsType.PrimaryDentalClaim)
                {
                    claimRelationship = relationships.Item1;
                    otherClaimRelationship = relationships.Item2;
                }
                else if (claim.InsType == EClaimInsType.SecondaryDentalClaim)
                {
                    otherClaimRelationship = relationships.Item1;
                    claimRelationship = relationships.Item2;
                }
                else if (claim.InsType == EClaimInsType.PrimaryMedicalClaim)
                {
                    claimRelationship = relationships.Item3;
                    otherClaimRelationship = relationships.Item4;
                }
                else if (claim.InsType == EClaimInsType.SecondaryMedicalClaim)
                {
                    otherClaimRelationship = relationships.Item3;
                    claimRelationship = relationships.Item4;
                }
                else
                {
                    // Insurance types outside the four listed use the dental primary pairing.
                    claimRelationship = relationships.Item1;
                    otherClaimRelationship = relationships.Item2;
                }
            }
            return claimRelationship;
        }

        /// <summary>
        /// Values 1 to 4 map to Self, Spouse, Child and Other; 0 and any other value give
        /// NoRelation, which BuildSubscriberRelationshipCode sends as "21".
        /// </summary>
        private ERelationToPatient GetRelationToPatient(byte relationship)
        {
            ERelationToPatient relation = ERelationToPatient.NoRelation;
            switch (relationship)
            {
                case 1:
                    relation = ERelationToPatient.Self;
                    break;
                case 2:
                    relation = ERelationToPatient.Spouse;
                    break;
                case 3:
                    relation = ERelationToPatient.Child;
                    break;
                case 4:
                    relation = ERelationToPatient.Other;
                    break;
            }

            return relation;
        }

        /// <summary>
        /// Removes every dash; null and empty strings are returned unchanged, and "12-345" becomes
        /// "12345".
        /// </summary>
        private string StripDashesFromNumber(string actualNumber)
        {
            string strippedNumber = actualNumber;
            if (!string.IsNullOrEmpty(actualNumber))
            {
                strippedNumber = strippedNumber.Replace("-", string.Empty);
            }

            return strippedNumber;
        }

        /// <summary>
        /// Copies a claim address field for field, with an empty CountrySubCode; used for both
        /// patient and subscriber addresses.
        /// </summary>
        private AddressDto BuildAddress(IClaimAddress address)
        {
            return new AddressDto()
            {
                AddressId = address.AddressId,
                Address1 = address.Street,
                Address2 = address.Street2,
                CityName = address.City,
                CountryCd = address.Country,
                CountrySubCode = string.Empty,
                PostalCd = address.Zip,
                StateCd = address.State
            };
        }

        /// <summary>
        /// Shared by patient and subscriber blocks. The birth date is empty when unset, and gender
        /// is "M", "F", or "U" for any other value; callers set IdCodeQualifier afterwards.
        /// </summary>
        private EntityInfoDto BuildPatientInfo(IClaimPatient patient)
        {
            EntityInfoDto patientInfo = new EntityInfoDto()
            {
                PatientId = patient.PatientId,
                DateOfBirth = FormateDate(patient.BirthDate),
                FirstName = patient.FirstName,
                IdCode = string.Empty,
                IdCodeQualifier = string.Empty,
                IsPerson = true,
                LastOrgName = patient.LastName,
                MiddleName = patient.MiddleName,
                NameSuffix = string.Empty
            };
            // Only Male and Female have codes; any other ESex value is sent as "U".
            if (patient.Gender == ESex.Male)
            {
                patientInfo.GenderCd = "M";
            }
            else if (patient.Gender == ESex.Female)
            {
                patientInfo.GenderCd = "F";
            }
            else
            {
                patientInfo.GenderCd = "U";
            }

            return patientInfo;
        }

        /// <summary>
        /// Gives an empty string for DateTime.MinValue so unset dates are not sent as 00010101.
        /// </summary>
        private string FormateDate(DateTime date)
        {
            return date == DateTime.MinValue ? string.Empty : date.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Used for both the patient's and the other subscriber's relationship codes.
        /// </summary>
        private string BuildSubscriberRelationshipCode(ERelationToPatient relationship)
        {
            //default is 21, Unknown
            string relationshipCode = "21";
            switch (relationship)
            {
                case ERelationToPatient.Other:
                    relationshipCode = "G3";
                    break;
                case ERelationToPatient.Self:
                    relationshipCode = "18"; //self
                    break;
                case ERelationToPatient.Spouse:
                    relationshipCode = "01"; //spouse
                    break;
                case ERelationToPatient.Child:
                    relationshipCode = "19";    //Child
                    break;
            }

            return relationshipCode;
        }

        /// <summary>
        /// The override DAO picks which provider id bills and, separately, which provider supplies
        /// the address, from the billing, rendering and pay-to ids. The billing entry gets
        /// identifier "85" and specialty type "BI", and only one contact.
        /// </summary>
        private void BuildBillingProvider(IClaim claim, int insuranceId, IPelneroClaimDto dto)
        {
            // The chosen billing provider can differ from claim.ClaimBillingProvider.
            var claimBillingProvider = overrideBillingProviderDao.GetBillingProvider(claim.ClaimBillingProvider, claim.ClaimRenderingProvider, claim.ClaimPayToProvider);
            ProviderDto billingProvider = BuildProviderDTO(claimBillingProvider, insuranceId, claim.IsDental);
            // An override name replaces the provider's personal name with an organization name.
            BillingProviderOverrides(billingProvider.ProviderEntity);
            billingProvider.IdentifierCd = "85";
            billingProvider.SpecialtyTypeCd = "BI";
            // Address and contact phone come from this address provider, which can differ from the
            // billing provider chosen above.
            var billingAdressProvder = overrideBillingProviderDao.GetAddressProvider(claim.ClaimBillingProvider, claim.ClaimRenderingProvider, claim.ClaimPayToProvider);
            billingProvider.ProviderAddress = BuildProviderAddress(billingAdressProvder);
            billingProvider.ContactInformation1 = BuildContactInformation(claimBillingProvider, billingAdressProvder);
            billingProvider.ContactInformation2 = null;
            dto.BillingProvider = billingProvider;
        }

        /// <summary>
        /// A non-empty override name turns the entity into an organization with that name and no
        /// first or middle name; an empty value leaves the provider's own name.
        /// </summary>
        private void BillingProviderOverrides(IEntityInfoDto billingProviderEntityDto)
        {
            var overrideBilling = overrideBillingProviderDao.GetUseNonProvider();
            if (!string.IsNullOrEmpty(overrideBilling))
            {
                billingProviderEntityDto.LastOrgName = overrideBilling;
                billingProviderEntityDto.IsPerson = false;
                billingProviderEntityDto.FirstName = null;
                billingProviderEntityDto.MiddleName = null;
            }
        }

        /// <summary>
        /// The contact name comes from the admin contact of the billing provider, while the phone
        /// and extension come from the admin contact of the address provider.
        /// </summary>
        private ContactInformationDto BuildContactInformation(string prov, string addressProv)
        {
            var adminProvId = overrideBillingProviderDao.GetAdminContact(prov, connection);
            var adminAddrProvId = overrideBillingProviderDao.GetAdminContact(addressProv, connection);
            ProviderRecord adminProv = providerDao.Load(adminProvId, connection);
            ProviderRecord adminAddrProvider = providerDao.Load(adminAddrProvId, connection);
            ContactInformationDto retVal = new ContactInformationDto()
            {
                Name = adminProv.Name_FML
            };
            // An extension is sent only together with a phone number; an extension with no phone
            // is dropped.
            if (!string.IsNullOrEmpty(adminAddrProvider.Phone))
            {
                retVal.CommunicationNumber1 = adminAddrProvider.Phone;
                retVal.CommunicationQualifier1 = CONTACT_TELEPHONE;
                if (!string.IsNullOrEmpty(adminAddrProvider.Ext))
                {
                    retVal.CommunicationNumber2 = adminAddrProvider.Ext;
                    retVal.CommunicationQualifier2 = CONTACT_EXTENSION;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Empty fields become null rather than empty strings, and CountrySubCode is always null.
        /// </summary>
        private AddressDto BuildProviderAddress(string addressProviderId)
        {
            ProviderRecord addressProvider = providerDao.Load(addressProviderId, connection);
            return new AddressDto
            {
                Address1 = string.IsNullOrEmpty(addressProvider.Street) ? null : addressProvider.Street,
                Address2 = string.IsNullOrEmpty(addressProvider.Street2) ? null : addressProvider.Street2,
                CityName = string.IsNullOrEmpty(addressProvider.City) ? null : addressProvider.City,
                StateCd = string.IsNullOrEmpty(addressProvider.State) ? null : addressProvider.State,
                CountryCd = string.IsNullOrEmpty(addressProvider.Country) ? null : addressProvider.Country,
                PostalCd = string.IsNullOrEmpty(addressProvider.Zip) ? null : addressProvider.Zip,
                CountrySubCode = null
            };
        }

        /// <summary>
        /// Builds at most the first referring provider; ReferringProvider2 always stays null. No
        /// referral id returns before any lookup.
        /// </summary>
        private void BuildReferringProviders(ClmInfoRecord claimInfo, IPelneroClaimDto dto)
        {
            dto.ReferringProvider1 = null;
            dto.ReferringProvider2 = null;

            // A claim with no referral leaves both referring providers null.
            if (claimInfo.ReferralId == 0)
            {
                return;
            }

            ProviderDto referringProvider = new ProviderDto();
            // The referral record supplies the name and specialty, while the NPI and second id
            // come from the claim info fields.
            ReferralRecord referralInfo = claimDao.LoadReferral(claimInfo.ReferralId, connection);
            if (referralInfo.ReferralId == 0)
            {
                dto.ReferringProvider1 = referringProvider;
            }

            EntityInfoDto referringProviderEntity = new EntityInfoDto()
            {
                FirstName = string.IsNullOrEmpty(referralInfo.FirstName) ? null : referralInfo.FirstName,
                LastOrgName = string.IsNullOrEmpty(referralInfo.LastName) ? null : referralInfo.LastName,
                MiddleName = string.IsNullOrEmpty(referralInfo.MiddleName) ? null : referralInfo.MiddleName
            };

            referringProvider.SpecialtyTypeCd = "RF";
            referringProvider.IdentifierCd = "DN";
            referringProvider.PelneroProvId = null;

            // Only an NPI-type first reference fills the NPI and the entity's id and qualifier.
            if (claimInfo.RefIdNumberType == EReferralIdNumberType.NPI)
            {
                referringProvider.NPI = claimInfo.RefIdNumber;
                referringProviderEntity.IdCode = claimInfo.RefIdNumber;
                referringProviderEntity.IdCodeQualifier = USE_NPI;
            }

            if (referralInfo.SpecialtyId != 0)
            {
                referringProvider.SpecialtyCd = providerDao.LoadProviderSpecialtyString(ReferralSpecialtyDefType, referralInfo.SpecialtyId, connection);
            }

            // The second reference goes to exactly one field chosen by its type, license, tax id
            // or UPIN; other types are dropped.
            if (claimInfo.RefId2NumberType == EReferralIdNumberType.License)
            {
                referringProvider.StateLicNbr = claimInfo.RefId2Number;
            }
            else if (claimInfo.RefId2NumberType == EReferralIdNumberType.FedTaxId)
            {
                referringProvider.TIN = claimInfo.RefId2Number;
            }
            else if (claimInfo.RefId2NumberType == EReferralIdNumberType.Upin)
            {
                referringProvider.Upin = claimInfo.RefId2Number;
            }

            referringProvider.ProviderEntity = referringProviderEntity;

            dto.ReferringProvider1 = referringProvider;
        }

        /// <summary>
        /// A pay-to provider is sent only when its id differs from the billing provider's; equal
        /// strings such as "DR1" and "DR1" give null. It gets identifier "87" and its own address.
        /// </summary>
        private void BuildPayToProvider(string claimPayToProvider, string claimBillingProvider, bool isDental, int insuranceId, IPelneroClaimDto dto)
        {
            // String != compares values, not references.
            if (claimBillingProvider != claimPayToProvider)
            {
                ProviderDto payToProvider = BuildProviderDTO(claimPayToProvider, insuranceId, isDental);
                payToProvider.IdentifierCd = "87";
                payToProvider.ProviderAddress = BuildProviderAddress(claimPayToProvider);

                dto.PayToProvider = payToProvider;
            }
            else
            {
                dto.PayToProvider = null;
            }
        }

        /// <summary>
        /// Null when the provider's record Class is not 0; otherwise the provider gets specialty
        /// type "PE", identifier "82" and its address.
        /// </summary>
        private void BuildRenderingProvider(string claimRenderingProvider, bool isDental, int insuranceId, IPelneroClaimDto dto)
        {
            ProviderDto renderingProvider = BuildProviderDTO(claimRenderingProvider, insuranceId, isDental);

            // A null rendering provider leaves dto.RenderingProvider null, which later steps such
            // as the service facility code read.
            if (renderingProvider != null)
            {
                renderingProvider.SpecialtyTypeCd = "PE";
                renderingProvider.IdentifierCd = "82";
                renderingProvider.ProviderAddress = BuildProviderAddress(claimRenderingProvider);
            }

            dto.RenderingProvider = renderingProvider;
        }

        /// <summary>
        /// Loads a provider and fills its identifiers, preferring each carrier-specific reference
        /// over the field on the provider record. Returns null when Class is not 0. Every call
        /// makes 13 reference lookups, plus one more for Upin when the carrier's "1G" reference is
        /// empty.
        /// </summary>
        private ProviderDto BuildProviderDTO(string providerId, int insuranceId, bool isDental)
        {
            ProviderRecord prov = providerDao.Load(providerId, connection);
            ProviderDto providerDTO = new ProviderDto();
            // Class 0 is the only value that produces a provider dto.
            providerDTO.IsPrimaryProvider = prov.Class == 0;

            if (!providerDTO.IsPrimaryProvider)
            {
                return null;
            }

            // Each lookup is scoped to the claim's carrier id; an empty result means the record
            // field is used below.
            var refIdNPI = GetRefID(providerId, USE_NPI, insuranceId);
            var refIdSSN = GetRefID(providerId, USE_SSN, insuranceId);
            var refIdEI = GetRefID(providerId, "E1", insuranceId);
            var refIdG2 = GetRefID(providerId, "G2", insuranceId);
            var refIdG5 = GetRefID(providerId, "G5", insuranceId);
            var refIdLU = GetRefID(providerId, "LU", insuranceId);
            var refId24 = GetRefID(providerId, "24", insuranceId);
            var refId1G = GetRefID(providerId, "1G", insuranceId);
            var refId0B = GetRefID(providerId, "0B", insuranceId);
            var refId1C = GetRefID(providerId, "1C", insuranceId);
            var refId1D = GetRefID(providerId, "1D", insuranceId);
            var refId1A = GetRefID(providerId, "1A", insuranceId);
            var refId1B = GetRefID(providerId, "1B", insuranceId);

            // Example: a record NPI of "X" with a carrier "XX" reference of "Y" gives NPI "Y"; an
            // empty reference keeps "X".
            providerDTO.PelneroProvId = string.IsNullOrEmpty(refIdG5) ? prov.ProviderId : refIdG5;
            providerDTO.NPI = string.IsNullOrEmpty(refIdNPI) ? prov.NationalInsurancePlanId : refIdNPI;
            providerDTO.SocSecNbr = StripDashesFromNumber(string.IsNullOrEmpty(refIdSSN) ? prov.SSN : refIdSSN);
            providerDTO.StateLicNbr = string.IsNullOrEmpty(refId0B) ? prov.StateId : refId0B;
            providerDTO.TIN = string.IsNullOrEmpty(refId24) ? prov.AdaId : refId24;
            providerDTO.EmployerIdNbr = string.IsNullOrEmpty(refIdEI) ? prov.AdaId : refIdEI;
            providerDTO.SpecialtyCd = providerDao.LoadProviderSpecialtyString(ProviderSpecialtyDefType, prov.Specialty, connection);
            providerDTO.LocationNbr = string.IsNullOrEmpty(refIdLU) ? prov.OfficeNumber : refIdLU;
            providerDTO.ProvCommercialNbr = string.IsNullOrEmpty(refIdG2) ? prov.ProviderNumber : refIdG2;
            // Upin falls back to the same "1G" reference stored under RSC_PROVIDER_USE_BLUECROSS,
            // not to a record field.
            providerDTO.Upin = string.IsNullOrEmpty(refId1G) ? GetRefID(providerId, "1G", RSC_PROVIDER_USE_BLUECROSS) : refId1G;
            providerDTO.FeeSchedule = prov.FeeSchedule;
            providerDTO.ProvCommercialNbr = string.IsNullOrEmpty(refIdG2) ? prov.ProviderNumber : refIdG2;
            providerDTO.MedicareProvNbr = string.IsNullOrEmpty(refId1C) ? prov.MedicareId : refId1C;
            providerDTO.MedicaidProvNbr = string.IsNullOrEmpty(refId1D) ? prov.MedicaidId : refId1D;

            // Bluestate picks which of the two fields receives the number; both are filled from
            // the record's BlueCrossId, and the other field is null.
            if (prov.Bluestate == 0)
            {
                providerDTO.BlueCrossProvNbr = string.IsNullOrEmpty(refId1A) ? prov.BlueCrossId : refId1A;
                providerDTO.BlueShieldProvNbr = null;
            }
            else
            {
                providerDTO.BlueCrossProvNbr = null;
                providerDTO.BlueShieldProvNbr = string.IsNullOrEmpty(refId1B) ? prov.BlueCrossId : refId1B;
            }

            providerDTO.ProviderEntity = BuildProviderEntity(prov, providerDTO);

            return providerDTO;
        }

        private string GetRefID(string providerId, string refId, int insuranceCompanyId)
        {
            return providerDao.LoadRef(providerId, refId, insuranceCompanyId, connection);
        }

        /// <summary>
        /// Builds the provider's name entity and picks one identifier: NPI when the record has one,
        /// else TIN when the record has an AdaId, else SSN.
        /// </summary>
        private EntityInfoDto BuildProviderEntity(ProviderRecord prov, ProviderDto providerDto)
        {
            EntityInfoDto providerEntity = new EntityInfoDto();
            providerEntity.IsPerson = !prov.NonPerson;
            providerEntity.FirstName = prov.First;
            providerEntity.LastOrgName = prov.Last;
            providerEntity.MiddleName = prov.Initial;

            // The choice tests the record fields but sends the dto values, so a carrier reference
            // can change the value sent but not which qualifier is chosen.
            if (!string.IsNullOrEmpty(prov.NationalInsurancePlanId))
            {
                providerEntity.IdCode = providerDto.NPI;
                providerEntity.IdCodeQualifier = USE_NPI;
            }
            else if (!string.IsNullOrEmpty(prov.AdaId))
            {
                providerEntity.IdCode = providerDto.TIN;
                providerEntity.IdCodeQualifier = USE_TIN;
            }
            else
            {
                providerEntity.IdCode = providerDto.SocSecNbr;
                providerEntity.IdCodeQualifier = USE_SSN;
            }
            return providerEntity;
        }

        /// <summary>
        /// Primary and secondary dental claims are "Dental"; every other insurance type is
        /// "Medical". ReportName set here feeds the tax merge and fee schedule steps that follow.
        /// </summary>
        private void BuildClaimType(IClaim claim, string reportName, IPelneroClaimDto dto)
        {
            dto.ClaimType = (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.SecondaryDentalClaim) ? "Dental" : "Medical";
            dto.ClaimInsType = claim.InsType;
            dto.PelneroClaimId = claim.ClaimID;
            dto.ClaimSubscriberId = StripDashesFromNumber(claim.SubscriberID);
            dto.ReportName = reportName;
        }

        /// <summary>
        /// Builds the payer block from the claim's insurance and subscriber. This claim's payer is
        /// "P" on primary claims and "S" otherwise.
        /// </summary>
        private void BuildPayerDTO(IClaim claim, IPelneroClaimDto dto)
        {
            PayerDto payer = new PayerDto();

            payer.PayerId = claim.Insurance.PayerId;
            payer.PayerName = claim.Insurance.CompanyName;

            // Only the primary dental and primary medical types count as primary; every other type
            // gets "S".
            if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
            {
                payer.PayerRespCd = "P";
            }
            else
            {
                payer.PayerRespCd = "S";
            }

            payer.GrpPlanName = claim.Insurance.GroupName;
            payer.GrpNumber = claim.Insurance.GroupNum;
            payer.MemberIdNbr = StripDashesFromNumber(claim.SubscriberID);

            // "18" only when the patient is the subscriber; any other relationship sends an empty
            // string here.
            payer.RelationshipCd = (claim.PatientId == claim.ClaimSubscriber.PatientId) ? "18" : string.Empty;

            payer.ClaimOfficeNbr = claim.Insurance.CarrierIdNumber;
            payer.InsuranceTypeCd = null;
            payer.FilingIndCd = claim.Insurance.SourceOfPayment;
            payer.NaicCd = null;
            payer.TaxIdNbr = null;
            payer.PayerAddress.Address1 = claim.Insurance.CompanyStreet;
            payer.PayerAddress.Address2 = claim.Insurance.CompanyStreet2;
            payer.PayerAddress.CityName = claim.Insurance.CompanyCity;
            payer.PayerAddress.CountryCd = null;
            payer.PayerAddress.CountrySubCode = null;
            payer.PayerAddress.PostalCd = claim.Insurance.CompanyZip;
            payer.PayerAddress.StateCd = claim.Insurance.CompanyState;

            payer.SubscriberAddress = BuildAddress(claim.ClaimSubscriber.ClaimAddress);
            payer.SubscriberEntityInfo = BuildPatientInfo(claim.ClaimSubscriber);
            payer.SubscriberEntityInfo.IdCodeQualifier = "MI";
            // The value from GetClaimOfficeNumber is what the payer ends with, replacing the
            // carrier id number set above.
            payer.ClaimOfficeNbr = GetClaimOfficeNumber(payer.PayerId);

            dto.Payer = payer;
        }

        /// <summary>
        /// Looks up the payer's participation level and returns "NOCD" for levels "N", "B" or "C";
        /// any other level, including null, gives null.
        /// </summary>
        private string GetClaimOfficeNumber(string payerId)
        {
            string claimOffice = null;
            string participationLevel = insPayorDao.GetParticipationLevelByPayorId(payerId, connection);
            // The comparison is case-sensitive, so "n" does not match.
            if (string.Compare(participationLevel, "N", StringComparison.InvariantCulture) == 0
                || string.Compare(participationLevel, "B", StringComparison.InvariantCulture) == 0
                || string.Compare(participationLevel, "C", StringComparison.InvariantCulture) == 0)
            {
                claimOffice = "NOCD";
            }
            return claimOffice;
        }

        /// <summary>
        /// Static, so every instance shares the window handle captured by the first Execute call.
        /// </summary>
        private static nint activeWindowHandle = IntPtr.Zero;
    }
