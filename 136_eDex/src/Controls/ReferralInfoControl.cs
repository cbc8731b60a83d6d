using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.Common.Patient;
using eDex.DataRecords;

namespace eDex.Controls
{
    /// <summary>
    /// The preview of a referral source or target: name, phones, address, e-mail, specialty, the
    /// patients it referred (or was referred) and its eDex note. A double-click on a patient opens
    /// the patient.
    /// </summary>
    public class ReferralInfoControl : ContactPreviewBase, IPreviewControl
    {
        private readonly Label _details = new Label { AutoSize = true, Location = new Point(8, 128) };
        private readonly ListBox _patients = new ListBox { Location = new Point(8, 170), Size = new Size(465, 120), DisplayMember = "Name" };
        private readonly CustomNoteControl _notes = new CustomNoteControl { Location = new Point(8, 300), Size = new Size(465, 250) };
        private PelneroReferredFrom _data;
        private Filter _filter;

        public event RequestNewPreview OnRequestNewPreview;

        public ReferralInfoControl()
        {
            Controls.AddRange(new Control[] { _details, new Label { Text = "Patients:", AutoSize = true, Location = new Point(8, 152) }, _patients, _notes });
            _patients.DoubleClick += (s, e) =>
            {
                if (_patients.SelectedItem is PelneroPatient patient && OnRequestNewPreview != null)
                    OnRequestNewPreview(patient.DBID, _filter.FindCatByPatientStatus(patient.Status));
            };
        }

        public void initPreview()
        {
            _notes.CreateControl();
        }

        public bool HasSelection(IRoloListDisplayable item)
        {
            return item is PelneroReferredFrom && _data != null && (int)item.DBID == (int)_data.DBID;
        }

        public bool isType(IRoloListDisplayable item)
        {
            return item is PelneroReferredFrom;
        }

        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            if (HasSelection(dataItem) && !forceupdate)
                return true;
            if (!isType(dataItem))
                return false;
            ((PelneroReferredFrom)dataItem).Load((int)dataItem.DBID);
            ClearData();
            _data = (PelneroReferredFrom)dataItem;
            _filter = filter;
            ShowContact(_data);
            _details.Text = string.Join("\n", _data.Referral.Email, _data.Referral.SpecialtyText);
            foreach (IRoloListDisplayable patient in _data.GetReferredPatients())
                _patients.Items.Add(patient);
            _notes.SetSource(ENoteSource.Referral, (int)_data.DBID);
            return true;
        }

        /// <summary>The patient chosen in the referred patients' list (its key), for the module buttons; null when none is.</summary>
        public string PopulatePatientSelectKey()
        {
            return (_patients.SelectedItem as PelneroPatient)?.DBID?.ToString();
        }

        public void ClearData()
        {
            _notes.Save();
            ClearContact();
            _details.Text = string.Empty;
            _patients.Items.Clear();
            _notes.Clear();
            _data = null;
        }
    }
}
