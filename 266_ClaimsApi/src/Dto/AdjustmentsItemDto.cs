/*
 * Stores up to six adjustments under one group code as parallel Amount, ReasonCd and Quantity
 * slots numbered 1 to 6. A slot counts as free while its amount is within 0.001 of zero. InsertPos
 * uses ValueIsZero to find the first free slot, and AddAdjustment writes there, setting GroupCd
 * only while every slot is still free. IsEmpty and IsFull read the same tolerance, and CopyTo
 * copies all nineteen values into another instance.
 */
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using ClaimsApi.Dao_Interfaces;

namespace ClaimsApi.Dto
{
    public class AdjustmentsItemDto : IAdjustmentsItemDto
    {
        [JsonProperty("amount")]
        public double Amount {  get; set; }
        [JsonProperty("amount2")]
        public double Amount2 { get; set; }
        [JsonProperty("amount3")]
        public double Amount3 { get; set; }
        [JsonProperty("amount4")]
        public double Amount4 { get; set; }
        [JsonProperty("amount5")]
        public double Amount5 { get; set; }
        [JsonProperty("amount6")]
        public double Amount6 { get; set; }
        [JsonProperty("groupCd")]
        public string GroupCd { get; set; }
        [JsonProperty("quantity")]
        public int Quantity { get; set; }
        [JsonProperty("quantity2")]
        public int Quantity2 { get; set; }
        [JsonProperty("quantity3")]
        public int Quantity3 { get; set; }
        [JsonProperty("quantity4")]
        public int Quantity4 { get; set; }
        [JsonProperty("quantity5")]
        public int Quantity5 { get; set; }
        [JsonProperty("quantity6")]
        public int Quantity6 { get; set; }
        [JsonProperty("reasonCd")]
        public string ReasonCd { get; set; }
        [JsonProperty("reasonCd2")]
        public string ReasonCd2 { get; set; }
        [JsonProperty("reasonCd3")]
        public string ReasonCd3 { get; set; }
        [JsonProperty("reasonCd4")]
        public string ReasonCd4 { get; set; }
        [JsonProperty("reasonCd5")]
        public string ReasonCd5 { get; set; }
        [JsonProperty("reasonCd6")]
        public string ReasonCd6 { get; set; }


        /// <summary>
        /// Copies every slot and GroupCd over the target's values, so the target must be non-null.
        /// </summary>
        public void CopyTo(AdjustmentsItemDto adjustmentCopy)
        {
            adjustmentCopy.Amount = this.Amount;
            adjustmentCopy.Amount2 = this.Amount2;
            adjustmentCopy.Amount3 = this.Amount3;
            adjustmentCopy.Amount4 = this.Amount4;
            adjustmentCopy.Amount5 = this.Amount5;
            adjustmentCopy.Amount6 = this.Amount6;
            adjustmentCopy.GroupCd = this.GroupCd;
            adjustmentCopy.Quantity = this.Quantity;
            adjustmentCopy.Quantity2 = this.Quantity2;
            adjustmentCopy.Quantity3 = this.Quantity3;
            adjustmentCopy.Quantity4 = this.Quantity4;
            adjustmentCopy.Quantity5 = this.Quantity5;
            adjustmentCopy.Quantity6 = this.Quantity6;
            adjustmentCopy.ReasonCd = this.ReasonCd;
            adjustmentCopy.ReasonCd2 = this.ReasonCd2;
            adjustmentCopy.ReasonCd3 = this.ReasonCd3;
            adjustmentCopy.ReasonCd4 = this.ReasonCd4;
            adjustmentCopy.ReasonCd5 = this.ReasonCd5;
            adjustmentCopy.ReasonCd6 = this.ReasonCd6;
        }

        /// <summary>
        /// Fills the first slot whose amount is zero and returns its 1-based number for slots 1 to
        /// 6. Returns -1 when all six slots are taken and
        /// nothing is stored.
        /// </summary>
        public int AddAdjustment(int groupCd, string reason, decimal amount, int flag, int quantity)
        {
            // The group code is set only while all amounts are near zero, so later calls keep the
            // first code whatever groupCd they pass. Values outside 0 to 4 leave GroupCd as it
            // was, for example still null on a new instance.
            if (IsEmpty)
            {
                if (groupCd == 0) this.GroupCd = "CO";
                else if (groupCd == 1) this.GroupCd = "CR";
                else if (groupCd == 2) this.GroupCd = "OA";
                else if (groupCd == 3) this.GroupCd = "PI";
                else if (groupCd == 4) this.GroupCd = "PR";
            }

            // Example: with Amount = 12.5 and Amount2 = 0, InsertPos returns 1, so the call writes
            // slot 2 and returns 2. A slot written with an amount of 0 still reads as free, so the
            // next call writes over its reason and quantity, and a zero Amount2 sitting before a
            // non-zero Amount3 is reused before slot 4.
            switch (InsertPos())
            {
                case 0:
                    // The decimal is narrowed to double, so amounts with many digits can lose
                    // precision.
                    this.Amount = (double)amount;
                    // reason must be non-null because Trim is called on it; leading and trailing
                    // whitespace is dropped from the stored code.
                    this.ReasonCd = reason.Trim();
                    this.Quantity = quantity;
                    return 1;
                case 1:
                    this.Amount2 = (double)amount;
                    this.ReasonCd2 = reason.Trim();
                    this.Quantity2 = quantity;
                    return 2;
                case 2:
                    this.Amount3 = (double)amount;
                    this.ReasonCd3 = reason.Trim();
                    this.Quantity3 = quantity;
                    return 3;
                case 3:
                    this.Amount4 = (double)amount;
                    this.ReasonCd4 = reason.Trim();
                    this.Quantity4 = quantity;
                    return 4;
                case 4:
                    this.Amount5 = (double)amount;
                    this.ReasonCd5 = reason.Trim();
                    this.Quantity5 = quantity;
                    return 5;
                case 5:
                    this.Amount6 = (double)amount;
                    this.ReasonCd6 = reason.Trim();
                    this.Quantity6 = quantity;
                    return 6;
            }
            // Reached when InsertPos returns -1, which no case matches.
            return -1;
        }

        /// <summary>
        /// The bounds are open: 0.0005 and -0.0009 count as zero, but 0.001 does not.
        /// </summary>
        private bool ValueIsZero(double target)
        {
            return target > -0.001 && target < 0.001;
        }

        /// <summary>
        /// Only the six amounts are tested, so a slot holding just a reason code or quantity still
        /// counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return ValueIsZero(Amount) &&
                       ValueIsZero(Amount2) &&
                       ValueIsZero(Amount3) &&
                       ValueIsZero(Amount4) &&
                       ValueIsZero(Amount5) &&
                       ValueIsZero(Amount6);
            }
        }

        /// <summary>
        /// Exact negation of IsEmpty: true as soon as any one of the six amounts is non-zero, for
        /// example when only Amount3 = 5.
        /// </summary>
        public bool IsFull
        {
            get
            {
                return !ValueIsZero(Amount) ||
                       !ValueIsZero(Amount2) ||
                       !ValueIsZero(Amount3) ||
                       !ValueIsZero(Amount4) ||
                       !ValueIsZero(Amount5) ||
                       !ValueIsZero(Amount6);
            }
        }

        /// <summary>
        /// Scans slots 1 to 6 in order and returns the 0-based index of the first amount that
        /// passes ValueIsZero, or -1 when none does; AddAdjustment adds one to get the slot number
        /// it returns.
        /// </summary>
        int InsertPos()
        {
            if (ValueIsZero(Amount))
            {
                return 0;
            }
            else if (ValueIsZero(Amount2))
            {
                return 1;
            }
            else if (ValueIsZero(Amount3))
            {
                return 2;
            }
            else if (ValueIsZero(Amount4))
            {
                return 3;
            }
            else if (ValueIsZero(Amount5))
            {
                return 4;
            }
            else if (ValueIsZero(Amount6))
            {
                return 5;
            }
            return -1;
        }
    }
}
