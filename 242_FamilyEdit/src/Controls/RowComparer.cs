/*
 * Sorts provider balance rows by parsing each Balance string as a decimal: nonzero balances first,
 * largest first, with zero balances last.
 */
using FamilyEdit.DTO;
using System.Collections.Generic;
using System;

namespace FamilyEdit.Controls {
    /// <summary>
    /// Used to sort balance by providers with zero value coming at the bottom
    /// </summary>
    public class RowComparer : IComparer<ProviderBalancesByPatientDto> {
        public int Compare(ProviderBalancesByPatientDto x, ProviderBalancesByPatientDto y) {
            int result = 0;
            try {
                var balance1 = decimal.Parse(x.Balance);
                var balance2 = decimal.Parse(y.Balance);
                if (balance1 == decimal.Zero && balance2 == decimal.Zero) {
                    result = 0;
                }
                else if (balance1 == decimal.Zero) {
                    // Only x is zero, so x sorts after y; 0 against 15.50 gives 1.
                    result = 1;
                }
                else if (balance2 == decimal.Zero) {
                    result = -1;
                }
                else {
                    // Negating the comparison reverses the order, so 200 sorts before 50.
                    result = -decimal.Compare(balance1, balance2); // Descending
                }
            }
            catch (Exception ex) {
                // A Balance that fails to parse is logged here, and the pair counts as equal.
                Console.WriteLine(ex.Message);
            }
            return result;
        }
    }
}
