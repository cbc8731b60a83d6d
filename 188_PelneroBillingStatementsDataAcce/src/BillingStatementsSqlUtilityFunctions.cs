/*
 * Builds optional SQL WHERE-clause fragments for billing statement queries. Each public method
 * returns either the caller's operator followed by a condition, or an empty string when its flag
 * turns the condition off, so the result can be appended straight into a larger query. Date values
 * go into the text as quoted literals after EscapeSqlLiteral doubles their single quotes.
 */
namespace Pelnero.BillingStatements.DataAccess
{
    public static class BillingStatementsSqlUtilityFunctions
    {
        /// <summary>
        /// The condition is added only when itemizing is disabled. The two ids fill the IN list, so
        /// 5 and 6 give "proclogorder IN (5,6)". andNotOrOperator is prepended exactly as given, so
        /// it must carry its own spacing.
        /// </summary>
        public static string AddAdjustmentCheck(string andNotOrOperator, bool isItemizeAllocationAdjustmentsBillingStatementsEnabled, int PrePayCreditAdjustmentId, int PrePayDebitAdjustmentId)
        {
            if (!isItemizeAllocationAdjustmentsBillingStatementsEnabled)
            {
                return andNotOrOperator + string.Format("(proclogclass = 2 AND (proclogorder IN ({0},{1}) OR surfm = 1)) ", PrePayCreditAdjustmentId, PrePayDebitAdjustmentId);
            }

            return string.Empty;
        }

        public static string AddCheckClaims(string andOrOperator, bool itemizeProceduresWithClaimPending, string balanceForwardDate, string reportDate)
        {
            // Matches a procedure when its primary claim, or else its secondary claim, has a
            // status other than 2, no received date, or a received date after balanceForwardDate
            // up to and including reportDate.
            if (itemizeProceduresWithClaimPending)
            {
                return andOrOperator + " ( (fullproclog.claimid <> '0' "
                    + "   AND ( (primaryClaim.status <> 2 "
                    + "          OR (primaryClaim.datereceived IS NULL"
                    + "                OR (primaryClaim.datereceived > '" + EscapeSqlLiteral(balanceForwardDate) + "'"
                    + "                    AND primaryClaim.datereceived <= '" + EscapeSqlLiteral(reportDate) + "' ) ) ) ) ) "
                    + " OR (primaryClaim.primclaimid <> '0' "
                    + "     AND (secondaryClaim.status <> 2 "
                    + "          OR (secondaryClaim.datereceived IS NULL"
                    + "                OR (secondaryClaim.datereceived > '" + EscapeSqlLiteral(balanceForwardDate) + "'"
                    + "                    AND secondaryClaim.datereceived <= '" + EscapeSqlLiteral(reportDate) + "' ) ) ) ) ) ";
            }

            return string.Empty;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubling each quote keeps a value such as O'Brien inside the literal as 'O''Brien'.
            // A null value returns null, which string concatenation treats as empty text.
            return value?.Replace("'", "''");
        }
    }
}
