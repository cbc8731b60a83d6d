/*
 * Read-only view of a v_InsurancePlan record as IRallatoInsurance. Each property maps to one
 * record field. Deductibles come in three kinds (standard, other and preventive), each per person,
 * per person lifetime and per family, giving nine amounts. CoverageData turns the plan's coverage
 * rows into CoverageTableEntry objects.
 */
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;
using System.Collections.Generic;

namespace ValtaNix.Common.Classes
{
    internal class InsuranceCarrier : IRallatoInsurance
    {
        /// <summary>
        /// Set only by the constructor; every property reads from it.
        /// </summary>
        private v_InsurancePlan _carrier;


        public int ID => _carrier.Ins_id;

        public string Name => _carrier.Ins_co_name;

        public string Group => _carrier.Group_name;

        public string GroupNum => _carrier.Group_number;

        public string LocalNum => _carrier.Local_number;

        public string NationalID => _carrier.National_plan_id;

        public int EmployerID => _carrier.Employer_id;

        public string Contact => _carrier.Contact;

        public string PayorID => _carrier.Payor_id;

        public short RenewalMonth => _carrier.Renew_month;

        public decimal MaxPerPerson => _carrier.Max_cov_person;

        public decimal MaxPerFamily => _carrier.Max_cov_fam;

        public decimal StandardDeductiblePerPerson => _carrier.Std_ded_perperson;

        public decimal StandardDeductiblePerPersonLifeTime => _carrier.Std_ded_perperson_lt;

        public decimal StandardDeductiblePerFamily => _carrier.Std_ded_perfam;

        public decimal OtherDeductiblePerPerson => _carrier.Other_ded_perperson;

        public decimal OtherDeductiblePerPersonLifeTime => _carrier.Other_ded_perperson_lt;

        public decimal OtherDeductiblePerFamily => _carrier.Other_ded_perfam;

        public decimal PreventiveDeductiblePerPerson => _carrier.Prv_ded_perperson;

        public decimal PreventiveDeductiblePerPersonLifeTime => _carrier.Prv_ded_perperson_lt;

        public decimal PreventiveDeductiblePerFamily => _carrier.Prv_ded_perfam;

        public string Phone => _carrier.Phone;

        public string PhoneExt => _carrier.Phone_ext;

        public string Address_Line1 => _carrier.Address_line1;

        public string Address_Line2 => _carrier.Address_line2;

        public string City => _carrier.City;

        public string State => _carrier.State;

        public string Zip => _carrier.Zipcode;

        /// <summary>
        /// Builds a new list on every read, with one CoverageTableEntry per v_CoverageTableRec in
        /// the plan's list, in the same order. Adding to or removing from the returned list does
        /// not change the plan, and an empty coverage list gives an empty result.
        /// </summary>
        public List<IRallatoCovTableData> CoverageData
        {
            get
            {
                List<v_CoverageTableRec> covTables = _carrier.CoverageTableData;
                List<IRallatoCovTableData> covTablesRallato = new List<IRallatoCovTableData>();
                foreach(v_CoverageTableRec rec in covTables)
                {
                    covTablesRallato.Add(new CoverageTableEntry(rec));
                }
                return (covTablesRallato);
            }
        }

        public InsuranceCarrier(v_InsurancePlan rec)
        {
            _carrier = rec;
        }
    }
}
