/*
 * User control that shows the family-portion setting as two radio buttons, one for displaying 0.00
 * and one for displaying the credit amount. They sit in a group box whose caption is the control's
 * Text. A presenter built over a new source reads and writes the single boolean property.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.AccountAPI.Settings.Models;
using Rallato.AccountAPI.Settings.Presenters;

using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;
using Rallato.Controls;

namespace Rallato.AccountAPI.Settings.Views
{
	public partial class FamilyPortionOfBalanceView : UserControlView, 
		IFamilyPortionOfBalanceView
	{
		#region Public Properties 

		#region IFamilyPortionOfBalanceView Members
		
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Bindable(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get{ return _mainGroupBox.Text; }
			set{ _mainGroupBox.Text = value; }
		}

        public bool IsDisplayCreditAmountEnabled
        {
            // Reads only the credit button, so while neither button is checked, as the designer
            // leaves them, the value is false.
            get { return _displayCredAmountRadioButton.Checked; }
            // Sets both buttons explicitly so exactly one of them is checked, whatever the
            // previous state was.
            set
            {
                if( value )
                {
                    _displayCredAmountRadioButton.Checked = true;
                    _displayZeroRadioButton.Checked = false;
                }
                else
                {
                    _displayCredAmountRadioButton.Checked = false;
                    _displayZeroRadioButton.Checked = true;
                }
            }
        }

        #endregion IFamilyPortionOfBalanceView Members

        #region IPresenterAware<IPresenter<IFamilyPortionOfBalanceView>> Members

        [Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IPresenter<IFamilyPortionOfBalanceView> Presenter{get; private set;}

		#endregion IPresenterAware<IPresenter<IFamilyPortionOfBalanceView>> Members	

		#endregion Public Properties

		#region Constructors
		
		public FamilyPortionOfBalanceView()
		{
			InitializeComponent();
        }
		#endregion Constructors

		#region Public Methods

        public IPresenter<IFamilyPortionOfBalanceView> GenerateDefaultPresenter()
        {
            // Stores the new presenter and returns it in one expression; each call replaces the
            // previous presenter.
            return Presenter = new FamilyPortionOfBalancePresenter(
                this, new FamilyPortionOfBalanceSettingSource() );
        }

        #endregion Public Methods
    }
}
