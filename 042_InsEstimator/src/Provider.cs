/*
 * Holds a provider id string with its remaining guarantor and patient portions, both starting at
 * zero.
 */
using System;

namespace InsEstimator
{
    public class Provider
    {
        public String ProvID;
        public decimal RemGuarPortionProv;
        public decimal RemPatPortionProv;

        public Provider(String provID)
        {
            this.ProvID = provID;
            this.RemGuarPortionProv = 0;
            this.RemPatPortionProv = 0;
        }
    }
}
