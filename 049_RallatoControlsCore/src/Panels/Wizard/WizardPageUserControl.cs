using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;

namespace Rallato.Controls.Core.Panels.Wizard
{
    public class WizardPageUserControl : UserControlView, IWizardPageContent
    {
        /// <summary>
        /// Raises when a user leaved current page.
        /// </summary>
        public event ViewEventHandler NavigatedFrom;

        /// <summary>
        /// Raises when a user reached current page.
        /// </summary>
        public event ViewEventHandler NavigatedTo;


        public IWizardPage Page { get; private set; }


        /// <summary>
        /// Raises NavigatedFrom with the data context of the page being left; page must not be
        /// null.
        /// </summary>
        public virtual void OnNavigatedFrom( IWizardPage page )
        {
            NavigatedFrom?.Invoke( this, new ViewEventArgs( page.DataContext ) );
        }

        public virtual void OnNavigatedTo( IWizardPage page )
        {
            // Page is stored before NavigatedTo fires so handlers can read it.
            Page = page;
            NavigatedTo?.Invoke( this, new ViewEventArgs( page.DataContext ) );
        }
    }
}
