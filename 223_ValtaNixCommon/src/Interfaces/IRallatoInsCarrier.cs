/*
 * Declares a read-only contract for an insurance carrier record. Every member is a getter exposing
 * one value: text as strings, codes and flags mostly as bytes or shorts, money as decimals and the
 * last update as a DateTime.
 */
using System;

namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoInsCarrier
    {
        int inscarrier_insid { get; }
        int inscarrier_empid { get; }
        string inscarrier_insconame { get; }
        string inscarrier_groupname { get; }
        string inscarrier_street1 { get; }
        string inscarrier_city { get; }
        string inscarrier_country { get; }
        string inscarrier_phoneext { get; }
        string inscarrier_contact { get; }
        string inscarrier_initadacodechar { get; }
        string inscarrier_groupnum { get; }
        string inscarrier_unionnum { get; }
        byte inscarrier_renewmon { get; }
        /// <summary>
        /// System.Byte is the same type as byte, so inscarrier_claimfmt behaves like the
        /// neighbouring byte members.
        /// </summary>
        System.Byte inscarrier_claimfmt { get; }
        byte inscarrier_elecfmt { get; }
        byte inscarrier_altproccodeid { get; }
        byte inscarrier_feeschtype { get; }
        DateTime inscarrier_lastupdate { get; }
        /// <summary>
        /// Money limits and deductibles are decimals, so amounts keep exact cents without binary
        /// rounding.
        /// </summary>
        decimal inscarrier_maxcovperson { get; }
        decimal _maxcovfam { get; }
        int inscarrier_instableid { get; }
        short inscarrier_timelimit { get; }
        byte inscarrier_sourceofpayment { get; }
        byte inscarrier_xray { get; }
        byte inscarrier_inscov { get; }
        byte inscarrier_secinscov { get; }
        string inscarrier_state { get; }
        string inscarrier_zipcode { get; }
        string inscarrier_phone { get; }
        string inscarrier_street2 { get; }
        short inscarrier_feesched { get; }
        byte inscarrier_instype { get; }
        string inscarrier_carrieridnum { get; }
        string inscarrier_secnum { get; }
        short inscarrier_ucr { get; }
        string inscarrier_trojannum { get; }
        byte inscarrier_dentwellnessindex { get; }
        string inscarrier_payerid { get; }
        byte inscarrier_insflag { get; }
        /// <summary>
        /// The nine deductible amounts form three groups of three (std, prv and other): first per
        /// person, then the lt variants, then per family.
        /// </summary>
        decimal inscarrier_stddedperperson { get; }
        decimal inscarrier_prvdedperperson { get; }
        decimal inscarrier_otherdedperperson { get; }
        decimal inscarrier_stddedperpersonlt { get; }
        decimal inscarrier_prvdedperpersonlt { get; }
        decimal inscarrier_otherdedperpersonlt { get; }
        decimal inscarrier_stddedperfam { get; }
        decimal inscarrier_prvdedperfam { get; }
        decimal inscarrier_otherdedperfam { get; }
        byte inscarrier_claimtype { get; }
        string inscarrier_hmocode { get; }
        /// <summary>
        /// Only this flag is a bool; inscarrier_insflag and the two flag-style members after this
        /// one are bytes, so callers compare their values rather than test them directly.
        /// </summary>
        bool inscarrier_donotbillinsflag { get; }
        byte inscarrier_diagprint { get; }
        string inscarrier_nationalplanid { get; }
        byte inscarrier_donotincludegroupplannameflag { get; }
        byte inscarrier_isrealtimeprovider { get; }
        int inscarrier_claimoptions { get; }
    }
}
