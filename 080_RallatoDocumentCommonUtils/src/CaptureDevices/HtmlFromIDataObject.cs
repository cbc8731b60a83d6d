using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// Handles obtaining the HTML clipboard format from a given data object
    /// </summary>
    internal static class HtmlFromIDataObject
    {
        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GlobalLock( HandleRef handle );
        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GlobalUnlock( HandleRef handle );

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GlobalSize( HandleRef handle );

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium( ref System.Runtime.InteropServices.ComTypes.STGMEDIUM medium );

        /// <summary>
        /// Grabbing the clipboard contents of the type HTMl and return a byte array to the caller with the array
        /// contents being the HTML of the clipboard data object
        /// </summary>
        /// <param name="data">contains the mime type data of the HTML if on the clipboard</param>
        /// <returns>null if nothing from extraction, byte[] with data if we have some HTML to return</returns>
        public static byte[] GetHtml( IDataObject data )
        {
            // The WinForms object is cast to the COM interface to read the raw HGLOBAL bytes; a
            // non-COM object gives null here.
            System.Runtime.InteropServices.ComTypes.IDataObject dataObject = 
                data as System.Runtime.InteropServices.ComTypes.IDataObject;
            System.Runtime.InteropServices.ComTypes.FORMATETC format = 
                new System.Runtime.InteropServices.ComTypes.FORMATETC();
            // The registered HTML clipboard format id, narrowed to the short that FORMATETC holds.
            format.cfFormat = (short)DataFormats.GetFormat( DataFormats.Html ).Id;
            format.dwAspect = System.Runtime.InteropServices.ComTypes.DVASPECT.DVASPECT_CONTENT;
            // -1 asks for all of the data rather than one page or part.
            format.lindex = -1;
            format.tymed = System.Runtime.InteropServices.ComTypes.TYMED.TYMED_HGLOBAL;
            System.Runtime.InteropServices.ComTypes.STGMEDIUM stgMedium =
                new System.Runtime.InteropServices.ComTypes.STGMEDIUM();
            stgMedium.tymed = System.Runtime.InteropServices.ComTypes.TYMED.TYMED_HGLOBAL;
            stgMedium.pUnkForRelease = null;
            int hr = 0;
            try
            {
                hr = dataObject.QueryGetData( ref format );
            }
            catch (Exception)
            {
                return null;
            }
            // Any HRESULT other than S_OK means HTML is not offered, so null is returned before
            // GetData is called.
            if (hr != 0)
            {
                return null;
            }
            try
            {
                dataObject.GetData( ref format, out stgMedium );
            }
            catch (Exception)
            {
                return null;
            }
            // A zero handle means the source gave no memory, so there is nothing to lock.
            if (stgMedium.unionmember == IntPtr.Zero)
            {
                return null;
            }
            IntPtr globalHandle = stgMedium.unionmember;
            HandleRef hRef = new HandleRef( null, globalHandle );
            byte[] html = null;
            
            try
            {
                IntPtr lockedPointer = GlobalLock( hRef );
                // GlobalSize is the allocated size, which can be larger than the HTML, so the
                // array may end in padding bytes.
                int size = GlobalSize( hRef );
                html = new byte[size];
                Marshal.Copy( lockedPointer, html, 0, size );
            }
            catch (Exception)
            {
            }
            finally
            {
                // The unlock runs even when the copy fails; the storage medium is then
                // released.
                GlobalUnlock( hRef );
                ReleaseStgMedium( ref stgMedium );
            }
            // Null if the copy failed before the array was created.
            return html;
        }
    }
}
