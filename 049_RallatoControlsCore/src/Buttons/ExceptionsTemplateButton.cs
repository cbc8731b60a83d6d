/*
 * A BaseFlatButton that only supplies the ExceptionsTemplate resource image; all drawing and state
 * handling are inherited.
 */
using Rallato.Controls.Core.Properties;

namespace Rallato.Controls.Core.Buttons
{
    public class ExceptionsTemplateButton : BaseFlatButton
    {
        #region Constructors
        public ExceptionsTemplateButton() : base()
        {
            Image = Resources.ExceptionsTemplate;
        }
        #endregion
    }
}
