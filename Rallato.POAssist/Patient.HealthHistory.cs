using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>"Last, First M. (Preferred)".</summary>
        public string Name_LFMP
        {
            get { return string.IsNullOrEmpty(PreferredName) ? Name_LFM : Name_LFM.TrimEnd() + " (" + PreferredName + ")"; }
        }

        /// <summary>
        /// The patient's picture (&lt;DocPath&gt;PatPict\&lt;patient id&gt;.jpg, which the Patient Picture
        /// module keeps) fitted into width x height; null when there is none, unless blankWhenNone.
        /// </summary>
        public Image GetPatientPicture(int width, int height, bool blankWhenNone)
        {
            string file = Path.Combine(RegFuncs.GetDocPath(), "PatPict", PatientId + ".jpg");
            if (!File.Exists(file))
                return blankWhenNone ? new Bitmap(width, height) : null;
            using (var stream = new MemoryStream(File.ReadAllBytes(file)))
            using (Image image = Image.FromStream(stream))
            {
                float scale = System.Math.Min((float)width / image.Width, (float)height / image.Height);
                return new Bitmap(image, System.Math.Max(1, (int)(image.Width * scale)), System.Math.Max(1, (int)(image.Height * scale)));
            }
        }

        /// <summary>The ids of the patient's legacy medical alerts (the bits of its two alert masks).</summary>
        public IEnumerable<int> MedicalAlertIDList
        {
            get
            {
                var record = new PatientRecord();
                record.Load<PatientRecord>(PatientId);
                for (int bit = 0; bit < 32; bit++)
                {
                    if ((record.MedAlertMask1 & (1 << bit)) != 0) yield return bit + 1;
                }
                for (int bit = 0; bit < 32; bit++)
                {
                    if ((record.MedAlertMask2 & (1 << bit)) != 0) yield return bit + 33;
                }
            }
        }

        /// <summary>
        /// After the patient's alerts or alert note changed: what was read of them is read again, so
        /// that the flags derived from them (MedicalAlertStrings, MedAlertNote) follow the database.
        /// </summary>
        public void UpdateMedicalAlertFlags(IConnection connection)
        {
            Refresh();
        }
    }
}
