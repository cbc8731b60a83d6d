/*
 * Declares the COM HTML document interface by its GUID as a type-equivalent local definition,
 * exposing only activeElement, the element that currently has focus.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        [DispId(1005)]
        IHTMLElement activeElement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
