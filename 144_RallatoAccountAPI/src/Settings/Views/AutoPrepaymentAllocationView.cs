/*
 * User control for the automatic pre-payment allocation settings, made of a check box for the
 * switch and a searchable combo box of providers. A presenter built over a new source pushes the
 * list in through SetProviders and reads and writes the two properties. The combo and its label
 * follow the check box through data binding. A Format handler builds each entry's text, and the
 * last selected item is cached as a fallback for the provider getter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Rallato.AccountAPI.Settings.Models;
using Rallato.AccountAPI.Settings.Presenters;

using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Forms;

namespace Rallato.AccountAPI.Settings.Views
{
    public partial class AutoPrepaymentAllocationView : UserControlView,
        IAutoPrepaymentAllocationView
    {
        #region State

        /// <summary>
        /// Last item reported by SelectedValueChanged; the provider getter reads it when the combo
        /// has no selected item.
        /// </summary>
        private object _currentSelectedItem;

        #endregion State

        #region Constructors

        public AutoPrepaymentAllocationView()
        {
            InitializeComponent();

            // Binding Enabled to Checked greys out the provider choice while automatic allocation
            // is off, with no event code.
            _providersComboBox.DataBindings.Add(
                "Enabled", chEnableAutoAlloc, "Checked");
            _defaultProviderLabel.DataBindings.Add(
                "Enabled", chEnableAutoAlloc, "Checked");
        }
        #endregion Constructors

        #region Public Properties

        #region IAutoPrepaymentAllocationView Members

        [EditorBrowsable( EditorBrowsableState.Always )]
        [Bindable( true )]
        [Browsable( true )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public override string Text
        {
            get { return _mainGroupBox.Text; }
            set { _mainGroupBox.Text = value; }
        }

        public bool IsPrepaymentAllocationEnabled
        {
            get { return chEnableAutoAlloc.Checked; }
            set { chEnableAutoAlloc.Checked = value; }
        }

        public IProviderModel AutoPrepaymentAllocationProvider
        {
            get
            {
                // Falls back to the cached item when SelectedItem is null; anything that is not an
                // IProviderModel comes back as null.
                var result = _providersComboBox.SelectedItem ?? _currentSelectedItem;
                return result as IProviderModel;
            }
            // The combo matches items with Equals, which ProviderModel does not override. The
            // value must therefore be the same object as one in the list given to SetProviders,
            // which is what the source's lookup returns.
            set { _providersComboBox.SelectedItem = value; }
        }

        #endregion IAutoPrepaymentAllocationView Members

        #region IPresenterAware<IPresenter<IAutoPrepaymentAllocationView>> Members

        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public IPresenter<IAutoPrepaymentAllocationView> Presenter { get; private set; }

        #endregion IPresenterAware<IPresenter<IAutoPrepaymentAllocationView>> Members

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Each call builds a new presenter over a new source on the default options provider and
        /// replaces the stored one.
        /// </summary>
        public IPresenter<IAutoPrepaymentAllocationView> GenerateDefaultPresenter()
        {
            Presenter = new AutoPrepaymentAllocationPresenter(
                this, new AutoPrepaymentAllocationSource() );

            return Presenter;
        }

        #endregion Public Methods

        #region IAutoPrepaymentAllocationView Members

        public void SetProviders( IList<IProviderModel> providers )
        {
            // No DisplayMember is set, so entry text comes from the Format handler; ValueMember
            // makes SelectedValue the provider id.
            _providersComboBox.DataSource = providers;
            _providersComboBox.ValueMember = "ProviderId";
        }

        #endregion

        #region Event Handlers

        private void OnProvidersComboBoxFormat( object sender, ListControlConvertEventArgs e )
        {
            // For id P, last name L, first name F, a blank initial and title T, this yields "P -
            // L, F  T". A blank part is dropped along with its separator, and the title is
            // preceded by two spaces.
            if (e.ListItem is IProviderModel provider)
            {
                var sb = new StringBuilder();
                sb.Append( provider.ProviderId );
                sb.Append( " - " );
                sb.Append( provider.LastName );
                if( !string.IsNullOrWhiteSpace( provider.FirstName ) )
                {
                    sb.Append( ", " );
                    sb.Append( provider.FirstName );
                }
                if( !string.IsNullOrWhiteSpace( provider.Initial ) )
                {
                    sb.Append( " " );
                    sb.Append( provider.Initial );
                }
                if( !string.IsNullOrWhiteSpace( provider.Title ) )
                {
                    sb.Append( "  " );
                    sb.Append( provider.Title );
                }
                e.Value = sb.ToString();
            }
        }

        private void OnProvidersComboBoxSelectedValueChanged( object sender, System.EventArgs e )
        {
            // Records null as well when the selection is cleared.
            _currentSelectedItem = _providersComboBox.SelectedItem;
        }

        void OnProvidersComboBoxSizeChanged( object sender, System.EventArgs e )
        {
            var combo = sender as ComboBox;
            if( combo != null )
            {
                combo.Select( 0, 0 ); //to prevent default behavior (selecting last item in list)
            }
        }

        #endregion
    }
}
