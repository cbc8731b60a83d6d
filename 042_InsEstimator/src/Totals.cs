/*
 * Accumulates totals across procedures: a family benefit remaining, a guarantor portion total, and
 * one Provider entry per provider id holding that provider's remaining portions. Entries are found
 * by a linear search on ProvID.
 */
namespace InsEstimator
{
    using System.Collections.Generic;

    public class Totals
    {
        /// <summary>
        /// Starts at 0 unless it is set, and UpdateFamBenefitRemain subtracts from it without a
        /// floor, so it can go below zero.
        /// </summary>
        public decimal FamBenefitRemain { get; set; }
        public decimal RemGuarPortionTotal;
        public List<Provider> ProviderList;

        public Totals()
        {
            RemGuarPortionTotal = 0;
            ProviderList = new List<Provider>();
        }

        /// <summary>
        /// Adds the same amount to both the guarantor and the patient portion. The first time a
        /// provider id is seen, a new entry is created holding that amount.
        /// </summary>
        public void Add_RemPatAndGuarPortionProv(decimal RemPatPortionProv, string provId)
        {
            int index = GetProvIndex(provId);
            if (index >= 0)
            {
                ProviderList[index].RemGuarPortionProv += RemPatPortionProv;
                ProviderList[index].RemPatPortionProv += RemPatPortionProv;
            }
            else
            {
                Provider P = new Provider(provId);
                P.RemGuarPortionProv = RemPatPortionProv;
                P.RemPatPortionProv = RemPatPortionProv;
                ProviderList.Add(P);
            }
        }

        /// <summary>
        /// Returns the index of the first matching entry, or -1. Setting i to Count ends the loop
        /// early.
        /// </summary>
        public int GetProvIndex(string provId)
        {
            int found = -1;
            for (int i = 0; i < ProviderList.Count; i++)
            {
                if (ProviderList[i].ProvID == provId)
                {
                    found = i;
                    i = ProviderList.Count;
                }
            }
            return found;
        }

        public void UpdateFamBenefitRemain(decimal amount)
        {
            FamBenefitRemain -= amount;
        }

        public decimal GetFamBenefitRemain()
        {
            return FamBenefitRemain;
        }
    }
}
