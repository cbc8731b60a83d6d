/*
 * Plain structs that each hold one X12 segment, named by its segment ID, with every element kept
 * as a raw string. Nothing here parses, checks or converts values, so amounts, dates and codes
 * stay text, and a default instance has every field null. Because these are structs, they copy on
 * assignment. Filling a copy leaves the original unchanged, so callers must store the struct back
 * after setting its fields.
 */
namespace DxConnectApi.X12 {
    // ReSharper disable InconsistentNaming
    // ReSharper disable NotAccessedField.Global
    // ReSharper disable IdentifierTypo
    public struct AMT_Info {
        public string sQualifier;
        public string sAmount;
    };

    /// <summary>
    /// BPR is the payment header. It holds totals, the credit or debit flag, the payment method and
    /// format, sender and provider bank details, and the check issue date.
    /// </summary>
    public struct BPR_Info {
        public string sTransactionCode;
        public string sTotalProviderAmount;
        public string sCreditOrDebitFlagCode;
        public string sPaymentMethodCode;
        public string sPaymentFormatCode;
        public string sDFIId;
        public string sSenderDFINumber;
        public string sAccountQualifier;
        public string sSenderBankNumber;
        public string sOrgCompanyId;
        public string sOrgCompanySuppCode;
        /// <summary>
        /// sDFI_Id is a separate field from sDFIId above, so writers must pick the intended one.
        /// </summary>
        public string sDFI_Id;
        public string sProviderBankId;
        public string sAccountNumberQualifier;
        public string sProviderAccountNumber;
        public string sCheckIssueDate;
    };

    /// <summary>
    /// CAS holds one adjustment group code followed by six reason, amount and quantity triples. The
    /// first triple has no number suffix, and unused triples stay null.
    /// </summary>
    public struct CAS_Info {
        public string sAdjGroupCode;
        public string sAdjReasonCode;
        public string sMonitaryAmount;
        public string sQuantity;
        public string sAdjReasonCode2;
        public string sMonitaryAmount2;
        public string sQuantity2;
        public string sAdjReasonCode3;
        public string sMonitaryAmount3;
        public string sQuantity3;
        public string sAdjReasonCode4;
        public string sMonitaryAmount4;
        public string sQuantity4;
        public string sAdjReasonCode5;
        public string sMonitaryAmount5;
        public string sQuantity5;
        public string sAdjReasonCode6;
        public string sMonitaryAmount6;
        public string sQuantity6;
    };

    /// <summary>
    /// CLP holds one claim's identifiers, status, charged, paid and patient amounts, filing code
    /// and related codes.
    /// </summary>
    public struct CLP_Info {
        public string sClaimSubmittersId;
        public string sClaimStatusCode;
        public string sTotalClaimAmount;
        public string sClaimPayAmount;
        public string sPatientResponseAmount;
        public string sClaimFilingCode;
        public string sPayerClaimControlNum;
        public string sFacilityCode;
        public string sFrequencyCode;
        /// <summary>
        /// sFrequencyCode and sClaimFrequencyCode are two distinct fields.
        /// </summary>
        public string sClaimFrequencyCode;
        public string sDiagGroupCode;
        public string sDiagGroupWeight;
        public string sDischargeFraction;
    };

    public struct CUR_Info {
        public string sIdCode;
        public string sCurrencyCode;
    };

    /// <summary>
    /// DTM holds a qualifier naming the date, then the date, time and time code, and an optional
    /// period format and period.
    /// </summary>
    public struct DTM_Info {
        public string sDateTimeQualifier;
        public string sDate;
        public string sTime;
        public string sTimeCode;
        public string sDateTimePeriodFormater;
        public string sDateTimePeriod;
    };

    /// <summary>
    /// In LQ, FormId has no s prefix, unlike the other fields, so code must use that exact name.
    /// </summary>
    public struct LQ_Info {
        public string sFormIdCode;
        public string FormId;
    };

    public struct LX_Info {
        public string sAssignedNumber;
    };

    /// <summary>
    /// MIA holds inpatient adjudication amounts and counts. Remark code 1 sits among the amounts,
    /// while codes 2 to 5 come near the end.
    /// </summary>
    public struct MIA_Info {
        public string sCoveredDaysCount;
        public string sPPSOperationOuterAmount;
        public string sPhychDaysCount;
        public string sClaimDRGAmount;
        public string sRemarkCode1;
        public string sClaimShareAmount;
        public string sClaimMSPAmount;
        public string sClaimPPSAmount;
        public string sPPSFSPDRGAmount;
        public string sPPSHSPDRGAmount;
        public string sPSSDSHDRGAmount;
        public string sOldCapitalAmount;
        public string sPPSIMEAmount;
        public string sPPSHospitalDRGAmount;
        public string sCostReportDayCount;
        public string sPPSDRGAmount;
        public string sClaimPPSOutlinerAmount;
        public string sIndirectTeachingAmount;
        public string sNonpayableAmount;
        public string sRemarkCode2;
        public string sRemarkCode3;
        public string sRemarkCode4;
        public string sRemarkCode5;
        public string sPPSCapAmount;
    };

    /// <summary>
    /// MOA holds a rate, an HCPCS payable amount, five remark code slots, then two more amounts.
    /// </summary>
    public struct MOA_Info {
        public string sOutpatReimburseRate;
        public string sHCPCSPayableAmt;
        public string sRemarksCode1;
        public string sRemarksCode2;
        public string sRemarksCode3;
        public string sRemarksCode4;
        public string sRemarksCode5;
        public string sESRDPaidAmt;
        public string sProfessionalCompAmt;
    };

    /// <summary>
    /// N1 holds sPRPayer, then the party's name, id qualifier and id.
    /// </summary>
    public struct N1_Info {
        public string sPRPayer;
        public string sPayerName;
        public string sIdQualifier;
        public string sPayerId;
    };

    /// <summary>
    /// N3 holds up to two street lines, and the second stays null when absent.
    /// </summary>
    public struct N3_Info {
        public string sStreet1;
        public string sStreet2;
    };

    public struct N4_Info {
        public string sCity;
        public string sState;
        public string sPostalCode;
        public string sCountryCode;
    };

    /// <summary>
    /// NM1 holds the entity id code and type, the name parts, then an id qualifier and the id in
    /// sIdCode.
    /// </summary>
    public struct NM1_Info {
        public string sEntityIdCode;
        public string sEntityType;
        public string sLName;
        public string sFName;
        public string sMI;
        public string sTitle;
        public string sSufix;
        public string sQualifier;
        public string sIdCode;
    };

    /// <summary>
    /// PER holds a contact function and name, then three qualifier and number pairs, the last pair
    /// named as unused.
    /// </summary>
    public struct PER_Info {
        public string sFunctionCode;
        public string sName;
        public string sQualifier;
        public string sCommNumber;
        public string sExtQualifer;
        public string sExtCommNumber;
        public string sUnusedQualifier;
        public string sUnusedComNumber;
    };

    /// <summary>
    /// PLB holds a provider id and fiscal period date, then six adjustment id and amount pairs
    /// whose names vary. Pair 1 uses sProviderAdjId1 and sProviderAdjAmount1. Pairs 2 and 3 use
    /// sAdjustmentId with sProviderAdjAmount. Pairs 4 to 6 use sAdjustmentId with
    /// sAdjustmentAmount.
    /// </summary>
    public struct PLB_Info {
        public string sProviderId;
        public string FiscalPeriodDate;
        public string sProviderAdjId1;
        public string sProviderAdjAmount1;
        public string sAdjustmentId2;
        public string sProviderAdjAmount2;
        public string sAdjustmentId3;
        public string sProviderAdjAmount3;
        public string sAdjustmentId4;
        public string sAdjustmentAmount4;
        public string sAdjustmentId5;
        public string sAdjustmentAmount5;
        public string sAdjustmentId6;
        public string sAdjustmentAmount6;
    };

    public struct QTY_Info {
        public string sQualifier;
        public string sQuantity;
    };

    /// <summary>
    /// REF holds a qualifier saying what kind of reference follows, and the identifier.
    /// </summary>
    public struct REF_Info {
        public string sQualifer;
        public string sIdentifier;
    };

    /// <summary>
    /// SE holds the transaction set's segment count and its control number, which matches
    /// sControlId in the ST that opened the set.
    /// </summary>
    public struct SE_Info {
        public string sNumberOfSegments;
        public string sTransactionSetCntl;
    };

    public struct ST_Info {
        public string sSetCodeId;
        public string sControlId;
    };

    /// <summary>
    /// SVC holds a service code with charge and paid amounts and units, plus a second qualifier and
    /// code pair and the original units.
    /// </summary>
    public struct SVC_Info {
        public string sServiceIdQualifier;
        public string sServiceIdCode;
        public string sChargeAmount;
        public string sProviderPayAmount;
        public string sNUBCRCode;
        public string sUnitsOfService;
        public string sCompositeMedProcId;
        public string sServiceIdQualifier2;
        public string sServiceIdCode2;
        public string sOrgUnitsOfService;
    };

    /// <summary>
    /// TRN holds the trace type, the check or trace number, and the originating company ids.
    /// </summary>
    public struct TRN_Info {
        public string sTraceTypeCode;
        public string sCheckTraceNumber;
        public string sOrgComanyId;
        public string sOrgCompanySupplementalCode;
    };

    /// <summary>
    /// TS2 holds provider-level supplemental totals, counts and averages, all as text.
    /// </summary>
    public struct TS2_Info {
        public string sTotalDRGAmount;
        public string sTotalFederalSpecificAmount;
        public string sTotalHospitalSpecificAmount;
        public string sTotalDisproportionShareAmount;
        public string sTotalCapitalAmount;
        public string sTotalIndirectEducateAmount;
        public string sTotalOutlierDayCount;
        public string sTotalDayOutlierAmount;
        public string sTotalCostOutlierAmount;
        public string sAvgDRGLenghtOfStay;
        public string sTotalDischargeCount;
        public string sTotalCostReportDayCount;
        public string sTotalCoveredDayCount;
        public string sTotalNoncoveredDayCount;
        public string sTotalMSPPassthroughAmount;
        public string sAvgDRGWeight;
        public string sTotalPPSCapFSPDRGAmount;
        public string sTotalPPSCapHSPDRGAmount;
        public string sTotalPPSDSHDRGAmount;
    };

    /// <summary>
    /// TS3 holds a provider summary for one fiscal period: the claim count and the charge, payment
    /// and adjustment totals.
    /// </summary>
    public struct TS3_Info {
        public string sProviderId;
        public string sFacilityCode;
        public string sFiscalPeriodDate;
        public string sClaimCount;
        public string sClaimChargeAmount;
        public string sCoveredChargeAmount;
        public string sNoncoveredChargeAmount;
        public string sDeniedChargeAmount;
        public string sProviderPaymentAmount;
        public string sInterestAmount;
        public string sContractualAdjAmount;
        public string sGrammRRAmount;
        public string sMSPPayerAmount;
        public string sBloodDeductibleAmount;
        public string sNonLabChargeAmount;
        public string sCoinsuranceAmount;
        public string sHCPCSReportedChargeAmount;
        public string sHCPCSPayableAmount;
        public string sDeductibleAmount;
        public string sProfessionaComponentAmount;
        public string sMSPPatLiabilityAmount;
        public string sPatientReimburseAmount;
        public string sPIPClaimCount;
        public string sPIPAdjAmount;
    };

    // ReSharper restore InconsistentNaming
    // ReSharper restore NotAccessedField.Global
    // ReSharper restore IdentifierTypo
}
