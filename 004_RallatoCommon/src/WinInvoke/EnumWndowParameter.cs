namespace Rallato.Common.WinInvoke
{
    /// <summary>
    /// Parameter Passed from a EnumWindowDelegate callback.
    /// </summary>
    public struct EnumWndowParameter
    {
        /// <summary>
        /// the class of the hwnd passed from a callback.
        /// get filled and return from the callback funciton
        /// </summary>
        public string WindowClass;
        /// <summary>
        /// the title of the hwnd passed from a callback
        /// get filled and return from the callback funciton
        /// </summary>
        public string WindowText;
        /// <summary>
        /// true if the hwnd is visible
        /// get filled from the callback function
        /// </summary>
        public bool Visible;
    }
}
