namespace Rallato.Common.Forms
{
    /// <summary>
    /// Superview to make closing form from ViewModel easier
    /// </summary>
    public interface ICloseableView
    {
        /// <summary>
        /// Lets a view model close its view without a reference to the form.
        /// </summary>
        void Close();
    }
}
