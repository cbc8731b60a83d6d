using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Microsoft.Ink;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.ESignControl
{
    public delegate void SignatureChangedHandler(bool HasSignature);

    /// <summary>
    /// A signature box. Without a device the signer draws with the mouse or pen, collected as ink
    /// strokes (Microsoft.Ink), and the signature is InkData holding the saved ink, which the
    /// readers of ink signatures load with Ink.Load; with a signature pad set, a click asks the pad
    /// for a signature and the signature is the pad's Bitmap. InkData whose bytes are not ink (an
    /// image, as older signatures were kept) is shown as that image. SignatureChanged tells whether
    /// the box now holds a signature.
    /// </summary>
    public class ESignControl : UserControl
    {
        private Bitmap image;
        private bool fromDevice;
        private readonly InkOverlay overlay;

        public ESignControl()
        {
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            DoubleBuffered = true;
            overlay = new InkOverlay(this) { Enabled = true };
        }

        public event SignatureChangedHandler SignatureChanged;

        public IESignatureDevice SignatureDevice { get; set; }

        /// <summary>Whether the box holds a signature; setting false clears it.</summary>
        public bool HasSignature
        {
            get { return image != null || overlay.Ink.Strokes.Count > 0; }
            set
            {
                if (!value && HasSignature)
                    SignatureData = null;
            }
        }

        /// <summary>InkData for a drawn or stored ink signature, a Bitmap for a pad's, null when empty.</summary>
        public object SignatureData
        {
            get
            {
                if (overlay.Ink.Strokes.Count > 0)
                    return new InkData(ClientSize, overlay.Ink.Save(PersistenceFormat.InkSerializedFormat));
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
                image = null;
                overlay.Ink = new Ink();
                if (value is InkData)
                {
                    try
                    {
                        if (((InkData)value).Data != null)
                            overlay.Ink.Load(((InkData)value).Data);
                    }
                    catch (ArgumentException)
                    {
                        overlay.Ink = new Ink();
                        image = FromBytes((InkData)value);
                    }
                }
                else if (value is Bitmap)
                {
                    image = (Bitmap)value;
                    fromDevice = true;
                }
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
            // The pad's signature, or an image shown, is not drawn over.
            bool device = SignatureDevice != null && SignatureDevice.Connected;
            overlay.Enabled = !device && image == null;
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left)
                return;
            if (device)
            {
                IESignReturnObject result = SignatureDevice.GetSignature();
                if (result != null && result.Signature is Bitmap)
                    SignatureData = result.Signature;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The overlay adds the stroke on the MouseUp event that the base raises.
            bool had = HasSignature;
            base.OnMouseUp(e);
            if (!had && HasSignature)
                OnSignatureChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null)
                e.Graphics.DrawImage(image, 0, 0);
        }
    }
}
