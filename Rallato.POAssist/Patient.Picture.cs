using System.Drawing;
using System.IO;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>The patient's picture at its own size (&lt;DocPath&gt;PatPict\&lt;patient id&gt;.jpg); null when there is none.</summary>
        public Image GetPatientPicture()
        {
            string file = Path.Combine(RegFuncs.GetDocPath(), "PatPict", PatientId + ".jpg");
            if (!File.Exists(file))
                return null;
            using (var stream = new MemoryStream(File.ReadAllBytes(file)))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
