using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.ESignControl
{
    public delegate void SignatureChangedHandler(bool HasSignature);

    /// <summary>
    /// A signature box. Without a device the signer draws with the mouse or pen and the signature
    /// is InkData (the drawn image as BMP bytes); with a signature pad set, a click asks the pad for
    /// a signature and the signature is the pad's Bitmap. SignatureChanged tells whether the box
    /// now holds a signature.
    /// </summary>
    public class ESignControl : UserControl
    {
        private Bitmap image;
        private bool fromDevice;
        private Point? last;

        public ESignControl()
        {
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            DoubleBuffered = true;
        }

        public event SignatureChangedHandler SignatureChanged;

        public IESignatureDevice SignatureDevice { get; set; }

        /// <summary>Whether the box holds a signature; setting false clears it.</summary>
        public bool HasSignature
        {
            get { return image != null; }
            set
            {
                if (!value && image != null)
                    SignatureData = null;
            }
        }

        /// <summary>InkData for a drawn or stored ink signature, a Bitmap for a pad's, null when empty.</summary>
        public object SignatureData
        {
            get
            {
                if (image == null)
                    return null;
                if (fromDevice)
                    return image;
                using (MemoryStream mem = new MemoryStream())
                {
                    image.Save(mem, ImageFormat.Bmp);
                    return new InkData(image.Size, mem.ToArray());
                }
            }
            set
            {
                fromDevice = false;
                if (value is InkData)
                    image = FromBytes((InkData)value);
                else if (value is Bitmap)
                {
                    image = (Bitmap)value;
                    fromDevice = true;
                }
                else
                    image = null;
                Invalidate();
                OnSignatureChanged();
            }
        }

        private static Bitmap FromBytes(InkData ink)
        {
            if (ink.Data == null || ink.Data.Length == 0)
                return null;
            try
            {
                using (MemoryStream mem = new MemoryStream(ink.Data))
                    return new Bitmap(Image.FromStream(mem));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private void OnSignatureChanged()
        {
            if (SignatureChanged != null)
                SignatureChanged(HasSignature);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left)
                return;
            if (SignatureDevice != null && SignatureDevice.Connected)
            {
                IESignReturnObject result = SignatureDevice.GetSignature();
                if (result != null && result.Signature is Bitmap)
                    SignatureData = result.Signature;
                return;
            }
            last = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (last == null)
                return;
            bool first = image == null;
            if (first)
            {
                image = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(Color.White);
            }
            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(Color.Black, 2))
                g.DrawLine(pen, last.Value, e.Location);
            last = e.Location;
            Invalidate();
            if (first)
                OnSignatureChanged();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            last = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null)
                e.Graphics.DrawImage(image, 0, 0);
        }
    }
}
