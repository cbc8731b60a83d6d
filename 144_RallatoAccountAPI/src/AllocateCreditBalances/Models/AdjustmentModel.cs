/*
 * A plain settable property bag implementing IAdjustmentModel. Its Prov, Description, Code, Name,
 * Date and Amount names match the AspectName bindings of the zero-sum warning form's columns.
 */
using System;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;

namespace Rallato.AccountAPI.AllocateCreditBalances.Models
{
    public class AdjustmentModel : IAdjustmentModel
    {
        #region Public Properties
        public int PatId { get; set; }
        public int AdjustmentId { get; set; }
        public int GuarId { get; set; }
        public DateTime Date { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public string Prov { get; set; }
        #endregion
    }
}
