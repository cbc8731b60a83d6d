namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using System.Drawing;



    #endregion namespace.



    /// <summary>
    /// HostSettings Interface.
    /// </summary>
    public interface IMerchantHostSettings
    {
        /// <summary>
        /// Gets or sets the host url.
        /// </summary>
        /// <value>The host url.</value>
        string Host
        {
            // Implementations supply the host addresses and the image shown on the button.
            get; set;
        }



        /// <summary>
        /// Gets or sets the transaction host url.
        /// </summary>
        /// <value>The transaction url.</value>
        string TransactionHost
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the Web URL.
        /// </summary>
        /// <value>The web URL.</value>
        string SiteUrl
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the button image.
        /// </summary>
        /// <value>The button image.</value>
        Image ButtonImage
        {
            get; set;
        }
    }
}
