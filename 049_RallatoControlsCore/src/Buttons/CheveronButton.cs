/*
 * A BaseFlatButton that only supplies the Cheveron resource image; drawing and state handling are
 * inherited.
 */
using Rallato.Controls.Core.Properties;


namespace Rallato.Controls.Core.Buttons
{
    public class CheveronButton : BaseFlatButton
    {
        #region Constructors
        public CheveronButton() : base()
        {
            Image = Resources.Cheveron;
        }
        #endregion Constructors
    }
}
