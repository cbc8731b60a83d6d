/*
 * Wraps one PatAlertLink row, exposes its alert, guarantor and patient ids, and updates or deletes
 * it on a given connection.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace FamilyEdit.Data {
    public class PatAlertLinkDao : IPatAlertLinkDao {
        private readonly Rallato.PORep.FamilyFile.PatAlertLink _patAlertLink;

        public PatAlertLinkDao(Rallato.PORep.FamilyFile.PatAlertLink patAlertLink) {
            _patAlertLink = patAlertLink;
        }

        public int AlertuId {
            get { return _patAlertLink.Alertuid; }
            set { _patAlertLink.Alertuid = value; }
        }

        public int GuarId {
            get { return _patAlertLink.Guarid; }
            set { _patAlertLink.Guarid = value; }
        }

        public int PatId {
            get { return _patAlertLink.Patid; }
            set { _patAlertLink.Patid = value; }
        }

        /// <summary>
        /// Works as a factory: it reads no state of this instance and wraps each link loaded for
        /// the alert id in a new PatAlertLinkDao. Inside it, AlertuId means the parameter, which
        /// hides the property of the same name.
        /// </summary>
        public List<IPatAlertLinkDao> LoadPatientAlertLinkRecords(int AlertuId) {
            List<IPatAlertLinkDao> list = new List<IPatAlertLinkDao>();
            List<Rallato.PORep.FamilyFile.PatAlertLink> records = Rallato.PORep.FamilyFile.PatAlertLink.LoadByAlertuId(AlertuId);
            foreach (Rallato.PORep.FamilyFile.PatAlertLink rec in records) {
                IPatAlertLinkDao dao = new PatAlertLinkDao(rec);
                list.Add(dao);
            }

            return list;
        }

        public void UpdateRecord(IConnection con) {
            _patAlertLink.Update(con);
        }

        public void Delete(IConnection con) {
            _patAlertLink.Delete(con);
        }
    }
}
