/*
 * Parses an X12 835 remittance string into a list of X12_835Document objects, adding one document
 * for each ST that the transaction-set loop reaches, using the FrameworkEDI library and an SEF
 * schema file. Read loads the schema and the string into a forward-only ediDocument and walks its
 * segments once through the shared m_CurrentSegment cursor. Each reader method expects the cursor
 * on the first segment it handles, copies element values into the matching model object, and
 * leaves the cursor on the first segment it did not take. As a result, the order of calls in Read
 * and in the loop readers follows the segment order of the file: envelope, header and 1000 loops,
 * the 2000, 2100 and 2110 detail loops, then PLB and SE. Segments that no reader takes are stepped
 * over, so their content does not appear in the result.
 */
using Edidev.FrameworkEDI;
using System;
using System.Collections.Generic;

namespace DxConnectApi.X12
{
    /// <summary>
    /// 835 4010
    /// </summary>
    public class Read835
    {

        /// <summary>
        /// Schema file used by the parameterless constructor; Read passes it to LoadSchema as
        /// given, with no directory added.
        /// </summary>
        const string DEFAULT_SEF_FILE = "835_4010.SEF";
        /// <summary>
        /// Parsed document for the current Read call; a new one replaces it at the start of each
        /// call, and it is closed and disposed at the end.
        /// </summary>
        private Edidev.FrameworkEDI.ediDocument m_EdiDoc = null;
        /// <summary>
        /// Transaction set being filled; each ST in Read's inner loop starts a new one, which is
        /// added to the result list after its summary table.
        /// </summary>
        private X12_835Document m_Current835Doc = null;
        /// <summary>
        /// The one cursor shared by every reader method: each reads elements from this segment and
        /// moves it with Next(), and null marks the end of the data, which ends Read's outer loop.
        /// </summary>
        private Edidev.FrameworkEDI.ediDataSegment m_CurrentSegment = null;
        /// <summary>
        /// Schema path handed to LoadSchema in Read; fixed at construction and not changed by Read.
        /// </summary>
        private string m_SEF_File = DEFAULT_SEF_FILE;

        /// <summary>
        /// Keeps the default schema file name.
        /// </summary>
        public Read835()
        {
        }
        /// <summary>
        /// The given path is stored unchecked and first used when Read loads the schema.
        /// </summary>
        public Read835(string sSEFFile)
        {
            m_SEF_File = sSEFFile;
        }

        /// <summary>
        /// Parses one 835 string and returns the transaction sets it finds, in the order they are
        /// read. The document, schema and cursor live in instance fields for the whole call, so two
        /// Read calls running at once on one instance would share them; calls made one after
        /// another each start from a fresh ediDocument.
        /// </summary>
        public List<X12_835Document> Read(string sInput835FileString)
        {
            // A new document for each call, so nothing from an earlier input stays in the parser.
            ediDocument.Set(ref m_EdiDoc, new ediDocument());
            ediSchemas eSchemas = null;
            ediSchemas.Set(ref eSchemas, m_EdiDoc.GetSchemas());
            // Turned off before LoadSchema so that parsing follows the SEF file loaded below
            // rather than the library's built-in standards reference.
            eSchemas.EnableStandardReference = false;
            // A forward-only cursor visits segments once and in order, which is why every reader
            // consumes segments strictly in sequence and never steps back.
            m_EdiDoc.CursorType = DocumentCursorTypeConstants.Cursor_ForwardOnly;
            ediSchema eSchema = null;
            // The schema is loaded before the EDI string so that the segments are parsed against
            // it; its handle is kept only so that it can be disposed at the end.
            ediSchema.Set(ref eSchema, m_EdiDoc.LoadSchema(m_SEF_File, SchemaTypeIDConstants.Schema_Standard_Exchange_Format));
            m_EdiDoc.LoadEdiString(sInput835FileString);
            // The cursor starts on the first segment, and from here on only Next() moves it.
            ediDataSegment.Set(ref m_CurrentSegment, m_EdiDoc.FirstDataSegment);

            // Stays empty when no ISA or GS segment is found.
            List<X12_835Document> list835Docs = new List<X12_835Document>();
            // The outer loop skips every segment that is not ISA or GS. A file with neither produces
            // an empty list, and the loop ends only once Next() returns null.
            while (m_CurrentSegment != null)
            {
                // An envelope start begins the read of a whole interchange: header, every ST set,
                // then trailer. Example: ISA, GS, ST…SE, ST…SE, GE, IEA yields two documents in
                // one pass through this branch.
                if (m_CurrentSegment.ID.Equals("ISA") || m_CurrentSegment.ID.Equals("GS"))
                {
                    // ISA and GS are consumed only when the segment's Area is 0, the value this
                    // code uses for the envelope.
                    if (m_CurrentSegment.Area == 0)
                    {
                        SetEnvelopeHeader();
                    }
                    while (m_CurrentSegment.ID.Equals("ST")) //empty loop is allowed(table 1 header and 3 summary could have 0 segment)
                    {
                        // A fresh document for each ST, so data from one set never carries into
                        // the next.
                        m_Current835Doc = new X12_835Document();

                        // Area 1 is the header table; SetTable1Header always assigns the out
                        // field, so the header is a new object even when no header segment
                        // matches.
                        if (m_CurrentSegment.Area == 1)
                        {
                            SetTable1Header(out m_Current835Doc.header);
                        }

                        // Each pass builds one Loop_2000 from an LX group; the loop continues
                        // while the cursor stays in Area 2, so the detail readers must move past
                        // every segment they handle.
                        while (m_CurrentSegment.Area == 2)
                        {
                            Loop_2000 info = new Loop_2000();
                            setTable2_Detail(ref info);
                            m_Current835Doc.AddDetails(info);
                        }

                        // Area 3 holds PLB and SE; after it, an ST starts another set in the
                        // enclosing loop and any other segment ends that loop.
                        if (m_CurrentSegment.Area == 3)
                        {
                            // Passed by ref so that the PLB entries and the SE trailer land on the
                            // set being built.
                            setTable3_Summary(ref m_Current835Doc);
                        }
                        // Added even when its tables were empty, so each pass of the ST loop
                        // yields one list entry.
                        list835Docs.Add(m_Current835Doc);
                    }
                    // Consumes GE and IEA if present; anything else stays current, and the outer
                    // loop either restarts on a GS or ISA or steps over it.
                    setX12EnvelopeTrailer();
                }
                else
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }

            // The models were filled with element values during the walk, so the schema and
            // document are released here before returning.
            eSchema.Dispose();
            m_EdiDoc.Close();
            m_EdiDoc.Dispose();

            return list835Docs;
        }

        #region segment setting
        /// <summary>
        /// these segments are never used in the software
        /// </summary>
        protected void SetEnvelopeHeader()
        {
            //Segment:  Interchange Control Header ISA
            if (m_CurrentSegment.ID.Equals("ISA"))
            {
                // ISA is consumed before GS is tested, so ISA followed by GS both pass. A GS
                // reached without an ISA, as when Read meets a second functional group, is still
                // consumed.
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment:  Functional Group Header GS
            if (m_CurrentSegment.ID.Equals("GS"))
            {
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }

        }

        /// <summary>
        /// these segments are never used in the software
        /// </summary>
        protected void setX12EnvelopeTrailer()
        {
            //Segment:  Functional Group Trailer GE
            if (m_CurrentSegment.ID.Equals("GE"))
            {
                // GE is consumed before IEA is tested. After a GE that is not followed by IEA, the
                // cursor rests on the next segment, and if that is a new GS, Read's outer loop
                // picks it up.
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment:  Interchange Control Trailer IEA
            if (m_CurrentSegment.ID.Equals("IEA"))
            {
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
        }

        /// <summary>
        /// contains set information from table 1 header and Loop 1000
        /// </summary>
        /// <param name="header">header structure to be filled </param>
        protected void SetTable1Header(out Header header)
        {
            // An out parameter must be assigned before any return, so a fresh Header is created
            // before any segment is checked.
            header = new Header();
            // An empty LoopSection marks segments that sit outside any loop. Each header segment
            // is optional and is taken in the fixed order ST, BPR, TRN, CUR, REF, DTM; a segment
            // that appears out of that order is not read by this block.
            if (m_CurrentSegment.LoopSection.Equals(""))
            {
                //Segment: Transaction Set Header ST
                if (m_CurrentSegment.ID.Equals("ST"))
                {
                    header.TransactionSet = new ST_Info();
                    SetSegST(ref header.TransactionSet);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Financial Information BPR
                if (m_CurrentSegment.ID.Equals("BPR"))
                {
                    header.FinancialInfo = new BPR_Info();
                    SetSegBPR(ref header.FinancialInfo);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Reassociation Trace Number TRN
                if (m_CurrentSegment.ID.Equals("TRN"))
                {
                    header.ReassociationTraceNum = new TRN_Info();
                    setSegTRN(ref header.ReassociationTraceNum);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Foreign Currency Information Currency CUR
                if (m_CurrentSegment.ID.Equals("CUR"))
                {
                    header.ForeignCurrencyInfo = new CUR_Info();
                    setSegCUR(ref header.ForeignCurrencyInfo);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Receiver Identification REF and Version Identification REF
                if (m_CurrentSegment.ID.Equals("REF")) //Max use 2
                {
                    // Records whether a REF was taken. Example: with REF*EV followed by REF*F2,
                    // the EV test takes the first segment, and the F2 test then runs on the
                    // segment after it, so both are read in one pass.
                    bool bGoNextSegment = false;
                    //Receiver Identification
                    if (GetDataValue(1).Equals("EV"))
                    {
                        bGoNextSegment = true;
                        header.RecieverIdent = new REF_Info();
                        setSegREF(ref header.RecieverIdent);
                        ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                    }
                    //Version Identification
                    if (GetDataValue(1).Equals("F2"))
                    {
                        bGoNextSegment = true;
                        header.VersionIdent = new REF_Info();
                        setSegREF(ref header.VersionIdent);
                        ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                    }
                    // Reached only when the REF carried neither EV nor F2; that REF is stepped
                    // over so that the DTM check sees the next segment.
                    if (bGoNextSegment == false)
                        ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Production Date DTM
                if (m_CurrentSegment.ID.Equals("DTM"))
                {
                    header.ProductDate = new DTM_Info();
                    setSegDTM(ref header.ProductDate);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
            }
            // A PR qualifier sends the cursor to the payer reader. After it returns, the PE test
            // runs on whatever segment the payer reader stopped at. Example: N1*PR, N3, N4, N1*PE
            // fills both the payer and the payee in one call.
            if (m_CurrentSegment.LoopSection.Equals("N1"))
            {
                //Loop 1000A - Payer Identification
                if (GetQualifier().Equals("PR"))
                {
                    setLoop1000A_PayerIdent(ref header);
                }
                //Loop 1000B - Payee Identification
                if (GetQualifier().Equals("PE"))
                {
                    setLoop1000B_PayeeIdent(ref header);
                }
            }
        }

        /// <summary>
        /// conatins set information from segment Loop 2000
        /// </summary>
        /// <param name="detail"></param>
        protected void setTable2_Detail(ref Loop_2000 detail)
        {
            // Acts only when the cursor is in the LX loop; the LX, TS3 and TS2 header segments are
            // read first.
            if (m_CurrentSegment.LoopSection.Equals("LX"))
            {
                setLoop2000_HeaderNumber(ref detail);
                // Claims are read only when a CLP directly follows the LX header segments.
                if (m_CurrentSegment.ID.Equals("CLP")) //multiple claim or CLP will repeat
                {
                    //Loop 2100
                    while (m_CurrentSegment.LoopSection.Equals("LX;CLP"))
                    {
                        // Each pass starts a Loop_2100 at a CLP, and the skip loop below stops at
                        // the next CLP, so each CLP gets its own entry. Example: CLP, CAS, SVC,
                        // DTM, CLP gives two entries, with the SVC and DTM going to the first.
                        Loop_2100 info = new Loop_2100();
                        setLoop2100_ClaimPaymentInfo(ref info);
                        // A segment of the claim that the reader does not take is passed over and the
                        // claim is read on from the next one.
                        while (m_CurrentSegment.LoopSection.Equals("LX;CLP") && !m_CurrentSegment.ID.Equals("CLP"))
                        {
                            ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                            setLoop2100_ClaimPaymentInfo(ref info);
                        }
                        // Added once all of its segments are read; the enclosing loop ends when
                        // LoopSection leaves LX;CLP, for example at the next LX or at the summary.
                        detail.AddPaymentInfo(info);
                    }
                }
            }
        }

        /// <summary>
        /// contains set information from segment Loop 3000
        /// </summary>
        /// <param name="info835"></param>
        protected void setTable3_Summary(ref X12_835Document info835)
        {
            // Summary segments carry an empty LoopSection. PLB segments repeat and each is added
            // in order; SE is read last.
            if (m_CurrentSegment.LoopSection.Equals(""))
            {
                //Provider Adjustment
                while (m_CurrentSegment.ID.Equals("PLB"))  //if provider adj  exists, repeat until no more adj 
                {
                    PLB_Info info = new PLB_Info();
                    setSegPLB(ref info);
                    info835.AddProviderAdjustment(info);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Transaction Set Trailer SE
                if (m_CurrentSegment.ID.Equals("SE"))
                {
                    info835.TransactionSetTrailer = new SE_Info();
                    // The segment count and control number are kept as text and are not compared
                    // with the segments read or with the ST control number.
                    info835.TransactionSetTrailer.sNumberOfSegments = GetDataValue(1);
                    info835.TransactionSetTrailer.sTransactionSetCntl = GetDataValue(2);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
            }
        }

        /// <summary>
        /// segment Name: sets NM1 information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegNM1(ref NM1_Info info)
        {
            // Element 2, the entity type, decides which of the name parts are read.
            info.sEntityIdCode = GetDataValue(1);
            info.sEntityType = GetDataValue(2);
            info.sLName = GetDataValue(3);
            // Type 2 is the X12 non-person entity, which has only the last-name element. For any
            // other value, first name, middle initial and suffix are also read. Element 6 is not
            // read in either case, and for type 2 the person fields are left unset.
            if (!info.sEntityType.Equals("2"))
            {
                info.sFName = GetDataValue(4);
                info.sMI = GetDataValue(5);
                info.sSufix = GetDataValue(7);
            }
            info.sQualifier = GetDataValue(8);
            info.sIdCode = GetDataValue(9);
        }

        /// <summary>
        /// segment Transaction Set Header: sets ST information
        /// </summary>
        /// <param name="info"></param>
        protected void SetSegST(ref ST_Info info)
        {
            // Element 1 is the set identifier; element 2 is the control number that the SE trailer
            // repeats.
            info.sSetCodeId = GetDataValue(1);
            info.sControlId = GetDataValue(2);
        }

        /// <summary>
        /// segment Financial Information: sets BPR information
        /// </summary>
        /// <param name="info"></param>
        protected void SetSegBPR(ref BPR_Info info)
        {
            // Copies elements 1 to 16 one-to-one into string fields; amounts and dates stay as
            // text, so any conversion is up to the code that uses the model.
            info.sTransactionCode = GetDataValue(1);
            info.sTotalProviderAmount = GetDataValue(2);
            info.sCreditOrDebitFlagCode = GetDataValue(3);
            info.sPaymentMethodCode = GetDataValue(4);
            info.sPaymentFormatCode = GetDataValue(5);
            info.sDFIId = GetDataValue(6);
            info.sSenderDFINumber = GetDataValue(7);
            info.sAccountQualifier = GetDataValue(8);
            info.sSenderBankNumber = GetDataValue(9);
            info.sOrgCompanyId = GetDataValue(10);
            info.sOrgCompanySuppCode = GetDataValue(11);
            info.sDFI_Id = GetDataValue(12);
            info.sProviderBankId = GetDataValue(13);
            info.sAccountNumberQualifier = GetDataValue(14);
            info.sProviderAccountNumber = GetDataValue(15);
            info.sCheckIssueDate = GetDataValue(16);
        }

        /// <summary>
        /// segment Reassociation Trace Number: sets TRN information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegTRN(ref TRN_Info info)
        {
            // Elements 1 to 4 in order, starting with the trace type code and the trace number.
            info.sTraceTypeCode = GetDataValue(1);
            info.sCheckTraceNumber = GetDataValue(2);
            info.sOrgComanyId = GetDataValue(3);
            info.sOrgCompanySupplementalCode = GetDataValue(4);
        }

        /// <summary>
        ///  segment Foreign Currency Information: sets CUR information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegCUR(ref CUR_Info info)
        {
            info.sIdCode = GetDataValue(1);
            info.sCurrencyCode = GetDataValue(2);
            //no 3, 4, 5 are used
        }

        /// <summary>
        /// segment Reference: sets REF information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegREF(ref REF_Info info)
        {
            // Shared by every REF reader; the caller decides from element 1 which model field or
            // list receives the result.
            info.sQualifer = GetDataValue(1);
            info.sIdentifier = GetDataValue(2);
            //Description(3) are not used
        }

        /// <summary>
        /// segment Date/Time Reference: sets DTM information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegDTM(ref DTM_Info info)
        { 
            // Qualifier and date only; the date stays raw text, and its format depends on the
            // qualifier's meaning.
            info.sDateTimeQualifier = GetDataValue(1);
            info.sDate = GetDataValue(2);
        }

        /// <summary>
        /// segment Name: sets N1 information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegN1(ref N1_Info info)
        {
            // Element 1 goes into sPRPayer for both payer and payee; the loop readers later pass
            // it to setSegN4 to decide whether a country code is read.
            info.sPRPayer = GetDataValue(1);
            info.sPayerName = GetDataValue(2);
            info.sIdQualifier = GetDataValue(3);
            info.sPayerId = GetDataValue(4);
        }

        /// <summary>
        /// segment Address Information: sets N3 information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegN3(ref N3_Info info)
        {
            info.sStreet1 = GetDataValue(1);
            info.sStreet2 = GetDataValue(2);
        }

        /// <summary>
        ///segment Geographic Location: sets N4 information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegN4(ref N4_Info info, string sQlfr)
        {
            // City, state and postal code are read for every caller.
            info.sCity = GetDataValue(1);
            info.sState = GetDataValue(2);
            info.sPostalCode = GetDataValue(3);

            //Payee Identification
            if (sQlfr.Equals("PE"))
            {
                // The country code is read only when the caller passes PE. Example: a payee N1*PE
                // passes PE here, so element 4 is read; the payer path passes PR and leaves
                // sCountryCode unset.
                info.sCountryCode = GetDataValue(4);
                //5, 6, 7 are not used
                sQlfr = string.Empty;
            }
        }

        /// <summary>
        /// segment Administrative Communications Contact: sets PER information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegPER(ref PER_Info info)
        {
            // Reads elements 1 to 8: the function code, the name, and up to three qualifier/number
            // pairs at positions 3–4, 5–6 and 7–8.
            info.sFunctionCode = GetDataValue(1);
            info.sName = GetDataValue(2);
            info.sQualifier = GetDataValue(3); //sets communication Number Qualifier
            info.sCommNumber = GetDataValue(4);
            info.sExtQualifer = GetDataValue(5); //sets extinsion of Communication Number Qualifier
            info.sExtCommNumber = GetDataValue(6);
            info.sUnusedQualifier = GetDataValue(7);
            info.sUnusedComNumber = GetDataValue(8);  
        }

        /// <summary>
        /// segment Provider Supplemental Summary Information: sets TS2 information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegTS2(ref TS2_Info info)
        {
            // Elements 1 to 19 are copied in order as text; none are converted.
            info.sTotalDRGAmount = GetDataValue(1);
            info.sTotalFederalSpecificAmount = GetDataValue(2);
            info.sTotalHospitalSpecificAmount = GetDataValue(3);
            info.sTotalDisproportionShareAmount = GetDataValue(4);
            info.sTotalCapitalAmount = GetDataValue(5);
            info.sTotalIndirectEducateAmount = GetDataValue(6);
            info.sTotalOutlierDayCount = GetDataValue(7);
            info.sTotalDayOutlierAmount = GetDataValue(8);
            info.sTotalCostOutlierAmount = GetDataValue(9);
            info.sAvgDRGLenghtOfStay = GetDataValue(10);
            info.sTotalDischargeCount = GetDataValue(11);
            info.sTotalCostReportDayCount = GetDataValue(12);
            info.sTotalCoveredDayCount = GetDataValue(13);
            info.sTotalNoncoveredDayCount = GetDataValue(14);
            info.sTotalMSPPassthroughAmount = GetDataValue(15);
            info.sAvgDRGWeight = GetDataValue(16);
            info.sTotalPPSCapFSPDRGAmount = GetDataValue(17);
            info.sTotalPPSCapHSPDRGAmount = GetDataValue(18);
            info.sTotalPPSDSHDRGAmount = GetDataValue(19);
        }

        /// <summary>
        /// segment Provider Summary Information: sets TS3 information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegTS3(ref TS3_Info info)
        {
            // Elements 1 to 24 are copied in order as text, beginning with the provider id.
            info.sProviderId = GetDataValue(1);
            info.sFacilityCode = GetDataValue(2);
            info.sFiscalPeriodDate = GetDataValue(3);
            info.sClaimCount = GetDataValue(4);
            info.sClaimChargeAmount = GetDataValue(5);
            info.sCoveredChargeAmount = GetDataValue(6);
            info.sNoncoveredChargeAmount = GetDataValue(7);
            info.sDeniedChargeAmount = GetDataValue(8);
            info.sProviderPaymentAmount = GetDataValue(9);
            info.sInterestAmount = GetDataValue(10);
            info.sContractualAdjAmount = GetDataValue(11);
            info.sGrammRRAmount = GetDataValue(12);
            info.sMSPPayerAmount = GetDataValue(13);
            info.sBloodDeductibleAmount = GetDataValue(14);
            info.sNonLabChargeAmount = GetDataValue(15);
            info.sCoinsuranceAmount = GetDataValue(16);
            info.sHCPCSReportedChargeAmount = GetDataValue(17);
            info.sHCPCSPayableAmount = GetDataValue(18);
            info.sDeductibleAmount = GetDataValue(19);
            info.sProfessionaComponentAmount = GetDataValue(20);
            info.sMSPPatLiabilityAmount = GetDataValue(21);
            info.sPatientReimburseAmount = GetDataValue(22);
            info.sPIPClaimCount = GetDataValue(23);
            info.sPIPAdjAmount = GetDataValue(24);
        }

        /// <summary>
        /// segment Claim Payment Information: sets CLP information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegCLP(ref CLP_Info info)
        {
            // Elements 1 to 13 are copied in order; the status code and the amounts stay as text.
            info.sClaimSubmittersId = GetDataValue(1);
            info.sClaimStatusCode = GetDataValue(2);
            info.sTotalClaimAmount = GetDataValue(3);
            info.sClaimPayAmount = GetDataValue(4);
            info.sPatientResponseAmount = GetDataValue(5);
            info.sClaimFilingCode = GetDataValue(6);
            info.sPayerClaimControlNum = GetDataValue(7);
            info.sFacilityCode = GetDataValue(8);
            info.sFrequencyCode = GetDataValue(9);
            info.sClaimFrequencyCode = GetDataValue(10);
            info.sDiagGroupCode = GetDataValue(11);
            info.sDiagGroupWeight = GetDataValue(12);
            info.sDischargeFraction = GetDataValue(13);
        }

        /// <summary>
        /// segment Claim Adjustment: sets CAS information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegCAS(ref CAS_Info info)
        {
            // Element 1 is the group code shared by six reason/amount/quantity triples; triple k
            // sits at positions 3k−1, 3k and 3k+1. Example: k = 3 gives positions 8, 9 and 10, and
            // k = 6 gives 17, 18 and 19.
            info.sAdjGroupCode = GetDataValue(1);
            info.sAdjReasonCode = GetDataValue(2);
            info.sMonitaryAmount = GetDataValue(3);
            info.sQuantity = GetDataValue(4);

            info.sAdjReasonCode2 = GetDataValue(5);
            info.sMonitaryAmount2 = GetDataValue(6);
            info.sQuantity2 = GetDataValue(7);

            info.sAdjReasonCode3 = GetDataValue(8);
            info.sMonitaryAmount3 = GetDataValue(9);
            info.sQuantity3 = GetDataValue(10);

            info.sAdjReasonCode4 = GetDataValue(11);
            info.sMonitaryAmount4 = GetDataValue(12);
            info.sQuantity4 = GetDataValue(13);

            info.sAdjReasonCode5 = GetDataValue(14);
            info.sMonitaryAmount5 = GetDataValue(15);
            info.sQuantity5 = GetDataValue(16);

            info.sAdjReasonCode6 = GetDataValue(17);
            info.sMonitaryAmount6 = GetDataValue(18);
            info.sQuantity6 = GetDataValue(19);
        }

        /// <summary>
        /// segment  Inpatient Adjudication Information: sets MIA information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegMIA(ref MIA_Info info)
        {
            // Elements 1 to 24 are copied in order as text; positions 5 and 20 to 23 hold the five
            // remark codes.
            info.sCoveredDaysCount = GetDataValue(1);
            info.sPPSOperationOuterAmount = GetDataValue(2);
            info.sPhychDaysCount = GetDataValue(3);
            info.sClaimDRGAmount = GetDataValue(4);
            info.sRemarkCode1 = GetDataValue(5);
            info.sClaimShareAmount = GetDataValue(6);
            info.sClaimMSPAmount = GetDataValue(7);
            info.sClaimPPSAmount = GetDataValue(8);
            info.sPPSFSPDRGAmount = GetDataValue(9);
            info.sPPSHSPDRGAmount = GetDataValue(10);
            info.sPSSDSHDRGAmount = GetDataValue(11);
            info.sOldCapitalAmount = GetDataValue(12);
            info.sPPSIMEAmount = GetDataValue(13);
            info.sPPSHospitalDRGAmount = GetDataValue(14);
            info.sCostReportDayCount = GetDataValue(15);
            info.sPPSDRGAmount = GetDataValue(16);
            info.sClaimPPSOutlinerAmount = GetDataValue(17);
            info.sIndirectTeachingAmount = GetDataValue(18);
            info.sNonpayableAmount = GetDataValue(19);
            info.sRemarkCode2 = GetDataValue(20);
            info.sRemarkCode3 = GetDataValue(21);
            info.sRemarkCode4 = GetDataValue(22);
            info.sRemarkCode5 = GetDataValue(23);
            info.sPPSCapAmount = GetDataValue(24);
        }

        /// <summary>
        /// segment Outpatient Adjudication Information: sets MOA information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegMOA(ref MOA_Info info)
        {
            // Elements 1 to 9 in order; positions 3 to 7 hold five remark codes.
            info.sOutpatReimburseRate = GetDataValue(1);
            info.sHCPCSPayableAmt = GetDataValue(2);
            info.sRemarksCode1 = GetDataValue(3);
            info.sRemarksCode2 = GetDataValue(4);
            info.sRemarksCode3 = GetDataValue(5);
            info.sRemarksCode4 = GetDataValue(6);
            info.sRemarksCode5 = GetDataValue(7);
            info.sESRDPaidAmt = GetDataValue(8);
            info.sProfessionalCompAmt = GetDataValue(9);
        }

        /// <summary>
        /// segment Monetary Amount Information: sets AMT information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegAMT(ref AMT_Info info)
        {
            // A qualifier and amount pair; used at both claim and service level.
            info.sQualifier = GetDataValue(1);
            info.sAmount = GetDataValue(2);
        }

        /// <summary>
        /// segment Quantity Information: sets QTY information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegQTY(ref QTY_Info info)
        {
            // A qualifier and quantity pair; used at both claim and service level.
            info.sQualifier = GetDataValue(1);
            info.sQuantity = GetDataValue(2);
        }

        /// <summary>
        /// segment health Care Services Information: sets SVC information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegSVC(ref SVC_Info info)
        {
            // Element 1 is a composite whose first component is the service qualifier and whose
            // second is the procedure code; these are read as components, not as the whole
            // element.
            string sQual = GetDataElementsValue(1, 1);
            string sCode = GetDataElementsValue(1, 2);

            info.sServiceIdQualifier = sQual;
            info.sServiceIdCode = sCode;
            info.sChargeAmount = GetDataValue(2);
            info.sProviderPayAmount = GetDataValue(3);
            info.sNUBCRCode = GetDataValue(4);
            info.sUnitsOfService = GetDataValue(5);
            // Element 6 is stored whole here and is also split into its components below.
            info.sCompositeMedProcId = GetDataValue(6);

            // The same component reads applied to element 6 fill the second qualifier and code.
            sQual = GetDataElementsValue(6, 1);
            sCode = GetDataElementsValue(6, 2);
            info.sServiceIdQualifier2 = sQual;
            info.sServiceIdCode2 = sCode;
            info.sOrgUnitsOfService = GetDataValue(7);
        }

        /// <summary>
        /// segment Provider Remark Information: sets LQ information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegLQ(ref LQ_Info info)
        {
            // Form code and form identifier, in elements 1 and 2.
            info.sFormIdCode = GetDataValue(1);
            info.FormId = GetDataValue(2);
        }

        /// <summary>
        /// segment Provider Level Adjustment: sets PLB information
        /// </summary>
        /// <param name="info"></param>
        protected void setSegPLB(ref PLB_Info info)
        {
            // After the provider id and fiscal period date come six id/amount pairs; pair k sits
            // at positions 2k+1 and 2k+2. Example: pair 4 is positions 9 and 10.
            info.sProviderId = GetDataValue(1);
            info.FiscalPeriodDate = GetDataValue(2);
            info.sProviderAdjId1 = GetDataValue(3);
            info.sProviderAdjAmount1 = GetDataValue(4);
            info.sAdjustmentId2 = GetDataValue(5);
            info.sProviderAdjAmount2 = GetDataValue(6);
            info.sAdjustmentId3 = GetDataValue(7);
            info.sProviderAdjAmount3 = GetDataValue(8);
            info.sAdjustmentId4 = GetDataValue(9);
            info.sAdjustmentAmount4 = GetDataValue(10);
            info.sAdjustmentId5 = GetDataValue(11);
            info.sAdjustmentAmount5 = GetDataValue(12);
            info.sAdjustmentId6 = GetDataValue(13);
            info.sAdjustmentAmount6 = GetDataValue(14);
        }
        #endregion

        #region set Loop Information
        /// <summary>
        /// sets Loop 1000A information
        /// </summary>
        /// <param name="header"></param>
        protected void setLoop1000A_PayerIdent(ref Header header)
        {
            // Empties the payer entity code before the N1 check, so that if no N1 is read, the N4
            // step gets an empty qualifier and reads no country code.
            header.PayerId.sPRPayer = string.Empty; //clear buffer
            //Segment: Name N1 that represents the Payer information
            if (m_CurrentSegment.ID.Equals("N1"))
            {
                // A fresh N1_Info replaces the cleared one, so sPRPayer then holds element 1 of
                // this N1.
                header.PayerId = new N1_Info();
                setSegN1(ref header.PayerId);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Address Information N3
            if (m_CurrentSegment.ID.Equals("N3"))
            {
                header.PayerAddress = new N3_Info();
                setSegN3(ref header.PayerAddress);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Geographic Location N4
            if (m_CurrentSegment.ID.Equals("N4"))
            {
                header.PayerCity = new N4_Info();
                // Passes the payer's entity code, so setSegN4 reads a country code only if that
                // code is PE.
                setSegN4(ref header.PayerCity, header.PayerId.sPRPayer);

                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Reference Identification
            while (m_CurrentSegment.ID.Equals("REF")) //max 200
            {
                // Every consecutive REF is added, whatever its qualifier; the loop stops at the
                // first segment that is not a REF.
                REF_Info info = new REF_Info();
                setSegREF(ref info);
                header.AddPayerIdent(info);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Administrative Communications Contact PER
            if (m_CurrentSegment.ID.Equals("PER"))
            {
                // One PER at most, and it must follow the REF segments.
                header.PayerContactInfo = new PER_Info();
                setSegPER(ref header.PayerContactInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
        }

        /// <summary>
        /// sets Loop 1000B information
        /// </summary>
        /// <param name="header"></param>
        protected void setLoop1000B_PayeeIdent(ref Header header)
        {
            //Segment: Name N1  that represents the Payee information
            if (m_CurrentSegment.ID.Equals("N1"))
            {
                // Same order as the payer loop but without a PER step. The sPRPayer from this N1
                // is passed to setSegN4, so a PE entity code brings in the country code.
                header.PayeeId = new N1_Info();
                setSegN1(ref header.PayeeId);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Address Information N3
            if (m_CurrentSegment.ID.Equals("N3"))
            {
                header.PayeeAddress = new N3_Info();
                setSegN3(ref header.PayeeAddress);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: geographic Location N4
            if (m_CurrentSegment.ID.Equals("N4"))
            {
                header.PayeeCity = new N4_Info();
                setSegN4(ref header.PayeeCity, header.PayeeId.sPRPayer);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Reference Identification
            while (m_CurrentSegment.ID.Equals("REF")) //Max 200
            {
                // REF segments here go to the payee list, one entry per segment, in order.
                REF_Info info = new REF_Info();
                setSegREF(ref info);
                header.AddPayeeAddInfo(info);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
        }

        /// <summary>
        /// sets Loop 2000 information
        /// </summary>
        /// <param name="detail"></param>
        protected void setLoop2000_HeaderNumber(ref Loop_2000 detail)
        {
            //Segment:  Header Number  LX
            if (m_CurrentSegment.ID.Equals("LX"))
            {
                // LX, TS3 and TS2 are each optional and read at most once, in that order; the
                // cursor ends on the first segment after them, which setTable2_Detail then checks
                // for CLP.
                detail.HeaderNum = new LX_Info();
                detail.HeaderNum.sAssignedNumber = GetDataValue(1);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Provider Summary Information TS3
            if (m_CurrentSegment.ID.Equals("TS3"))
            {
                detail.ProviderSummary = new TS3_Info();
                setSegTS3(ref detail.ProviderSummary);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Provider Supplemental Summary Information TS2
            if (m_CurrentSegment.ID.Equals("TS2"))
            {
                detail.ProviderSupplement = new TS2_Info();
                setSegTS2(ref detail.ProviderSupplement);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
        }

        /// <summary>
        /// sets loop 2100 information
        /// </summary>
        /// <param name="info"></param>
        protected void setLoop2100_ClaimPaymentInfo(ref Loop_2100 info)
        {
            //Segment: Claim Payment Information CLP
            if (m_CurrentSegment.ID.Equals("CLP"))
            {
                // Taken only when the call starts on a CLP. On the re-calls from the caller's skip
                // loop, the cursor is already past the CLP, so this step is passed over and later
                // segments are added to the same info.
                info.ClaimPaymentInfo = new CLP_Info();
                setSegCLP(ref info.ClaimPaymentInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Claim Adjustment CAS
            while (m_CurrentSegment.ID.Equals("CAS")) //Max 99, so repeat 99 times all occurrences
            {
                // All consecutive CAS segments are collected in order.
                CAS_Info Casinfo = new CAS_Info();
                setSegCAS(ref Casinfo);
                info.AddClaimAdjustments(Casinfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Patient name NM1
            NM1_Info NM1info;
            // Qualifiers are tested in the fixed order QC, IL, 74, 82, TT, PR on whichever segment
            // is current after each advance, so NM1*QC then NM1*IL are both read in one pass.
            if (m_CurrentSegment.ID.Equals("NM1"))
            {
                 //Segment Name Qualifier
                if (GetQualifier().Equals("QC"))
                {
                    info.PatientName = new NM1_Info();
                    setSegNM1(ref info.PatientName);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                 //Segment Health Care Policy, subscriber Name  
                if (GetQualifier().Equals("IL"))
                {
                    info.InsuredName = new NM1_Info();
                    setSegNM1(ref info.InsuredName);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
               //Segment Corrected Patient/insured Name      
                if (GetQualifier().Equals("74"))
                {
                    info.CorrectedName = new NM1_Info();
                    setSegNM1(ref info.CorrectedName);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Service Provider Name
                if (GetQualifier().Equals("82"))
                {
                    info.ServiceProviderName = new NM1_Info();
                    setSegNM1(ref info.ServiceProviderName);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Crossover Carrier Name  
                if (GetQualifier().Equals("TT"))
                {
                    info.CrossoverName = new NM1_Info();
                    setSegNM1(ref info.CrossoverName);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment Corrected Priority Payer Name  
                if (GetQualifier().Equals("PR")) //Max repeat 9  
                {
                    // A PR name is appended to a list rather than stored in a single field like
                    // the other names.
                    NM1info = new NM1_Info();
                    setSegNM1(ref NM1info);
                    info.AddCorrectedPPName(NM1info);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
            }
            //Segment: Inpatient Adjudication Information MIA
            if (m_CurrentSegment.ID.Equals("MIA"))
            {
                // MIA and MOA are single segments; each one read replaces any earlier value on the
                // same info.
                info.InPatientAdjucation = new MIA_Info();
                setSegMIA(ref info.InPatientAdjucation);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Outpatient Adjudication Information MOA
            if (m_CurrentSegment.ID.Equals("MOA"))
            {
                info.OutPatientAdjucation = new MOA_Info();
                setSegMOA(ref info.OutPatientAdjucation);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment from LOOP NO. 2100 REFERENCE IDENTIFICATION PAGE 56
            while (m_CurrentSegment.ID.Equals("REF")) //Max 20 More than 1
            {
                // Both qualifier lists are rebuilt for each REF. The first list is tested before
                // the second, and the two share no entries. A REF whose qualifier is in neither
                // list is stepped over.
                List<string> validQualifiersFor_AdditionalClaimInformationSegments = new List<string>{"1L", "1W", "9A", "9C", "A6",
                    "BB", "CE", "EA", "F8", "G1", "G3", "IG", "SY"};
                List<string> validQualifiersFor_RenderingProviderSegments = new List<string> { "1A", "1B", "1C", "1D", "1G",
                        "1H", "D3", "G2" };
                if (ValidateElement(GetQualifier(), validQualifiersFor_AdditionalClaimInformationSegments))
                {
                    //sets Segment Additional Claim Information 
                    REF_Info refInfo = new REF_Info();
                    // Example: REF*1L goes to the related claim ids, and REF*1A goes to the
                    // rendering provider ids.
                    setSegREF(ref refInfo);
                    info.AddRelatedCliamId(refInfo);
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //sets Segment Rendering Provider Identification
                else if (ValidateElement(GetQualifier(), validQualifiersFor_RenderingProviderSegments)) //Max 10
                {
                    REF_Info refInfo = new REF_Info();
                    setSegREF(ref refInfo);
                    info.AddRenderingProviderIds(refInfo); 
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }

                else
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());        
            }
            //Segment: Claim Date DTM
            while (m_CurrentSegment.ID.Equals("DTM"))
            {
                // All consecutive DTM segments are appended with their own qualifiers, so one
                // claim can carry several kinds of date.
                DTM_Info dtmInfo = new DTM_Info();
                setSegDTM(ref dtmInfo);

                info.AddClaimDates(dtmInfo); //max 35

                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Claim Contact Information PER
            while (m_CurrentSegment.ID.Equals("PER"))
            {
                // Claim contact PER segments repeat and each is kept in order.
                PER_Info perInfo = new PER_Info();
                setSegPER(ref perInfo);

                info.AddClaimContactInfo(perInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Monetary Amount AMT
            while (m_CurrentSegment.ID.Equals("AMT"))
            {
                // Claim-level AMT segments repeat and each is kept with its qualifier.
                AMT_Info amtInfo = new AMT_Info();
                setSegAMT(ref amtInfo);

                info.AddClaimSupplamentalInfo(amtInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Claim Supplemental Information QTY
            while (m_CurrentSegment.ID.Equals("QTY"))
            {
                // Claim-level QTY segments repeat and each is kept with its qualifier.
                QTY_Info qtyInfo = new QTY_Info();
                setSegQTY(ref qtyInfo);

                info.AddClaimSupplmentalQuantity(qtyInfo); //Max 9
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Loop 2110
            while (m_CurrentSegment.LoopSection.Equals("LX;CLP;SVC")) //max 50
            {
                // A new Loop_2110 for each SVC: the skip loop below stops at the next SVC, so each
                // service line gets its own entry. The loop ends when the cursor leaves
                // LX;CLP;SVC, for example at the next CLP.
                Loop_2110 serviceInfo = new Loop_2110();
                setLoop2110_ServicePaymentInfo(ref serviceInfo);
                while (m_CurrentSegment.LoopSection.Equals("LX;CLP;SVC") && !m_CurrentSegment.ID.Equals("SVC"))
                {
                    // A segment the service reader did not take is skipped, and reading resumes on
                    // the next segment into the same Loop_2110.
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                    setLoop2110_ServicePaymentInfo(ref serviceInfo);
                }
                info.AddServicePaymentInfo(serviceInfo);
            }
        }//loop 2100 end

        /// <summary>
        /// sets loop 2110 information
        /// </summary>
        /// <param name="info"></param>
        protected void setLoop2110_ServicePaymentInfo(ref Loop_2110 info)
        {
            //Segment: Service Payment Information SVC
            if (m_CurrentSegment.ID.Equals("SVC"))
            {
                // Taken only at the start of a service line. Re-calls from the skip loop pass over
                // it and add to the same info. Segments are checked in the order SVC, DTM, CAS,
                // REF, AMT, QTY, LQ.
                info.ServicePaymentInfo = new SVC_Info();
                setSegSVC(ref info.ServicePaymentInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: service Date DTM
            while (m_CurrentSegment.ID.Equals("DTM"))
            {
                // Each repeating kind in this method is collected until a segment with a different
                // ID appears.
                DTM_Info dtmInfo = new DTM_Info();
                setSegDTM(ref dtmInfo);

                info.AddServiceDates(dtmInfo);//Max 4
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Service Adjustment  CAS
            while (m_CurrentSegment.ID.Equals("CAS")) //Max 99, so repeat 99 times all occurrences
            {
                // All consecutive service-level CAS segments are collected in order.
                CAS_Info casInfo = new CAS_Info();
                setSegCAS(ref casInfo);
                info.AddServiceAdjustments(casInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }

            //Segment: Service Identification and Rendering Provider REF
            while (m_CurrentSegment.ID.Equals("REF")) //MAX 20
            {
                // Same routing as at claim level but with the service lists; the two lists share
                // no entries, and a REF in neither list is stepped over.
                List<string> validQualifierFor_SegmentServiceIdentification = new List<string> { "1S", "6R", "BB" ,
                        "E9", "G1", "G3", "LU", "RB"};

                List<string> validQualifierFor_SegmentServiceRenderingProvider = new List<string> { "1A", "1B", "1C",
                    "1D", "1G", "1H", "1J", "HPI", "SY", "TJ" };

                //Segment Service Identification
                if (ValidateElement(GetQualifier(), validQualifierFor_SegmentServiceIdentification)) //max 20
                {
                    REF_Info refInfo = new REF_Info();
                    setSegREF(ref refInfo);

                    info.AddServiceIdent(refInfo);

                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }
                //Segment: Rendering Provider Information
                else if (ValidateElement(GetQualifier(), validQualifierFor_SegmentServiceRenderingProvider)) //max 10
                {
                    REF_Info refInfo = new REF_Info();

                    setSegREF(ref refInfo);
                    info.AddRendingProvInfo(refInfo);

                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
                }

                else
                    ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Healthcare Service Supplemental Amount AMT
            while (m_CurrentSegment.ID.Equals("AMT"))
            {
                // Service-level AMT segments repeat and each is kept with its qualifier.
                AMT_Info amtInfo = new AMT_Info();
                setSegAMT(ref amtInfo);

                info.AddServiceSupplementAmounts(amtInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Service Supplemental Quantity QTY
            while (m_CurrentSegment.ID.Equals("QTY"))
            {
                // Service-level QTY segments repeat and each is kept with its qualifier.
                QTY_Info qtyInfo = new QTY_Info();
                setSegQTY(ref qtyInfo);

                info.AddServiceSupplementalQuanities(qtyInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
            //Segment: Healthcare Remark Codes
            while (m_CurrentSegment.ID.Equals("LQ")) //Max 99
            {
                // Remark code segments repeat until a different ID appears.
                LQ_Info lqInfo = new LQ_Info();
                setSegLQ(ref lqInfo);

                info.AddHealthCareRemarkCodes(lqInfo);
                ediDataSegment.Set(ref m_CurrentSegment, m_CurrentSegment.Next());
            }
        }

        #endregion

        #region private functions
        /// <summary>
        /// Callers count positions from 1; returns the element's Value as the library reports it.
        /// </summary>
        private string GetDataValue(int i)
        {
            return m_CurrentSegment.get_DataElement(i).Value;
        }

        /// <summary>
        /// x picks the composite element and y its component, both counted from 1 by the callers;
        /// used only for the SVC composite parts.
        /// </summary>
        private string GetDataElementsValue(int x, int y)
        {
            return m_CurrentSegment.get_DataElement(x).DataElements.get_DataElement(y).Value;
        }

        /// <summary>
        /// Element 1 holds the qualifier on the segments this is used with: N1, NM1 and REF.
        /// </summary>
        private string GetQualifier()
        {
            return GetDataValue(1);
        }

        /// <summary>
        /// Ordinal string equality over the list. Returns false for an empty list, and a null
        /// entityID never matches, because each list entry is a non-null literal.
        /// </summary>
        private bool ValidateElement(string entityID, List<string> elements)
        {
            foreach (string e in elements)
            {
                if (e.Equals(entityID))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
