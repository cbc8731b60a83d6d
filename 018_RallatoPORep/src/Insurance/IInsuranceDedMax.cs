/*
 * Declares an insurance record's annual and lifetime amounts and amounts met, at family and
 * individual level, tied to insured, patient and plan ids.
 */
using Rallato.Common.Insurance;

namespace Rallato.PORep.Insurance
{
    public interface IInsuranceDedMax
    {
        int Dedmaxdefid { get; set; }
        string Description { get; set; }
        decimal Familyannualamount { get; set; }
        decimal EstFamilyAnnualmet { get; set; }
        /// <summary>
        /// FamilyAnnualMet is the only member here without a setter, so it is read-only through
        /// this interface.
        /// </summary>
        decimal FamilyAnnualMet { get; }
        decimal Indivannualmet { get; set; }
        decimal Indivlifetimeamount { get; set; }
        decimal Indivlifetimemet { get; set; }
        decimal Indvannualamount { get; set; }
        int InsuredId { get; set; }
        EInsYearFlag YearFlag { get; set; }
        bool Islegacy { get; set; }
        EInsOutOfNetworkFlag OutOfNetworkFlag { get; set; }
        int Patid { get; set; }
        int Planid { get; set; }
        
    }
}
