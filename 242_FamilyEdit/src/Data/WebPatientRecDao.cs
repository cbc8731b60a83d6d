/*
 * Wraps a web patient update record, loaded by patient id, and exposes its fields for reading and
 * changing before UpdateRecord or Delete write to the database.
 */
using System;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data
{
    public class WebPatientRecDao : IWebPatientRecDao
    {
        private WebPatientUpdateRec _webPatientRec;
        /// <summary>
        /// Leaves the record unset; only instances returned by LoadWebPatientRec hold one.
        /// </summary>
        public WebPatientRecDao()
        {
        }

        public int Patid
        {
            get { return _webPatientRec.Patid; }
            set { _webPatientRec.Patid = value; }
        }
        
        public DateTime Patpassworddate
        {
            get { return _webPatientRec.Patpassworddate; }
            set { _webPatientRec.Patpassworddate = value; }
        }

        public int Patlastsent
        {
            get { return _webPatientRec.Patlastsent; }
            set { _webPatientRec.Patlastsent = value; }
        }

        public string Patuserid
        {
            get { return _webPatientRec.Patuserid; }
            set { _webPatientRec.Patuserid = value; }
        }

        public string Patpassword
        {
            get { return _webPatientRec.Patpassword; }
            set { _webPatientRec.Patpassword = value; }
        }

        public bool Patfampassword
        {
            get { return _webPatientRec.Patfampassword; }
            set { _webPatientRec.Patfampassword = value; }
        }

        public byte Famedit
        {
            get { return _webPatientRec.Famedit; }
            set { _webPatientRec.Famedit = value; }
        }

        public IWebPatientRecDao LoadWebPatientRec(int patId)
        {
            // Returns a new instance and leaves this one unchanged, so the caller must use the
            // returned value.
            WebPatientRecDao webPatientRec = null;
            try
            {
                var webPatient = new WebPatientUpdateRec(patId);
                webPatientRec = new WebPatientRecDao()
                                  {
                                      _webPatientRec = webPatient
                                  };
            }
            catch (Exception e)
            {
                // The message goes to the console and the bare throw rethrows the same exception
                // with its original stack trace, so the method either returns a loaded instance or
                // throws.
                Console.WriteLine(e.Message + " unable to load WebPatientRec " );
                throw;
            }
            return webPatientRec;
        }
        public bool UpdateRecord(IConnection con)
        {
            // UpdateRecord and Delete return the held record's own success flag.
            return _webPatientRec.Update(con);
        }

        public bool Delete(IConnection con)
        {
            return _webPatientRec.Delete(con);
        }
    }
}
