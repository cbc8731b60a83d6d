/*
 * Holds production benchmark values for three practice-size tiers and turns them into scaled
 * targets and display strings. A caller passes a patient count and a multiplier. The count is
 * compared with the two thresholds Total_APL and Total_APH to pick the low, middle or high tier
 * value of the requested metric. That value is multiplied by the multiplier only when it is
 * greater than 1. The result is returned as a decimal, averaged with its partner into an MTD
 * figure, or formatted by GetRangeValue as a currency-style whole number or as a percentage. All
 * methods only read the properties, so the properties must be filled before any calculation is
 * asked for.
 */
using System;
using Rallato.XMLEngine;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// The class attribute pairs this type with the name ProductionBenchmarks, and each property
    /// carries an XMLSingleNode attribute naming its node. The calculations read only the property
    /// values and never set them.
    /// </summary>
    [XMLDocument("ProductionBenchmarks")]
    class ProductionBenchmarks
    {
        #region class variables 
        /// <summary>
        /// Total_APL and Total_APH are the two patient-count thresholds shared by every Get method:
        /// a count below APL selects the L tier, a count from APL to APH inclusive selects M, and
        /// anything else selects G.
        /// </summary>
        decimal m_Total_APL;
        decimal m_Total_APH;
        /// <summary>
        /// Each metric below has six fields: L, M and G for the three tiers, each with a B value
        /// read by the Begin method and an E value read by the End method.
        /// </summary>
        decimal m_Total_NLB;
        decimal m_Total_NLE;
        decimal m_Total_NMB;
        decimal m_Total_NME;
        decimal m_Total_NGB;
        decimal m_Total_NGE;
        /// <summary>
        /// Read by GetPracticeAveDailyBegin and GetPracticeAveDailyEnd, and so also by
        /// AverageDailyProductionMTDBenchmark.
        /// </summary>
        decimal m_AveDaily_NLB;
        decimal m_AveDaily_NLE;
        decimal m_AveDaily_NMB;
        decimal m_AveDaily_NME;
        decimal m_AveDaily_NGB;
        decimal m_AveDaily_NGE;
        /// <summary>
        /// Read only by GetPracticeAveHourlyBegin and GetPracticeAveHourlyEnd, which have no MTD
        /// average.
        /// </summary>
        decimal m_AveHourly_NLB;
        decimal m_AveHourly_NLE;
        decimal m_AveHourly_NMB;
        decimal m_AveHourly_NME;
        decimal m_AveHourly_NGB;
        decimal m_AveHourly_NGE;
        /// <summary>
        /// Read by GetTx_AcceptedBegin and GetTx_AcceptedEnd; their Range methods format the result
        /// as a percentage.
        /// </summary>
        decimal m_Tx_Accepted_NLB;
        decimal m_Tx_Accepted_NLE;
        decimal m_Tx_Accepted_NMB;
        decimal m_Tx_Accepted_NME;
        decimal m_Tx_Accepted_NGB;
        decimal m_Tx_Accepted_NGE;
        /// <summary>
        /// Read by the dentist total production methods, whose Range methods format the result as a
        /// percentage.
        /// </summary>
        decimal m_DTotal_NLB;
        decimal m_DTotal_NLE;
        decimal m_DTotal_NMB;
        decimal m_DTotal_NME;
        decimal m_DTotal_NGB;
        decimal m_DTotal_NGE;
        /// <summary>
        /// Read by GetDentistAveDailyBegin and GetDentistAveDailyEnd, which feed
        /// DentistAverageDailyProductionMTDBenchmark.
        /// </summary>
        decimal m_WelvaVel_NLB;
        decimal m_WelvaVel_NLE;
        decimal m_WelvaVel_NMB;
        decimal m_WelvaVel_NME;
        decimal m_WelvaVel_NGB;
        decimal m_WelvaVel_NGE;
        /// <summary>
        /// Read by the hygienist total production methods, whose Range methods format the result as
        /// a percentage.
        /// </summary>
        decimal m_HTotal_NLB;
        decimal m_HTotal_NLE;
        decimal m_HTotal_NMB;
        decimal m_HTotal_NME;
        decimal m_HTotal_NGB;
        decimal m_HTotal_NGE;
        /// <summary>
        /// Read by GetHygienistAveDailyBegin and GetHygienistAveDailyEnd, which feed
        /// HygienistAverageDailyProductionMTDBenchmark.
        /// </summary>
        decimal m_HAveDaily_NLB;
        decimal m_HAveDaily_NLE;
        decimal m_HAveDaily_NMB;
        decimal m_HAveDaily_NME;
        decimal m_HAveDaily_NGB;
        decimal m_HAveDaily_NGE;
        #endregion

        /// <summary>
        /// Constructor for the Production Benchmarks Class
        /// </summary>
        public ProductionBenchmarks()
        {
            // new decimal() is zero, so every benchmark starts at 0, the same as a decimal field's
            // default. With all values at zero, every Get method returns 0, because 0 is not
            // greater than 1 and the multiplier is never applied.
            m_Total_APL = new decimal();
            m_Total_APH = new decimal();
            m_Total_NLB = new decimal();
            m_Total_NLE = new decimal();
            m_Total_NMB = new decimal();
            m_Total_NME = new decimal();
            m_Total_NGB = new decimal();
            m_Total_NGE = new decimal();
            m_AveDaily_NLB = new decimal();
            m_AveDaily_NLE = new decimal();
            m_AveDaily_NMB = new decimal();
            m_AveDaily_NME = new decimal();
            m_AveDaily_NGB = new decimal();
            m_AveDaily_NGE = new decimal();
            m_AveHourly_NLB = new decimal();
            m_AveHourly_NLE = new decimal();
            m_AveHourly_NMB = new decimal();
            m_AveHourly_NME = new decimal();
            m_AveHourly_NGB = new decimal();
            m_AveHourly_NGE = new decimal();
            m_Tx_Accepted_NLB = new decimal();
            m_Tx_Accepted_NLE = new decimal();
            m_Tx_Accepted_NMB = new decimal();
            m_Tx_Accepted_NME = new decimal();
            m_Tx_Accepted_NGB = new decimal();
            m_Tx_Accepted_NGE = new decimal();
            m_DTotal_NLB = new decimal();
            m_DTotal_NLE = new decimal();
            m_DTotal_NMB = new decimal();
            m_DTotal_NME = new decimal();
            m_DTotal_NGB = new decimal();
            m_DTotal_NGE = new decimal();
            m_WelvaVel_NLB = new decimal();
            m_WelvaVel_NLE = new decimal();
            m_WelvaVel_NMB = new decimal();
            m_WelvaVel_NME = new decimal();
            m_WelvaVel_NGB = new decimal();
            m_WelvaVel_NGE = new decimal();
            m_HTotal_NLB = new decimal();
            m_HTotal_NLE = new decimal();
            m_HTotal_NMB = new decimal();
            m_HTotal_NME = new decimal();
            m_HTotal_NGB = new decimal();
            m_HTotal_NGE = new decimal();
            m_HAveDaily_NLB = new decimal();
            m_HAveDaily_NLE = new decimal();
            m_HAveDaily_NMB = new decimal();
            m_HAveDaily_NME = new decimal();
            m_HAveDaily_NGB = new decimal();
            m_HAveDaily_NGE = new decimal();
        }

        /// <summary>
        /// Lower patient-count threshold. A count strictly below this value uses the L tier, and a
        /// count equal to it already falls into the M tier.
        /// </summary>
        [XMLSingleNode("TotalAPL")]
        public decimal Total_APL
        {
            get { return m_Total_APL; }
            set { m_Total_APL = value; }
        }

        /// <summary>
        /// Upper patient-count threshold. A count equal to it still uses the M tier, and only a
        /// count above it uses G. If this is set below Total_APL, the M tier can never match and
        /// every count at or above Total_APL uses G.
        /// </summary>
        [XMLSingleNode("TotalAPH")]
        public decimal Total_APH
        {
            get { return m_Total_APH; }
            set { m_Total_APH = value; }
        }

        /// <summary>
        /// The Total_N properties supply the practice total production targets. Their Range methods
        /// format them as currency-style whole numbers.
        /// </summary>
        [XMLSingleNode("TotalNLB")]
        public decimal Total_NLB
        {
            get { return m_Total_NLB; }
            set { m_Total_NLB = value; }
        }

        [XMLSingleNode("TotalNLE")]
        public decimal Total_NLE
        {
            get { return m_Total_NLE; }
            set { m_Total_NLE = value; }
        }

        [XMLSingleNode("TotalNMB")]
        public decimal Total_NMB
        {
            get { return m_Total_NMB; }
            set { m_Total_NMB = value; }
        }

        [XMLSingleNode("TotalNME")]
        public decimal Total_NME
        {
            get { return m_Total_NME; }
            set { m_Total_NME = value; }
        }

        [XMLSingleNode("TotalNGB")]
        public decimal Total_NGB
        {
            get { return m_Total_NGB; }
            set { m_Total_NGB = value; }
        }

        [XMLSingleNode("TotalNGE")]
        public decimal Total_NGE
        {
            get { return m_Total_NGE; }
            set { m_Total_NGE = value; }
        }

        /// <summary>
        /// The AveDaily properties supply the practice average daily targets. Their Begin and End
        /// results are also averaged by AverageDailyProductionMTDBenchmark.
        /// </summary>
        [XMLSingleNode("AveDailyNLB")]
        public decimal AveDaily_NLB
        {
            get { return m_AveDaily_NLB; }
            set { m_AveDaily_NLB = value; }
        }

        [XMLSingleNode("AveDailyNLE")]
        public decimal AveDaily_NLE
        {
            get { return m_AveDaily_NLE; }
            set { m_AveDaily_NLE = value; }
        }

        [XMLSingleNode("AveDailyNMB")]
        public decimal AveDaily_NMB
        {
            get { return m_AveDaily_NMB; }
            set { m_AveDaily_NMB = value; }
        }

        [XMLSingleNode("AveDailyNME")]
        public decimal AveDaily_NME
        {
            get { return m_AveDaily_NME; }
            set { m_AveDaily_NME = value; }
        }

        [XMLSingleNode("AveDailyNGB")]
        public decimal AveDaily_NGB
        {
            get { return m_AveDaily_NGB; }
            set { m_AveDaily_NGB = value; }
        }

        [XMLSingleNode("AveDailyNGE")]
        public decimal AveDaily_NGE
        {
            get { return m_AveDaily_NGE; }
            set { m_AveDaily_NGE = value; }
        }

        /// <summary>
        /// The AveHourly properties supply the practice average hourly targets through
        /// GetPracticeAveHourlyBegin and GetPracticeAveHourlyEnd.
        /// </summary>
        [XMLSingleNode("AveHourlyNLB")]
        public decimal AveHourly_NLB
        {
            get { return m_AveHourly_NLB; }
            set { m_AveHourly_NLB = value; }
        }

        [XMLSingleNode("AveHourlyNLE")]
        public decimal AveHourly_NLE
        {
            get { return m_AveHourly_NLE; }
            set { m_AveHourly_NLE = value; }
        }


        [XMLSingleNode("AveHourlyNMB")]
        public decimal AveHourly_NMB
        {
            get { return m_AveHourly_NMB; }
            set { m_AveHourly_NMB = value; }
        }


        [XMLSingleNode("AveHourlyNME")]
        public decimal AveHourly_NME
        {
            get { return m_AveHourly_NME; }
            set { m_AveHourly_NME = value; }
        }


        [XMLSingleNode("AveHourlyNGB")]
        public decimal AveHourly_NGB
        {
            get { return m_AveHourly_NGB; }
            set { m_AveHourly_NGB = value; }
        }


        [XMLSingleNode("AveHourlyNGE")]
        public decimal AveHourly_NGE
        {
            get { return m_AveHourly_NGE; }
            set { m_AveHourly_NGE = value; }
        }


        /// <summary>
        /// The Tx_Accepted values are shown as percentages by GetTx_AcceptedBeginRange and
        /// GetTx_AcceptedEndRange. A value of 1 or less, such as 0.75, is left unscaled and shows
        /// as 75%.
        /// </summary>
        [XMLSingleNode("TxAcceptedNLB")]
        public decimal Tx_Accepted_NLB
        {
            get { return m_Tx_Accepted_NLB; }
            set { m_Tx_Accepted_NLB = value; }
        }


        [XMLSingleNode("TxAcceptedNLE")]
        public decimal Tx_Accepted_NLE
        {
            get { return m_Tx_Accepted_NLE; }
            set { m_Tx_Accepted_NLE = value; }
        }


        [XMLSingleNode("TxAcceptedNMB")]
        public decimal Tx_Accepted_NMB
        {
            get { return m_Tx_Accepted_NMB; }
            set { m_Tx_Accepted_NMB = value; }
        }


        [XMLSingleNode("TxAcceptedNME")]
        public decimal Tx_Accepted_NME
        {
            get { return m_Tx_Accepted_NME; }
            set { m_Tx_Accepted_NME = value; }
        }


        [XMLSingleNode("TxAcceptedNGB")]
        public decimal Tx_Accepted_NGB
        {
            get { return m_Tx_Accepted_NGB; }
            set { m_Tx_Accepted_NGB = value; }
        }


        [XMLSingleNode("TxAcceptedNGE")]
        public decimal Tx_Accepted_NGE
        {
            get { return m_Tx_Accepted_NGE; }
            set { m_Tx_Accepted_NGE = value; }
        }

        

        /// <summary>
        /// The DTotal values back the dentist total production methods, and their Range methods
        /// always use the percentage format.
        /// </summary>
        [XMLSingleNode("DTotalNLB")]
        public decimal DTotal_NLB
        {
            get { return m_DTotal_NLB; }
            set { m_DTotal_NLB = value; }
        }


        [XMLSingleNode("DTotalNLE")]
        public decimal DTotal_NLE
        {
            get { return m_DTotal_NLE; }
            set { m_DTotal_NLE = value; }
        }


        [XMLSingleNode("DTotalNMB")]
        public decimal DTotal_NMB
        {
            get { return m_DTotal_NMB; }
            set { m_DTotal_NMB = value; }
        }


        [XMLSingleNode("DTotalNME")]
        public decimal DTotal_NME
        {
            get { return m_DTotal_NME; }
            set { m_DTotal_NME = value; }
        }


        [XMLSingleNode("DTotalNGB")]
        public decimal DTotal_NGB
        {
            get { return m_DTotal_NGB; }
            set { m_DTotal_NGB = value; }
        }


        [XMLSingleNode("DTotalNGE")]
        public decimal DTotal_NGE
        {
            get { return m_DTotal_NGE; }
            set { m_DTotal_NGE = value; }
        }

       
        /// <summary>
        /// The WelvaVel values back the dentist average daily methods. Unlike DTotal, their Range
        /// methods use the currency-style format.
        /// </summary>
        [XMLSingleNode("WelvaVelNLB")]
        public decimal WelvaVel_NLB
        {
            get { return m_WelvaVel_NLB; }
            set { m_WelvaVel_NLB = value; }
        }


        [XMLSingleNode("WelvaVelNLE")]
        public decimal WelvaVel_NLE
        {
            get { return m_WelvaVel_NLE; }
            set { m_WelvaVel_NLE = value; }
        }


        [XMLSingleNode("WelvaVelNMB")]
        public decimal WelvaVel_NMB
        {
            get { return m_WelvaVel_NMB; }
            set { m_WelvaVel_NMB = value; }
        }


        [XMLSingleNode("WelvaVelNME")]
        public decimal WelvaVel_NME
        {
            get { return m_WelvaVel_NME; }
            set { m_WelvaVel_NME = value; }
        }


        [XMLSingleNode("WelvaVelNGB")]
        public decimal WelvaVel_NGB
        {
            get { return m_WelvaVel_NGB; }
            set { m_WelvaVel_NGB = value; }
        }


        [XMLSingleNode("WelvaVelNGE")]
        public decimal WelvaVel_NGE
        {
            get { return m_WelvaVel_NGE; }
            set { m_WelvaVel_NGE = value; }
        }

        

        /// <summary>
        /// The HTotal values back the hygienist total production methods, and their Range methods
        /// use the percentage format.
        /// </summary>
        [XMLSingleNode("HTotalNLB")]
        public decimal HTotal_NLB
        {
            get { return m_HTotal_NLB; }
            set { m_HTotal_NLB = value; }
        }


        [XMLSingleNode("HTotalNLE")]
        public decimal HTotal_NLE
        {
            get { return m_HTotal_NLE; }
            set { m_HTotal_NLE = value; }
        }


        [XMLSingleNode("HTotalNMB")]
        public decimal HTotal_NMB
        {
            get { return m_HTotal_NMB; }
            set { m_HTotal_NMB = value; }
        }


        [XMLSingleNode("HTotalNME")]
        public decimal HTotal_NME
        {
            get { return m_HTotal_NME; }
            set { m_HTotal_NME = value; }
        }


        [XMLSingleNode("HTotalNGB")]
        public decimal HTotal_NGB
        {
            get { return m_HTotal_NGB; }
            set { m_HTotal_NGB = value; }
        }


        [XMLSingleNode("HTotalNGE")]
        public decimal HTotal_NGE
        {
            get { return m_HTotal_NGE; }
            set { m_HTotal_NGE = value; }
        }
        
        /// <summary>
        /// The HAveDaily values back the hygienist average daily methods, whose Range methods use
        /// the currency-style format.
        /// </summary>
        [XMLSingleNode("HAveDailyNLB")]
        public decimal HAveDaily_NLB
        {
            get { return m_HAveDaily_NLB; }
            set { m_HAveDaily_NLB = value; }
        }


        [XMLSingleNode("HAveDailyNLE")]
        public decimal HAveDaily_NLE
        {
            get { return m_HAveDaily_NLE; }
            set { m_HAveDaily_NLE = value; }
        }


        [XMLSingleNode("HAveDailyNMB")]
        public decimal HAveDaily_NMB
        {
            get { return m_HAveDaily_NMB; }
            set { m_HAveDaily_NMB = value; }
        }


        [XMLSingleNode("HAveDailyNME")]
        public decimal HAveDaily_NME
        {
            get { return m_HAveDaily_NME; }
            set { m_HAveDaily_NME = value; }
        }


        [XMLSingleNode("HAveDailyNGB")]
        public decimal HAveDaily_NGB
        {
            get { return m_HAveDaily_NGB; }
            set { m_HAveDaily_NGB = value; }
        }


        [XMLSingleNode("HAveDailyNGE")]
        public decimal HAveDaily_NGE
        {
            get { return m_HAveDaily_NGE; }
            set { m_HAveDaily_NGE = value; }
        }


        /// <summary>
        /// Overload used by the practice and average daily Range methods. Passing false selects the
        /// currency branch.
        /// </summary>
        public string GetRangeValue(decimal number)
        {
            return GetRangeValue(number, false);
        }

        /// <summary>
        /// Returns a string value of the decimal value either using
        /// the dollar format or as a percentage.
        /// </summary>
        /// <param name="number">The number to evaluate</param>
        /// <param name="usePercent">Whether to use a percentage instead of currency</param>
        /// <returns></returns>
        public string GetRangeValue(decimal number, bool usePercent)
        {
            // Both strings start empty, but each branch below assigns buildValue, so the empty
            // value is never returned.
            string formattedValue = string.Empty, buildValue = string.Empty;

            if (!usePercent)
            {
                // The "C" format follows the current culture, so the currency symbol, the decimal
                // separator and the digits after it depend on the thread's culture. The traces
                // below assume a culture that writes a one-character symbol in front and '.' as
                // the decimal separator.
                formattedValue = number.ToString("C");
                // Cuts off the first character and everything from the last '.' onward, leaving
                // whole units with group separators. For example, 1234.5 gives "$1,234.50", whose
                // last '.' is at index 6, so Substring(1, 5) yields "1,234". Likewise 0.5 gives
                // "$0.50" and then "0". A string of four characters or fewer, or one with no '.'
                // past index 1, falls back to the "N" format, which keeps the decimals.
                if (formattedValue.Length > 4 && formattedValue.LastIndexOf('.') > 1)
                    buildValue = formattedValue.Substring(1, formattedValue.LastIndexOf('.') - 1);
                else
                    buildValue = number.ToString("N");
                
            }
            else
            {
                // Multiplies by 100 and casts to int, which truncates toward zero, then appends
                // the percent character. For example, 0.255 becomes 25.5, then 25, then "25%". A
                // value already scaled by a multiplier, such as 1.5 × 3 = 4.5, prints as "450%". A
                // product outside the int range throws on the cast.
                buildValue = ((int)(number * 100)).ToString() + (char)37;
            }

            // Returns the currency-style whole-number text or the percentage text built above.
            return buildValue;
        }

        /// <summary>
        /// Calculate the total production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetPracticeTotalProductionBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, but one of the three branches below always overwrites it.
            decimal totalProdBegin = new decimal();

            // Picks the tier from the patient count. With Total_APL = 500 and Total_APH = 1000, a
            // count of 499 takes Total_NLB, 500 and 1000 both take Total_NMB, and 1001 takes
            // Total_NGB. The second test repeats a condition already known to be true once the
            // first one fails, so only the upper bound decides between M and G.
            if (numPatients < Total_APL)
                totalProdBegin = Total_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                totalProdBegin = Total_NMB;
            else
                totalProdBegin = Total_NGB;

            // Only values greater than 1 are scaled. For example, 20000 with multiplier 3 becomes
            // 60000, while 0.85 or exactly 1 comes back unchanged. A multiplier of 0 turns any
            // value above 1 into 0.
            if (totalProdBegin > 1)
            {
                totalProdBegin = totalProdBegin * multiplier;
            }

            // The result is either the tier value unchanged or the tier value times the
            // multiplier, never both.
            return totalProdBegin;
        }

        /// <summary>
        /// Formats the scaled begin value as currency-style whole units through the one-argument
        /// GetRangeValue.
        /// </summary>
        public string GetPracticeTotalProductionBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetPracticeTotalProductionBegin(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the total production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetPracticeTotalProductionEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal totalProdEnd = new decimal();

            // Uses the same thresholds as the Begin method, so a given count always reads Begin
            // and End values from the same tier.
            if (numPatients < Total_APL)
                totalProdEnd = Total_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                totalProdEnd = Total_NME;
            else
                totalProdEnd = Total_NGE;

            // Same rule as the Begin method: values of 1 or less are returned without the
            // multiplier.
            if (totalProdEnd > 1)
            {
                totalProdEnd = totalProdEnd * multiplier;
            }

            return totalProdEnd;
        }

        /// <summary>
        /// Shown as currency-style whole units, like the Begin range.
        /// </summary>
        public string GetPracticeTotalProductionEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetPracticeTotalProductionEnd(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the total production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetDentistTotalProductionBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal totalProdBegin = new decimal();

            // Tier choice is still driven by Total_APL and Total_APH, but the values come from the
            // DTotal B fields.
            if (numPatients < Total_APL)
                totalProdBegin = DTotal_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                totalProdBegin = DTotal_NMB;
            else
                totalProdBegin = DTotal_NGB;

            // A DTotal value above 1 is multiplied even though the Range method shows it as a
            // percentage. For example, 2 with multiplier 2 displays as "400%".
            if (totalProdBegin > 1)
            {
                totalProdBegin = totalProdBegin * multiplier;
            }

            return totalProdBegin;
        }

        /// <summary>
        /// Passes true, so the result is shown as a truncated whole percentage rather than as
        /// currency.
        /// </summary>
        public string GetDentistTotalProductionBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetDentistTotalProductionBegin(numPatients, multiplier), true);
        }

        /// <summary>
        /// Calculate the total production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetDentistTotalProductionEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal totalProdEnd = new decimal();

            // Reads the DTotal E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                totalProdEnd = DTotal_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                totalProdEnd = DTotal_NME;
            else
                totalProdEnd = DTotal_NGE;

            // Values of 1 or less pass through unscaled, which keeps fractions such as 0.3
            // displaying as "30%".
            if (totalProdEnd > 1)
            {
                totalProdEnd = totalProdEnd * multiplier;
            }

            return totalProdEnd;
        }

        /// <summary>
        /// Percentage display, matching GetDentistTotalProductionBeginRange.
        /// </summary>
        public string GetDentistTotalProductionEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetDentistTotalProductionEnd(numPatients, multiplier), true);
        }

        /// <summary>
        /// Calculate the total production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetHygienistTotalProductionBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal totalProdBegin = new decimal();

            // Reads the HTotal B fields, with the tier chosen by the shared thresholds.
            if (numPatients < Total_APL)
                totalProdBegin = HTotal_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                totalProdBegin = HTotal_NMB;
            else
                totalProdBegin = HTotal_NGB;

            // Values above 1 are multiplied by the multiplier; values of 1 or less are left as
            // they are.
            if (totalProdBegin > 1)
            {
                totalProdBegin = totalProdBegin * multiplier;
            }

            return totalProdBegin;
        }

        /// <summary>
        /// Passes true, so the value is shown as a truncated percentage.
        /// </summary>
        public string GetHygienistTotalProductionBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetHygienistTotalProductionBegin(numPatients, multiplier), true);
        }

        /// <summary>
        /// Calculate the total production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetHygienistTotalProductionEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal totalProdEnd = new decimal();

            // Reads the HTotal E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                totalProdEnd = HTotal_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                totalProdEnd = HTotal_NME;
            else
                totalProdEnd = HTotal_NGE;

            // Same scaling rule as every other Get method.
            if (totalProdEnd > 1)
            {
                totalProdEnd = totalProdEnd * multiplier;
            }

            return totalProdEnd;
        }

        /// <summary>
        /// Percentage display, matching the hygienist Begin range.
        /// </summary>
        public string GetHygienistTotalProductionEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetHygienistTotalProductionEnd(numPatients, multiplier), true);
        }

        /// <summary>
        /// Calculate the ave daily production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetPracticeAveDailyBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveDailyBegin = new decimal();

            // Selects AveDaily_NLB, NMB or NGB by comparing the patient count with Total_APL and
            // Total_APH.
            if (numPatients < Total_APL)
                aveDailyBegin = AveDaily_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveDailyBegin = AveDaily_NMB;
            else
                aveDailyBegin = AveDaily_NGB;

            // Values above 1 are multiplied; values of 1 or less are returned unchanged.
            if (aveDailyBegin > 1)
            {
                aveDailyBegin = aveDailyBegin * multiplier;
            }

            // This value also feeds AverageDailyProductionMTDBenchmark.
            return aveDailyBegin;
        }

        /// <summary>
        /// Currency-style whole units through the one-argument overload.
        /// </summary>
        public string GetPracticeAveDailyBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetPracticeAveDailyBegin(numPatients, multiplier));
        }

        /// <summary>
        /// Midpoint of the practice average daily Begin and End values after each has been scaled.
        /// For example, Begin 2000 and End 3000 with multiplier 2 become 4000 and 6000, giving
        /// 5000. If only one side is above 1, only that side is multiplied before averaging.
        /// </summary>
        public decimal AverageDailyProductionMTDBenchmark(decimal numPatients, int multiplier)
        {
            // Both calls receive the same count and multiplier, so they always use the same tier.
            decimal begin = GetPracticeAveDailyBegin(numPatients, multiplier);
            decimal end = GetPracticeAveDailyEnd(numPatients, multiplier);

            // Decimal division, so an odd sum keeps its fraction; for example, 4001 / 2 = 2000.5.
            return (begin + end) / 2;
        }

        /// <summary>
        /// Calculate the ave daily production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetPracticeAveDailyEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveDailyEnd = new decimal();

            // Reads the AveDaily E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                aveDailyEnd = AveDaily_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveDailyEnd = AveDaily_NME;
            else
                aveDailyEnd = AveDaily_NGE;

            // Values above 1 are multiplied; values of 1 or less are left as they are.
            if (aveDailyEnd > 1)
            {
                aveDailyEnd = aveDailyEnd * multiplier;
            }

            // Besides its own callers, this value is the second half of the practice MTD average.
            return aveDailyEnd;
        }

        /// <summary>
        /// Currency-style whole units, like the Begin range.
        /// </summary>
        public string GetPracticeAveDailyEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetPracticeAveDailyEnd(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the ave daily production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetDentistAveDailyBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveDailyBegin = new decimal();

            // Dentist average daily values come from the WelvaVel B fields, with the tier chosen
            // by the shared thresholds.
            if (numPatients < Total_APL)
                aveDailyBegin = WelvaVel_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveDailyBegin = WelvaVel_NMB;
            else
                aveDailyBegin = WelvaVel_NGB;

            // Values above 1 are multiplied; values of 1 or less are returned unchanged.
            if (aveDailyBegin > 1)
            {
                aveDailyBegin = aveDailyBegin * multiplier;
            }

            return aveDailyBegin;
        }

        /// <summary>
        /// Uses the currency-style format, unlike the dentist total production ranges, which use
        /// percentages.
        /// </summary>
        public string GetDentistAveDailyBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetDentistAveDailyBegin(numPatients, multiplier));
        }

        /// <summary>
        /// Midpoint of the scaled dentist Begin and End values. For example, 1500 and 2500 with
        /// multiplier 1 give 2000.
        /// </summary>
        public decimal DentistAverageDailyProductionMTDBenchmark(decimal numPatients, int multiplier)
        {
            decimal begin = GetDentistAveDailyBegin(numPatients, multiplier);
            decimal end = GetDentistAveDailyEnd(numPatients, multiplier);

            // Decimal division keeps any half unit in the result.
            return (begin + end) / 2;
        }

        /// <summary>
        /// Calculate the ave daily production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetDentistAveDailyEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveDailyEnd = new decimal();

            // Reads the WelvaVel E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                aveDailyEnd = WelvaVel_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveDailyEnd = WelvaVel_NME;
            else
                aveDailyEnd = WelvaVel_NGE;

            // Values above 1 are multiplied by the multiplier.
            if (aveDailyEnd > 1)
            {
                aveDailyEnd = aveDailyEnd * multiplier;
            }

            return aveDailyEnd;
        }

        /// <summary>
        /// Currency-style whole units through the one-argument overload.
        /// </summary>
        public string GetDentistAveDailyEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetDentistAveDailyEnd(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the ave daily production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetHygienistAveDailyBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveDailyBegin = new decimal();

            // Reads the HAveDaily B fields, with the tier chosen by Total_APL and Total_APH.
            if (numPatients < Total_APL)
                aveDailyBegin = HAveDaily_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveDailyBegin = HAveDaily_NMB;
            else
                aveDailyBegin = HAveDaily_NGB;

            // Values above 1 are multiplied; values of 1 or less are returned unchanged.
            if (aveDailyBegin > 1)
            {
                aveDailyBegin = aveDailyBegin * multiplier;
            }

            return aveDailyBegin;
        }

        /// <summary>
        /// Currency-style whole units, unlike the hygienist total production ranges.
        /// </summary>
        public string GetHygienistAveDailyBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetHygienistAveDailyBegin(numPatients, multiplier));
        }

        /// <summary>
        /// Midpoint of the scaled hygienist Begin and End values. For example, 800 and 1000 with
        /// multiplier 3 become 2400 and 3000, giving 2700.
        /// </summary>
        public decimal HygienistAverageDailyProductionMTDBenchmark(decimal numPatients, int multiplier)
        {
            decimal begin = GetHygienistAveDailyBegin(numPatients, multiplier);
            decimal end = GetHygienistAveDailyEnd(numPatients, multiplier);

            // Decimal division, so the midpoint is not rounded.
            return (begin + end) / 2;
        }

        /// <summary>
        /// Calculate the ave daily production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetHygienistAveDailyEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveDailyEnd = new decimal();

            // Reads the HAveDaily E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                aveDailyEnd = HAveDaily_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveDailyEnd = HAveDaily_NME;
            else
                aveDailyEnd = HAveDaily_NGE;

            // Values above 1 are multiplied by the multiplier.
            if (aveDailyEnd > 1)
            {
                aveDailyEnd = aveDailyEnd * multiplier;
            }

            return aveDailyEnd;
        }

        /// <summary>
        /// Currency-style whole units through the one-argument overload.
        /// </summary>
        public string GetHygienistAveDailyEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetHygienistAveDailyEnd(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the ave hourly production begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetPracticeAveHourlyBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveHourlyBegin = new decimal();

            // Selects AveHourly_NLB, NMB or NGB from the patient count and the two thresholds.
            if (numPatients < Total_APL)
                aveHourlyBegin = AveHourly_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveHourlyBegin = AveHourly_NMB;
            else
                aveHourlyBegin = AveHourly_NGB;

            // Hourly values above 1 are multiplied too. For example, 250 with multiplier 4 becomes
            // 1000.
            if (aveHourlyBegin > 1)
            {
                aveHourlyBegin = aveHourlyBegin * multiplier;
            }

            return aveHourlyBegin;
        }

        /// <summary>
        /// Currency-style whole units; there is no MTD average for the hourly figures.
        /// </summary>
        public string GetPracticeAveHourlyBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetPracticeAveHourlyBegin(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the ave hourly production end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetPracticeAveHourlyEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal aveHourlyEnd = new decimal();

            // Reads the AveHourly E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                aveHourlyEnd = AveHourly_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                aveHourlyEnd = AveHourly_NME;
            else
                aveHourlyEnd = AveHourly_NGE;

            // Values above 1 are multiplied; values of 1 or less are left as they are.
            if (aveHourlyEnd > 1)
            {
                aveHourlyEnd = aveHourlyEnd * multiplier;
            }

            return aveHourlyEnd;
        }

        /// <summary>
        /// Currency-style whole units, like the hourly Begin range.
        /// </summary>
        public string GetPracticeAveHourlyEndRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetPracticeAveHourlyEnd(numPatients, multiplier));
        }

        /// <summary>
        /// Calculate the Amount Of Tx Accepted begin that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetTx_AcceptedBegin(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal tx_Accepted = new decimal();

            // Reads the Tx_Accepted B fields, with the tier chosen by the shared thresholds.
            if (numPatients < Total_APL)
                tx_Accepted = Tx_Accepted_NLB;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                tx_Accepted = Tx_Accepted_NMB;
            else
                tx_Accepted = Tx_Accepted_NGB;

            // A fraction such as 0.6 stays 0.6 and later displays as "60%". A value above 1 is
            // first multiplied, which also scales its percentage.
            if (tx_Accepted > 1)
            {
                tx_Accepted = tx_Accepted * multiplier;
            }

            return tx_Accepted;
        }

        /// <summary>
        /// Passes true, so the result is shown as a truncated whole percentage.
        /// </summary>
        public string GetTx_AcceptedBeginRange(decimal numPatients, int multiplier)
        {
            return GetRangeValue(GetTx_AcceptedBegin(numPatients, multiplier), true);
        }

        /// <summary>
        /// Midpoint of the Tx accepted Begin and End values. For example, 0.6 and 0.8 give 0.7,
        /// which the percentage format would show as "70%".
        /// </summary>
        public decimal GetAmountOfTxAcceptedMTDBenchmark(decimal numPatients, int multiplier)
        {
            decimal begin = GetTx_AcceptedBegin(numPatients, multiplier);
            decimal end = GetTx_AcceptedEnd(numPatients, multiplier);

            // Decimal division keeps the fractional part that the percentage display relies on.
            return (begin + end) / 2;
        }

        /// <summary>
        /// Calculate the Tx Accepted end that is defined for this practice
        /// </summary>
        /// <param name="numPatients">The number of statements being printed</param>
        /// <param name="multiplier">The benchmark multiplier period the client has selected</param>
        /// <returns></returns>
        public decimal GetTx_AcceptedEnd(decimal numPatients, int multiplier)
        {
            // Starts at zero, and the tier branches below always replace it.
            decimal tx_Accepted = new decimal();

            // Reads the Tx_Accepted E fields for the tier chosen by the patient count.
            if (numPatients < Total_APL)
                tx_Accepted = Tx_Accepted_NLE;
            else if (numPatients >= Total_APL && numPatients <= Total_APH)
                tx_Accepted = Tx_Accepted_NME;
            else
                tx_Accepted = Tx_Accepted_NGE;

            // Same rule as the Begin method: only values above 1 are multiplied.
            if (tx_Accepted > 1)
            {
                tx_Accepted = tx_Accepted * multiplier;
            }

            return tx_Accepted;
        }

        /// <summary>
        /// Percentage display, matching GetTx_AcceptedBeginRange.
        /// </summary>
        public string GetTx_AcceptedEndRange(decimal numPatients, int multiplier)
        {
            // Passes true, so a value such as 0.759 truncates to "75%" rather than rounding.
            return GetRangeValue(GetTx_AcceptedEnd(numPatients, multiplier), true);
        }
    }
}
