using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    /// <summary>
    /// Flat button showing the add image.
    /// </summary>
    public class AddButton : BaseFlatButton
    {
        #region Constructors
        public AddButton() : base()
        {
            Image = Resources.Add;
        }
        #endregion
    }
}
