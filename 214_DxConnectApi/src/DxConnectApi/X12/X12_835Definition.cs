/*
 * Holds a parsed X12 835 remittance as a tree. The X12_835Document class owns a Header struct, a
 * list of Loop_2000 provider summaries and a list of provider adjustments; each Loop_2000 holds
 * Loop_2100 claims, and each claim holds Loop_2110 service lines. Every collection starts null and
 * is created by its Add method on first use, so a kind of segment that never appears leaves a null
 * list, not an empty one. Because the loops are structs, fill a loop's lists before adding it to
 * its parent, since lists created after the copy stay on the caller's copy only.
 */
using System.Collections.Generic;

namespace DxConnectApi.X12
{
    /// <summary>
    /// A class, so the header and the lists can be filled in place through one shared reference
    /// while segments are read.
    /// </summary>
    public class X12_835Document
    {
        /// <summary>
        /// Calling header.AddPayerIdent on this field changes the stored struct itself. Copying
        /// header into a local and adding there leaves this field unchanged until the local is
        /// assigned back.
        /// </summary>
        public Header header;

        //Payment remittance for each claim and/or service
        public List<Loop_2000> Details = null;

        public List<PLB_Info> aProviderAdjustment = null;

        public SE_Info TransactionSetTrailer;


        /// <summary>
        /// Details stays null for a document with no Loop_2000 entries, so readers must check for
        /// null before iterating. loop2000Info is stored by value, so a later Add on the caller's
        /// variable reaches the stored copy only if that list already existed before this call.
        /// </summary>
        public void AddDetails(Loop_2000 loop2000Info)
        {
            if (Details == null)
            {
                Details = new List<Loop_2000>();
            }
            Details.Add(loop2000Info);
        }

        /// <summary>
        /// Same lazy creation as AddDetails; aProviderAdjustment stays null when no adjustment is
        /// ever added.
        /// </summary>
        public void AddProviderAdjustment(PLB_Info plbInfo)
        {
            if (aProviderAdjustment == null)
            {
                aProviderAdjustment = new List<PLB_Info>();
            }
            aProviderAdjustment.Add(plbInfo);
        }
    }

    /// <summary>
    /// Data at the header level
    /// </summary>
    public struct Header
    {
        public ST_Info TransactionSet;

        //Heading data
        public BPR_Info FinancialInfo;

        public TRN_Info ReassociationTraceNum;

        public CUR_Info ForeignCurrencyInfo;
        public REF_Info RecieverIdent;
        public REF_Info VersionIdent;
        public DTM_Info ProductDate;

        //Payer Identification
        public N1_Info PayerId;
        public N3_Info PayerAddress;
        public N4_Info PayerCity;

        public List<REF_Info> aPayerIdent;
        public PER_Info PayerContactInfo;

        //Payee Identification - start new bundle
        public N1_Info PayeeId;
        public N3_Info PayeeAddress;
        public N4_Info PayeeCity;

        public List<REF_Info> aPayeeAdditionalInfo;


        /// <summary>
        /// The 4 is only a starting capacity. The list grows past it, so it does not limit how many
        /// REF entries a payer may have.
        /// </summary>
        public void AddPayerIdent(REF_Info refInfo)
        {
            if (aPayerIdent == null)
            {
                aPayerIdent = new List<REF_Info>(4);
            }
            aPayerIdent.Add(refInfo);
        }

        public void AddPayeeAddInfo(REF_Info refInfo)
        {
            if (aPayeeAdditionalInfo == null)
            {
                aPayeeAdditionalInfo = new List<REF_Info>();
            }
            aPayeeAdditionalInfo.Add(refInfo);
        }

    }

    /// <summary>
    /// Provider summary information (Transaction Level)
    /// </summary>
    public struct Loop_2000{
        public LX_Info HeaderNum;
        public TS3_Info ProviderSummary;
        public TS2_Info ProviderSupplement;

        /// <summary>
        /// Each payment
        /// </summary>
        public List<Loop_2100> aClaimPaymentInfo;

        /// <summary>
        /// Called as Details[i].AddPaymentInfo(x), this runs on a temporary copy. The stored
        /// element sees the new claim only if aClaimPaymentInfo was already non-null, because then
        /// both copies point at the same list; otherwise read the element, add, and write it back.
        /// </summary>
        public void AddPaymentInfo(Loop_2100 loop2100)
        {
            if (aClaimPaymentInfo == null)
            {
                aClaimPaymentInfo = new List<Loop_2100>();
            }
            aClaimPaymentInfo.Add(loop2100);
        }
    }

    /// <summary>
    /// Claim Payment Information (Claim Level)
    /// </summary>
    public struct Loop_2100
    {
        public CLP_Info ClaimPaymentInfo;

        //Claim Adjustment where you can have multiple
        public List<CAS_Info> aClaimAdjustments;

        //Claim names
        public NM1_Info PatientName;
        /// <summary>
        /// Each of these fields holds one segment, so a second assignment replaces the first,
        /// unlike the list fields below.
        /// </summary>
        public NM1_Info InsuredName;
        public NM1_Info CorrectedName;
        public NM1_Info ServiceProviderName;
        public NM1_Info CrossoverName;

        //This type of segment could be 1 per payment
        public List<NM1_Info> aCorrectedPPName;

        public MIA_Info InPatientAdjucation;
        public MOA_Info OutPatientAdjucation;

        public List<REF_Info> aRelatedClaimIds;
        public List<REF_Info> aRenderingProviderIds;
        public List<DTM_Info> aClaimDates;
        public List<PER_Info> aClaimContactInfo;
        public List<AMT_Info> aClaimSupplamentalInfo;
        public List<QTY_Info> aClaimSupplmentalQuantity;

        //Each payment service info
        public List<Loop_2110> aServicePaymentInfo;

        /// <summary>
        /// Each Add method in this struct follows the same pattern: create the list on first call,
        /// then append. Entries keep the order in which they were added, and duplicates are kept as
        /// separate entries.
        /// </summary>
        public void AddClaimAdjustments(CAS_Info casInfo)
        {
            if (aClaimAdjustments == null)
            {
                aClaimAdjustments = new List<CAS_Info>();
            }
            aClaimAdjustments.Add(casInfo);
        }

        public void AddCorrectedPPName(NM1_Info nm1Info)
        {
            if (aCorrectedPPName == null)
            {
                aCorrectedPPName = new List<NM1_Info>(2);
            }
            aCorrectedPPName.Add(nm1Info);
        }

        /// <summary>
        /// The capacities passed in this struct only presize the lists; adding more entries than
        /// the number given just grows the list.
        /// </summary>
        public void AddRelatedCliamId(REF_Info refInfo)
        {
            if (aRelatedClaimIds == null)
            {
                aRelatedClaimIds = new List<REF_Info>(5);
            }
            aRelatedClaimIds.Add(refInfo);
        }

        public void AddRenderingProviderIds(REF_Info refInfo)
        {
            if (aRenderingProviderIds == null)
            {
                aRenderingProviderIds = new List<REF_Info>(10);
            }
            aRenderingProviderIds.Add(refInfo);
        }

        public void AddClaimDates(DTM_Info dtmInfo)
        {
            if (aClaimDates == null)
            {
                aClaimDates = new List<DTM_Info>(4);
            }
            aClaimDates.Add(dtmInfo);
        }

        public void AddClaimContactInfo(PER_Info perInfo)
        {
            if (aClaimContactInfo == null)
            {
                aClaimContactInfo = new List<PER_Info>(3);
            }
            aClaimContactInfo.Add(perInfo);
        }

        public void AddClaimSupplamentalInfo(AMT_Info amtInfo)
        {
            if (aClaimSupplamentalInfo == null)
            {
                aClaimSupplamentalInfo = new List<AMT_Info>(14);
            }
            aClaimSupplamentalInfo.Add(amtInfo);
        }

        public void AddClaimSupplmentalQuantity(QTY_Info qtyInfo)
        {
            if (aClaimSupplmentalQuantity == null)
            {
                aClaimSupplmentalQuantity = new List<QTY_Info>(15);
            }
            aClaimSupplmentalQuantity.Add(qtyInfo);
        }

        /// <summary>
        /// Adding a Loop_2110 copies it. Fill its dates, adjustments and other lists before this
        /// call, or lists created later exist only on the caller's copy.
        /// </summary>
        public void AddServicePaymentInfo(Loop_2110 loop2110)
        {
            if (aServicePaymentInfo == null)
            {
                aServicePaymentInfo = new List<Loop_2110>(15);
            }
            aServicePaymentInfo.Add(loop2110);
        }
    }

    /// <summary>
    /// Service payment weed by service
    /// </summary>
    public struct Loop_2110
    {
        /// <summary>
        /// Single service segment; the lists below hold the repeating segments that belong to this
        /// one service line.
        /// </summary>
        public SVC_Info ServicePaymentInfo;

        public List<DTM_Info> aServiceDates;

        public List<CAS_Info> aServiceAdjustments;

        public List<REF_Info> aServiceIdent;

        public List<REF_Info> aRendingProvInfo;

        //Info amounts
        public List<AMT_Info> aServiceSupplementAmounts;

        public List<QTY_Info> aServiceSupplementalQuanities;

        public List<LQ_Info> aHealthCareRemarkCodes;

        /// <summary>
        /// Loop_2110 is the innermost level and holds no further loops, so its methods only append
        /// segments to lazily created lists.
        /// </summary>
        public void AddServiceDates(DTM_Info dtmInfo)
        {
            if (aServiceDates == null)
            {
                aServiceDates = new List<DTM_Info>(3);
            }
            aServiceDates.Add(dtmInfo);
        }

        public void AddServiceAdjustments(CAS_Info casInfo)
        {
            if (aServiceAdjustments == null)
            {
                aServiceAdjustments = new List<CAS_Info>();
            }
            aServiceAdjustments.Add(casInfo);
        }

        public void AddServiceIdent(REF_Info refInfo)
        {
            if (aServiceIdent == null)
            {
                aServiceIdent = new List<REF_Info>(7);
            }
            aServiceIdent.Add(refInfo);
        }

        public void AddRendingProvInfo(REF_Info refInfo)
        {
            if (aRendingProvInfo == null)
            {
                aRendingProvInfo = new List<REF_Info>(10);
            }
            aRendingProvInfo.Add(refInfo);
        }

        public void AddServiceSupplementAmounts(AMT_Info amtInfo)
        {
            if (aServiceSupplementAmounts == null)
            {
                aServiceSupplementAmounts = new List<AMT_Info>(12);
            }
            aServiceSupplementAmounts.Add(amtInfo);
        }

        public void AddServiceSupplementalQuanities(QTY_Info qtyInfo)
        {
            if (aServiceSupplementalQuanities == null)
            {
                aServiceSupplementalQuanities = new List<QTY_Info>(6);
            }
            aServiceSupplementalQuanities.Add(qtyInfo);
        }

        /// <summary>
        /// Uses the default list capacity. As with the others, aHealthCareRemarkCodes stays null
        /// for a service line that has no remark codes.
        /// </summary>
        public void AddHealthCareRemarkCodes(LQ_Info lqInfo)
        {
            if (aHealthCareRemarkCodes == null)
            {
                aHealthCareRemarkCodes = new List<LQ_Info>();
            }
            aHealthCareRemarkCodes.Add(lqInfo);
        }
    }
}
