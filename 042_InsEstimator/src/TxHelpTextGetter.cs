/*
 * Builds explanatory text for one procedure's estimate: one list per valid insurance position plus
 * patient-portion lines, all returned in a TxHelpTextContainer. For each position, GetInsHelpText
 * runs its checks in a fixed order and returns a single reason when the estimate is zero.
 * Otherwise, GetInsHelpTextAtPosition builds the formula from the chosen amount term, the
 * deductible and the co-pay option. The DontUseDentalPlanMaximums option suppresses the
 * deductible, maximum and no-deductible lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common.Insurance;

namespace InsEstimator
{
    public class TxHelpTextGetter
    {

        public TxHelpTextContainer GetHelpText(ProcedureEstData estData)
        {
            // Uses the Default option, so the deductible and maximum texts are included.
            return GetHelpText(estData, GuesEnums.GuestimateOptions.Default);
        }

        public TxHelpTextContainer GetHelpText(ProcedureEstData estData, GuesEnums.GuestimateOptions estOption)
        {
            var helpTexts = new TxHelpTextContainer();
            // A null estData yields a container with no position texts. GetHelpTexts then returns
            // empty lists, and Patient stays empty.
            if (estData != null)
            {
                InsPositionExtensions.ValidInsPositions().ForEach(pos =>
                {
                    var texts = GetInsHelpText(estData, pos, estOption);
                    helpTexts.SetHelpTexts(pos, texts);
                });
                helpTexts.Patient = GetPatientPortionText(estData, estOption);
            }
            return helpTexts;
        }

        private List<string> GetInsHelpText(ProcedureEstData estData, EInsurancePosition pos, GuesEnums.GuestimateOptions estOption)
        {
            var helpText = new List<string>();

            // The first matching check wins. For example, the do-not-bill flag is reported even
            // for a position with no insurance.
            if (estData.DoNotBillToInsurance)
            {
                helpText.Add("Flagged as do not bill to insurance");
                return helpText;
            }

            if (!estData.HasInsurance(pos))
            {
                helpText.Add($"No {pos.LowerFmt()} insurance coverage. Estimate = 0.00");
                return helpText;
            }

            if (estData._GuesProcedureRec.Amount <= 0)
            {
                helpText.Add($"Procedure fee is 0.00. Estimate is 0.00.");
                return helpText;
            }

            if (estData.GetPreAuthStatus(pos) == Rallato.Common.Progress.EPreAuthStatus.Rejected)
            {
                helpText.Add("The procedure is rejected from the pre-auth. Estimate = 0.00");
                return helpText;
            }

            // An accepted pre-auth ends the checks here only when its override amount is exactly
            // zero.
            if (estData.GetPreAuthStatus(pos) == Rallato.Common.Progress.EPreAuthStatus.Accepted && estData.OverrideAmount(pos) == 0)
            {
                helpText.Add("The procedure [Override or Pre-Auth] is 0.00.  Estimate = 0.00");
                return helpText;
            }

            if (estData.GetCoveragePercent(pos) == 0)
            {
                helpText.Add("The procedure is not covered by insurance. Estimate = 0.00");
                return helpText;
            }

            // Under DontUseDentalPlanMaximums, a met maximum does not stop the formula text.
            if (estOption != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums && estData.GetMaximumsMet(pos))
            {
                helpText.Add($"The individual or family maximum benefit is estimated to be used: estimate is 0.00.");
                return helpText;
            }

            helpText.AddRange(GetInsHelpTextAtPosition(estData, pos, estOption));
            return helpText;

        }

        private List<string> GetInsHelpTextAtPosition(ProcedureEstData estData, EInsurancePosition pos, GuesEnums.GuestimateOptions estOption)
        {
            var helpText = new List<string>();
            StringBuilder format = new StringBuilder();
            var overrideText = "Fee";
            var addCoverage = true;
            var useDeductible = false;
            var hasCoveragePercent = true;

            // Reports no deductible when the category is None or no deductible is required, unless
            // the option suppresses it.
            if (estData.GetDedCategory(pos) == Rallato.Common.Claims.EDeductibleType.None || !estData.IsDeductibleRequired(pos))
            {
                if (estOption != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums)
                {
                    helpText.Add("There is no deductible for the procedure.");
                }
            }

            // Entered when there is an override, an allowed amount, or a payment table amount of
            // zero or more. A payment table amount of 0 is enough.
            if (estData.HasOverride(pos) || estData.HasAllowedAmount(pos) || estData.GetPaymentTableAmt(pos) >= 0)
            {
                var lines = GetOverrideHelpTexts(estData, pos, out string term);
                helpText.AddRange(lines);

                // For example, with fee 100, override 80 and deductible 50, the adjusted amount is
                // 80 and 50 < 80, so the formula becomes "Adjusted Fee = ([Override or Pre-Auth] /
                // Coverage %) - Deductible". With a deductible of 90, the early return reports a
                // 0.00 estimate instead.
                if (estData.GetDedAmount(pos) > decimal.Zero && estOption != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums)
                {
                    decimal adjustedAmount = GetAdjustedAmount(estData, pos);
                    helpText.Add("An estimated deductible is owed.");
                    overrideText = "Adjusted Fee";
                    string formula = !estData.HasAllowedAmount(pos) ? $"{term} / Coverage %" : $"{term}";
                    // Marking the deductible as handled stops the later deductible block from
                    // adding a second "Adjusted Fee" line.
                    useDeductible = true;
                    if (estData.GetDedAmount(pos) < Math.Max(decimal.Zero, adjustedAmount))
                    {
                        formula = estData.HasAllowedAmount(pos) ? $"{overrideText} = {formula} - Deductible" : $"{overrideText} = ({formula}) - Deductible";
                    }
                    else
                    {
                        helpText.Add($"{overrideText} = {formula}");
                        helpText.Add($"The estimated deductible owed is > adjusted fee amount: 0.00 estimate.");
                        return helpText;
                    }
                    helpText.Add(formula);
                }
                else if (estOption == GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums || estData.GetDedAmount(pos) == decimal.Zero)
                {
                    // No Deductible. Coverage percentage is only shown for an allowed amount without an override.
                    hasCoveragePercent = !estData.HasOverride(pos) && estData.HasAllowedAmount(pos);
                    overrideText = term;
                    addCoverage = false;
                }
            }

            // This is shown only when a deductible applies to this category and is required but
            // the remaining amount is zero.
            if (estData.GetDedAmount(pos) == decimal.Zero && estData.IsDeductibleRequired(pos) && estData.GetDedCategory(pos) != Rallato.Common.Claims.EDeductibleType.None && estOption != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums)
            {
                helpText.Add("The deductible is estimated to be met; no deductible is applied.");
            }

            // This covers the deductible when the branch above did not, such as when there is no
            // override or allowed amount and the payment table amount is negative.
            if (estData.GetDedAmount(pos) > decimal.Zero && estData.IsDeductibleRequired(pos) && estOption != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums && !useDeductible)
            {
                helpText.Add("An estimated deductible is owed.");
                helpText.Add("Adjusted Fee = " + overrideText + " - Deductible");
                overrideText = "Adjusted Fee";
            }

            var coPay = estData.GetCoPayAmount(pos);
            // The not-covered flag value is excluded, as is the no-deductible amount path, where
            // addCoverage is false.
            if (coPay > decimal.Zero && coPay != Constants.CoPayAmtFlagNotCovered && addCoverage)
            {
                helpText.Add("A Co-Pay Calculation is used.");
            }

            // When coverage is not added, the plain "{0} * Coverage %" formula is used, whatever
            // the position's co-pay option is.
            var calcOption = (addCoverage) ? estData.GetCoPayOption(pos) : CoPayCalcOptions.NoCopayCalculation;
            string formu = GetFormula(calcOption);
            // {0} becomes the current term. For example, TotalFeeCoPayxCovPercent with "Adjusted
            // Fee" gives "(Adjusted Fee - Co-Pay) * Coverage %".
            format.Append(string.Format(formu, overrideText));

            if (!hasCoveragePercent)
            {
                // hasCoveragePercent is false only on the no-deductible path, where the formula is
                // the plain one, so "[Override or Pre-Auth] * Coverage %" becomes "[Override or
                // Pre-Auth]".
                format.Replace(" * Coverage %", "");
            }

            format.Insert(0, $"{pos.CamelFmt()} Estimate = ");
            helpText.Add(format.ToString());

            if (estOption != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums && estData.GetMaximumsReduced(pos))
            {
                helpText.Add($"The individual or family maximum benefit is estimated to be reached. Estimate is reduced.");
            }

            if (pos != EInsurancePosition.Primary)
            {
                // Names the position whose integer value is one less than pos.
                helpText.Add($"{pos.CamelFmt()} Estimate is adjusted to not exceed Fee when added to {((EInsurancePosition)((int)pos - 1)).LowerFmt()} estimate.");
            }

            return helpText;
        }

        /// <summary>
        /// The override term takes priority. An allowed amount above the procedure amount falls
        /// back to "Fee", otherwise it uses "Allowed Amount". When neither an override nor an
        /// allowed amount exists, the term is "Payment Table Paid". An override with an allowed
        /// amount adds both lines.
        /// </summary>
        private List<string> GetOverrideHelpTexts(ProcedureEstData procEst, EInsurancePosition pos, out string term)
        {
            term = "";
            var helpText = new List<string>();
            if (procEst.HasOverride(pos))
            {
                term = "[Override or Pre-Auth]";
                helpText.Add($"{term.Trim('[', ']')} amount is used.");
            }

            if (procEst.HasAllowedAmount(pos))
            {
                if (procEst.GetAllowedAmount(pos) > procEst.Amount)
                {
                    term = (procEst.HasOverride(pos)) ? term : "Fee";
                    helpText.Add("Allowed Amount is greater than the Procedure Code Fee. Procedure Code Fee is used.");
                }
                else
                {
                    term = procEst.HasOverride(pos) ? term : "Allowed Amount";
                    helpText.Add("Allowed Amount is used.");
                }
            }

            if(!procEst.HasOverride(pos) && !procEst.HasAllowedAmount(pos))
            {
                term = "Payment Table Paid";
                helpText.Add($"{term} amount is used.");
            }

            return helpText;
        }

        /// <summary>
        /// Caps the chosen source at the procedure amount, using the same priority as the term. For
        /// example, fee 120 with allowed amount 100 gives 100.
        /// </summary>
        private decimal GetAdjustedAmount(ProcedureEstData estData, EInsurancePosition pos)
        {
            if (estData.HasOverride(pos))
            {
                return Math.Min(estData._GuesProcedureRec.Amount, estData.GetOverrideUsedAmt(pos));
            }
            else if (estData.HasAllowedAmount(pos))
            {
                return Math.Min(estData._GuesProcedureRec.Amount, estData.GetAllowedAmount(pos));
            }
            else
            {
                return Math.Min(estData._GuesProcedureRec.Amount, estData.GetPaymentTableAmt(pos));
            }
        }

        /// <summary>
        /// An unlisted option falls back to the plain coverage formula.
        /// </summary>
        private string GetFormula(CoPayCalcOptions coPayCalcOptions)
        {
            switch (coPayCalcOptions)
            {
                case CoPayCalcOptions.NoCopayCalculation:
                case CoPayCalcOptions.TotalFeexCoveragePercent:
                    return "{0} * Coverage %";
                case CoPayCalcOptions.TotalFeeCoPayxCovPercent:
                    return "({0} - Co-Pay) * Coverage %";
                case CoPayCalcOptions.TotalFeexCovPercentCoPay:
                    return "({0} * Coverage %) - Co-Pay";
            }
            return "{0} * Coverage %";
        }



        private List<string> GetPatientPortionText(ProcedureEstData estData, GuesEnums.GuestimateOptions estOption)
        {
            var helpText = new List<string>();

            // Picks the lowest positive co-pay across positions, skipping the not-covered flag.
            // For example, co-pays of 25 and 15 select the position with 15.
            var result = InsPositionExtensions.ValidInsPositions()
                .Select(pos => Tuple.Create(pos, estData.GetCoPayAmount(pos)))
                .Where(tuple => tuple.Item2 > decimal.Zero && tuple.Item2 != Constants.CoPayAmtFlagNotCovered)
                .OrderBy(item => item.Item2)
                .FirstOrDefault();

            if (result != null)
            {
                helpText.Add($"Pat. Portion = {result.Item1} Co-Pay or (Fee - Ins. Est), whichever is lower");
            }
            else
            {
                var patPortionFormula = new StringBuilder();
                patPortionFormula.Append("Pat. Portion = ");
                // "Allowed Amount" is used if any position has one, even a position without
                // insurance.
                var type = (InsPositionExtensions.ValidInsPositions().Any(pos => estData.HasAllowedAmount(pos))) ? "Allowed Amount" : "Fee"; 
                patPortionFormula.Append(type);

                int count = 0;
                // Appends one " - ... Est" term for each insured position and counts them.
                InsPositionExtensions.ValidInsPositions().ForEach(pos => { if (estData.HasInsurance(pos)) { patPortionFormula.Append($" - {pos.AbrvFmt()} Est"); count++; } });

                // The floor note is added only when two or more estimates are subtracted.
                if (count > 1)
                {
                    patPortionFormula.Append(", cannot be less than 0.00.");
                }

                helpText.Add(patPortionFormula.ToString());

                // The Ins Est line is added only when primary insurance exists, and it names
                // Override if any position has one.
                if (estData.HasInsurance(EInsurancePosition.Primary))
                {
                    var message = (InsPositionExtensions.ValidInsPositions().Any(pos => estData.HasOverride(pos))) ? "Ins Est. = Override" : "Ins Est. = Fee - Pat. Portion";
                    helpText.Add(message);
                }
            }

            // This line is added after either branch, so the co-pay text also carries it.
            if (estOption == GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums)
            {
                helpText.Add("Use Dental Plan Maximums and Deductibles is not selected.");
            }

            return helpText;
        }
    }
}
