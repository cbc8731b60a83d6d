namespace Rallato.Shared.Legacy
{
    /// <summary>
    /// Tells the result of the procedure edit dialog.
    /// </summary>
	public enum EProcedureEditDialogResult
	{
        /// <summary>
        /// Implies that the dialog failed. This should be considered error 
        /// level.
        /// </summary>
        Failure = 0,
        /// <summary>
        /// Tells the delete flag has been set.
        /// </summary>
        Delete = 216,
        /// <summary>
        /// Tells the resource is missing.
        /// </summary>
        ResourceMissing = -1,
        /// <summary>
        /// Tell that there's a generic error.
        /// </summary>
        GenericError = -2,
        /// <summary>
        /// Implies success. The Win32 DLL has a return value of 1.
        /// </summary>
        Success = 1,
        /// <summary>
        /// The Win32 DLL has a return value of 2.
        /// </summary>
		Cancel = 2,
        /// <summary>
        /// The Win32 DLL has a return value of 3.
        /// </summary>
        PaintChange = 3
	}
}
