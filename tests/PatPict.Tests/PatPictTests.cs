using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.PatPict;
using Rallato.PatPicture;
using Rallato.POAssist;
using Rallato.Persist.Core;
using Xunit;

namespace PatPict.Tests
{
    /// <summary>The patient picture over the practice database stand-in (db/setup.sh must have run), under Xvfb.</summary>
    public class PatPictTests
    {
        [Fact]
        public void PatientIdComesFromTheIdArgumentOnly()
        {
            Assert.Equal(42, PatPictForm.GetPatientIDFromArgs("/ID42"));
            Assert.Equal(7, PatPictForm.GetPatientIDFromArgs("/id7"));
            Assert.Equal(0, PatPictForm.GetPatientIDFromArgs("/P42"));
            Assert.Equal(0, PatPictForm.GetPatientIDFromArgs("/ID"));
        }

        [Fact]
        public void DialogShowsEachPatientsPictureAndSwitches()
        {
            int withPicture = 9100000 + new Random().Next(90000), without = withPicture + 1;
            string file = PatPictureDlg.GetPictureFile(withPicture);
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.patient (patid, firstname, lastname, guarid) VALUES (?, 'Pia', 'Picto', ?), (?, 'Paul', 'Picto', ?)",
                    new Rallato.Persist.Common.SPParamTuple("@p0", withPicture), new Rallato.Persist.Common.SPParamTuple("@p1", withPicture), new Rallato.Persist.Common.SPParamTuple("@p2", without), new Rallato.Persist.Common.SPParamTuple("@p3", withPicture));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var bmp = new Bitmap(30, 40)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
            try
            {
                using (var dlg = new PatPictureDlg(new Patient(withPicture)))
                {
                    PictureBox box = dlg.Controls.OfType<PictureBox>().Single();
                    Assert.Contains("Pia Picto", dlg.Text);
                    Assert.Equal(new Size(30, 40), box.Image.Size);

                    dlg.SetPatPicPatient(new Patient(without));
                    Assert.Contains("Paul Picto", dlg.Text);
                    Assert.Null(box.Image);
                }
            }
            finally
            {
                File.Delete(file);
                using (Connection con = Manager.GetNewConnection())
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid IN (?, ?)", new Rallato.Persist.Common.SPParamTuple("@p0", withPicture), new Rallato.Persist.Common.SPParamTuple("@p1", without));
                }
            }
        }
    }
}
