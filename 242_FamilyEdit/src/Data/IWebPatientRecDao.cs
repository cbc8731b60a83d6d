/*
 * Describes a patient's web login record with id, user id, password, password date, last-sent
 * value and two flags.
 */
using System;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
    public interface IWebPatientRecDao
    {
        int Patid { get; set; }

        DateTime Patpassworddate { get; set; }

        int Patlastsent { get; set; }

        string Patuserid { get; set; }

        string Patpassword { get; set; }

        bool Patfampassword { get; set; }

        byte Famedit { get; set; }

        /// <summary>
        /// Takes no connection, unlike UpdateRecord and Delete, and returns an instance rather than
        /// filling this one.
        /// </summary>
        IWebPatientRecDao LoadWebPatientRec(int patId);

        bool UpdateRecord(IConnection con);

        bool Delete(IConnection con);
    }
}
