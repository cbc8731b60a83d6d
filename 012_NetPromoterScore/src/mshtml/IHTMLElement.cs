/*
 * Declares a minimal COM interface for an HTML element, identified by its GUID and marked for type
 * equivalence, exposing outerHTML as a BSTR-marshalled property that reads or replaces the
 * element's markup, including its own tag.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable CS1591

namespace mshtml
{
    [ComImport]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLElement
    {
        [DispId(-2147417084)]
        string outerHTML
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417084)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417084)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
