/*
 * Holds paired low and high benchmark decimals for receivables, collections, patient care and
 * new-patient referrals. Each value is exposed as a property that the Rallato.XMLEngine attributes
 * tie to an XML node name. For most pairs the class offers a midpoint getter that averages the two
 * ends, plus begin/end getters that turn each end into display text. Those getters go through
 * GetRangeValue, which renders either a truncated whole percent or a currency amount cut down to
 * its integer digits. The Acct_RecX pair bypasses GetRangeValue and prints raw decimals. No state
 * is shared beyond the fields themselves, and the getters can be called in any order.
 */
using System;
using Rallato.XMLEngine;

namespace RptPracticeDiagnostic
{
    [XMLDocument("OtherBenchmarks")]
    class OtherBenchmarks
    {
        /// <summary>
        /// Each ...L field is read as the low end and its ...H partner as the high end by the
        /// matching midpoint method below; the values are stored as given, with no check that the
        /// low end is at most the high end.
        /// </summary>
        private decimal m_Acct_RecX_CLL;
        private decimal m_Acct_RecX_CLH;
        private decimal m_Acct_Rec90_CLL;
        private decimal m_Acct_Rec90_CLH;
        private decimal m_OTC_Collect_CLL;
        private decimal m_OTC_Collect_CLH;
        private decimal m_Adj_Collect_CLL;
        private decimal m_Adj_Collect_CLH;
        private decimal m_Pat_ConCare_CCL;
        private decimal m_Pat_ConCare_CCH;

        // New Patient Acceptance
        private decimal m_AmtBy_NewPat_NPL;
        private decimal m_AmtBy_NewPat_NPH;

        private decimal m_Avg_NewPatPot_NPL;
        private decimal m_Avg_NewPatPot_NPH;

        private decimal m_PatRef_ByPat_NPL;
        private decimal m_PatRef_ByPat_NPH;

        private decimal m_PatRef_ByDoc_NPL;
        private decimal m_PatRef_ByDoc_NPH;

        private decimal m_PatRef_ByMktg_NPL;
        private decimal m_PatRef_ByMktg_NPH;

        /// <summary>
        /// Every benchmark starts at zero until a setter assigns it, so an unassigned pair gives a
        /// midpoint of 0 and percent text of "0%".
        /// </summary>
        public OtherBenchmarks()
        {
            m_Acct_RecX_CLL = 0.0M;
            m_Acct_RecX_CLH = 0.0M;
            m_Acct_Rec90_CLL = 0.0M;
            m_Acct_Rec90_CLH = 0.0M;
            m_OTC_Collect_CLL = 0.0M;
            m_OTC_Collect_CLH = 0.0M;
            m_Adj_Collect_CLL = 0.0M;
            m_Adj_Collect_CLH = 0.0M;
            m_Pat_ConCare_CCL = 0.0M;
            m_Pat_ConCare_CCH = 0.0M;

            // New Patient Acceptance
            m_AmtBy_NewPat_NPL = 0.0M;
            m_AmtBy_NewPat_NPH = 0.0M;

            m_Avg_NewPatPot_NPL = 0.0M;
            m_Avg_NewPatPot_NPH = 0.0M;

            m_PatRef_ByPat_NPL = 0.0M;
            m_PatRef_ByPat_NPH = 0.0M;

            m_PatRef_ByDoc_NPL = 0.0M;
            m_PatRef_ByDoc_NPH = 0.0M;

            m_PatRef_ByMktg_NPL = 0.0M;
            m_PatRef_ByMktg_NPH = 0.0M;
        }

        /// <summary>
        /// The attribute string is the node name the XML engine associates with this property, kept
        /// separately from the property name (it drops the underscores), so changing the string
        /// changes the node name used while the property name stays the same.
        /// </summary>
        [XMLSingleNode("AcctRecXCLL")]
        public decimal Acct_RecX_CLL
        {
            get { return m_Acct_RecX_CLL; }
            set { m_Acct_RecX_CLL = value; }
        }

        [XMLSingleNode("AcctRecXCLH")]
        public decimal Acct_RecX_CLH
        {
            get { return m_Acct_RecX_CLH; }
            set { m_Acct_RecX_CLH = value; }
        }

        [XMLSingleNode("AcctRec90CLL")]
        public decimal Acct_Rec90_CLL
        {
            get { return m_Acct_Rec90_CLL; }
            set { m_Acct_Rec90_CLL = value; }
        }

        [XMLSingleNode("AcctRec90CLH")]
        public decimal Acct_Rec90_CLH
        {
            get { return m_Acct_Rec90_CLH; }
            set { m_Acct_Rec90_CLH = value; }
        }

        [XMLSingleNode("OTCCollectCLL")]
        public decimal OTC_Collect_CLL
        {
            get { return m_OTC_Collect_CLL; }
            set { m_OTC_Collect_CLL = value; }
        }

        [XMLSingleNode("OTCCollectCLH")]
        public decimal OTC_Collect_CLH
        {
            get { return m_OTC_Collect_CLH; }
            set { m_OTC_Collect_CLH = value; }
        }

        [XMLSingleNode("AdjCollectCLL")]
        public decimal Adj_Collect_CLL
        {
            get { return m_Adj_Collect_CLL; }
            set { m_Adj_Collect_CLL = value; }
        }

        [XMLSingleNode("AdjCollectCLH")]
        public decimal Adj_Collect_CLH
        {
            get { return m_Adj_Collect_CLH; }
            set { m_Adj_Collect_CLH = value; }
        }

        [XMLSingleNode("PatConCareCCL")]
        public decimal Pat_ConCare_CCL
        {
            get { return m_Pat_ConCare_CCL; }
            set { m_Pat_ConCare_CCL = value; }
        }

        [XMLSingleNode("PatConCareCCH")]
        public decimal Pat_ConCare_CCH
        {
            get { return m_Pat_ConCare_CCH; }
            set { m_Pat_ConCare_CCH = value; }
        }

        // New Patient Acceptance
        [XMLSingleNode("AmtByNewPatNPL")]
        public decimal AmtBy_NewPat_NPL
        {
            get { return m_AmtBy_NewPat_NPL; }
            set { m_AmtBy_NewPat_NPL = value; }
        }

        [XMLSingleNode("AmtByNewPatNPH")]
        public decimal AmtBy_NewPat_NPH
        {
            get { return m_AmtBy_NewPat_NPH; }
            set { m_AmtBy_NewPat_NPH = value; }
        }

        [XMLSingleNode("AvgNewPatPotNPL")]
        public decimal Avg_NewPatPot_NPL
        {
            get { return m_Avg_NewPatPot_NPL; }
            set { m_Avg_NewPatPot_NPL = value; }
        }

        [XMLSingleNode("AvgNewPatPotNPH")]
        public decimal Avg_NewPatPot_NPH
        {
            get { return m_Avg_NewPatPot_NPH; }
            set { m_Avg_NewPatPot_NPH = value; }
        }

        [XMLSingleNode("PatRefByPatNPL")]
        public decimal PatRef_ByPat_NPL
        {
            get { return m_PatRef_ByPat_NPL; }
            set { m_PatRef_ByPat_NPL = value; }
        }

        [XMLSingleNode("PatRefByPatNPH")]
        public decimal PatRef_ByPat_NPH
        {
            get { return m_PatRef_ByPat_NPH; }
            set { m_PatRef_ByPat_NPH = value; }
        }

        [XMLSingleNode("PatRefByDocNPL")]
        public decimal PatRef_ByDoc_NPL
        {
            get { return m_PatRef_ByDoc_NPL; }
            set { m_PatRef_ByDoc_NPL = value; }
        }

        [XMLSingleNode("PatRefByDocNPH")]
        public decimal PatRef_ByDoc_NPH
        {
            get { return m_PatRef_ByDoc_NPH; }
            set { m_PatRef_ByDoc_NPH = value; }
        }

        [XMLSingleNode("PatRefByMktgNPL")]
        public decimal PatRef_ByMktg_NPL
        {
            get { return m_PatRef_ByMktg_NPL; }
            set { m_PatRef_ByMktg_NPL = value; }
        }

        [XMLSingleNode("PatRefByMktgNPH")]
        public decimal PatRef_ByMktg_NPH
        {
            get { return m_PatRef_ByMktg_NPH; }
            set { m_PatRef_ByMktg_NPH = value; }
        }

        // New Patient Acceptance
        public string GetAmtBy_NewPatBeginRange()
        {
            // Passing true renders the stored fraction as a whole percent, so a low end of 0.35
            // reads "35%".
            return GetRangeValue(AmtBy_NewPat_NPL, true);
        }
        /// <summary>
        /// Returns the plain midpoint of the low and high ends; for a low of 0.30 and a high of
        /// 0.50 this is (0.30 + 0.50) / 2 = 0.40. The same averaging is repeated for each pair
        /// below, and a reversed pair averages the same way.
        /// </summary>
        public decimal GetAmountAcceptedByNewPatientsMTDBenchmark()
        {
            decimal low = AmtBy_NewPat_NPL;
            decimal high = AmtBy_NewPat_NPH;
            decimal avg = (low + high) / 2;

            return avg;
        }
        public string GetAmtBy_NewPatEndRange()
        {
            return GetRangeValue(AmtBy_NewPat_NPH, true);
        }

        public string GetPatRef_ByPatBeginRange()
        {
            return GetRangeValue(PatRef_ByPat_NPL, true);
        }
        public decimal NumOfNewPatientsReferredBYPatientMTDBenchmark()
        {
            decimal low = PatRef_ByPat_NPL;
            decimal high = PatRef_ByPat_NPH;
            decimal avg = (low + high) / 2;

            return avg;
        }
        public string GetPatRef_ByPatEndRange()
        {
            return GetRangeValue(PatRef_ByPat_NPH, true);
        }

        public string GetPatRef_ByDocBeginRange()
        {
            return GetRangeValue(PatRef_ByDoc_NPL, true);
        }
        public decimal NumOfNewPatientsReferredBYDoctorPersonMTDBenchmark()
        {
            decimal low = PatRef_ByDoc_NPL;
            decimal high = PatRef_ByDoc_NPH;
            decimal avg = (low + high) / 2;

            return avg;
        }
        public string GetPatRef_ByDocEndRange()
        {
            return GetRangeValue(PatRef_ByDoc_NPH, true);
        }

        public string GetPatRef_ByMktgBeginRange()
        {
            return GetRangeValue(PatRef_ByMktg_NPL, true);
        }
        public decimal NumOfNewPatientsReferredBYMarketingMTDBenchmark()
        {
            decimal low = PatRef_ByMktg_NPL;
            decimal high = PatRef_ByMktg_NPH;
            decimal avg = (low + high) / 2;

            return avg;

        }
        public string GetPatRef_ByMktgEndRange()
        {
            return GetRangeValue(PatRef_ByMktg_NPH, true);
        }

        public string GetAvg_NewPatPotBeginRange()
        {
            // Unlike the other new-patient pairs, this one uses the one-argument overload, so its
            // ends are shown as currency amounts without symbol or cents rather than as
            // percentages.
            return GetRangeValue(Avg_NewPatPot_NPL);
        }
        public decimal AverageNewPatientsPotentialMTDBenchmark()
        {
            decimal low = Avg_NewPatPot_NPL;
            decimal high = Avg_NewPatPot_NPH;
            decimal avg = (low + high) / 2;

            return avg; 
        }
        public string GetAvg_NewPatPotEndRange()
        {
            return GetRangeValue(Avg_NewPatPot_NPH);
        }

        public string GetAcct_RecXBeginRange()
        {
            // Bypasses GetRangeValue and prints the decimal as stored, keeping its scale and the
            // current culture's decimal separator, so the initial 0.0M prints "0.0" and 12.50M
            // prints "12.50".
            return Acct_RecX_CLL.ToString();
        }

        /// <summary>
        /// Averages the same raw ends that the neighbouring getters print unformatted, so a low of
        /// 10 and a high of 30 give 20.
        /// </summary>
        public decimal GetAccountsReceivableMTDBenchmark()
        {
            decimal low = Acct_RecX_CLL;
            decimal high = Acct_RecX_CLH;
            decimal avg = (low + high) / 2;
            return avg;
        }

        public string GetAcct_RecXEndRange()
        {
            return Acct_RecX_CLH.ToString();
        }

        public string GetAcct_Rec90BeginRange()
        {
            return GetRangeValue(Acct_Rec90_CLL, true);
        }

        public decimal GetAROver90DaysMTDBenchmark()
        {
            decimal low = Acct_Rec90_CLL;
            decimal high = Acct_Rec90_CLH;
            decimal avg = (low + high) / 2;

            return avg;
        }

        public string GetAcct_Rec90EndRange()
        {
            return GetRangeValue(Acct_Rec90_CLH, true);
        }

        public string GetOTC_CollectBeginRange()
        {
            return GetRangeValue(OTC_Collect_CLL, true);
        }

        public decimal GetOverTheCounterCollectionsMTDBenchmark()
        {
            decimal low = OTC_Collect_CLL;
            decimal high = OTC_Collect_CLH;
            decimal avg = (low + high) / 2;

            return avg;
        }

        public string GetOTC_CollectEndRange()
        {
            return GetRangeValue(OTC_Collect_CLH, true);
        }

        public string GetAdj_CollectBeginRange()
        {
            return GetRangeValue(Adj_Collect_CLL, true);
        }

        public decimal GetAdjustedCollectionsMTDBenchmark()
        {
            decimal low = Adj_Collect_CLL;
            decimal high = Adj_Collect_CLH;
            decimal avg = (low + high) / 2;

            return avg;
        }

        public string GetAdj_CollectEndRange()
        {
            return GetRangeValue(Adj_Collect_CLH, true);
        }

        public string GetPatConCareBeginRange()
        {
            return GetRangeValue(Pat_ConCare_CCL, true);
        }

        public string GetPatConCaretEndRange()
        {
            return GetRangeValue(Pat_ConCare_CCH, true);
        }

        /// <summary>
        /// Convenience overload that selects the currency branch of the two-argument version.
        /// </summary>
        public string GetRangeValue(decimal number)
        {
            return GetRangeValue(number, false);
        }

        /// <summary>
        /// Turns one benchmark end into display text: with usePercent it scales a fraction to a
        /// truncated whole percent, otherwise it formats the value as currency and keeps the
        /// characters between the leading symbol and the last decimal point.
        /// </summary>
        public string GetRangeValue(decimal number, bool usePercent)
        {
            string s = String.Empty;
            string sRange = String.Empty;

            if (!usePercent)
            {
                // "C" uses the current culture; where 3123.24 formats as "$3,123.24",
                // LastIndexOf('.') is 6, so Substring(1, 5) yields "3,123", dropping the symbol
                // and the cents. For zero, "$0.00" gives Substring(1, 1), which is "0". The slice
                // takes the first character to be the symbol; when the text is 4 characters or
                // shorter or has no '.' after index 1, the "N" format is used instead, which keeps
                // grouping and two decimals.
                s = number.ToString("C");   //ex. $3123.24 length=8
                if (s.Length > 4 && s.LastIndexOf('.') > 1)
                    sRange = s.Substring(1, s.LastIndexOf('.') - 1);
                else
                    sRange = number.ToString("N");
            }
            else
            {
                // The cast to int truncates toward zero, so 0.255 becomes 25.5 and then "25%", and
                // -0.015 becomes "-1%"; a product outside the int range throws OverflowException
                // instead of producing text.
                sRange = ((int)(number * 100M)).ToString() + "%";
            }
            // Both branches assign sRange, so the empty starting value is never returned.
            return sRange;
        }
    }
}
