using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Panels.Wizard
{
    /// <summary>
    /// Represents a page of the wizard
    /// </summary>
    [Browsable( false )]
    public class WizardPage : Component, IWizardPage, IOwnerControlAware, INotifyPropertyChanged
    {
        /// <summary>
        /// Title and Content raise PropertyChanged through Set; IsEnabled and the button visibility
        /// flags do not.
        /// </summary>
        private string _title;
        private Control _content;
        private bool _isEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPage"/> class.
        /// </summary>
        public WizardPage()
        {
            // All pages begin enabled, show every navigation button and take their button
            // visibility from the wizard.
            IsEnabled = true;
            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCommitButtonVisible = true;
            IsCancelButtonVisible = true;
            InheritButtonVisibility = true;
        }


        /// <summary>
        /// Gets the owner wizard
        /// </summary>
        /// <value>
        /// The wizard.
        /// </value>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public WizardControl Wizard { get; private set; }

        /// <summary>
        /// Gets or sets the data context.
        /// </summary>
        /// <value>
        /// The data context.
        /// </value>
        [Browsable( true )]
        [Category( "Data" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public object DataContext { get; set; }

        /// <summary>
        /// Gets or set the page title
        /// </summary>
        [Browsable( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public string Title
        {
            get { return _title; }
            set { Set( ref _title, value ); }
        }

        /// <summary>
        /// Gets or set the control to host within the page
        /// </summary>
        [Browsable( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public Control Content
        {
            get { return _content; }
            set { Set( ref _content, value ); }
        }

        /// <summary>
        /// Gets or sets the value indicating if this page is enabled
        /// </summary>
        [DefaultValue( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                // Wizard stays null until SetOwnerControl runs, so changes made before the page is
                // attached refresh no buttons.
                Wizard?.UpdateButtonsState();
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if next button is visible on this page
        /// </summary>
        [DefaultValue( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool IsNextButtonVisible { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if back button is visible on this page
        /// </summary>
        [DefaultValue( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool IsBackButtonVisible { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if commit button is visible on this page
        /// </summary>
        [DefaultValue( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool IsCommitButtonVisible { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if cancel button is visible on this page
        /// </summary>
        [DefaultValue( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [Description( "Indicates if Cancel button is visible on particular page. If this property is false then Close button will be visible (if available)" )]
        public bool IsCancelButtonVisible { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if this page is inherit button visibility options from the wizard
        /// </summary>
        [DefaultValue( true )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public bool InheritButtonVisibility { get; set; }


        /// <summary>
        /// Gets or sets the value indicating if this page should be considered a summary page
        /// </summary>
        [DefaultValue( false )]
        [Category( "Wizard" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        [Description( "Indicates if it is summary page. If it set to true then previous steps not available anymore." )]
        public bool IsSummaryPage { get; set; }


        /// <summary>
        /// Sets the owner control.
        /// </summary>
        /// <param name="control">The owner control.</param>
        public void SetOwnerControl( Control control )
        {
            // The cast throws InvalidCastException for any owner that is not a WizardControl; a
            // null owner detaches the page.
            Wizard = (WizardControl) control;
        }


        #region INotifyPropertyChanged members.

        public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void OnPropertyChanged( string propertyName )
        {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }

        /// <summary>
        /// Always assigns and always raises PropertyChanged, even when the value is unchanged;
        /// propertyName is filled in with the calling property's name.
        /// </summary>
        protected virtual void Set<TProperty>( ref TProperty field, TProperty value, [CallerMemberName] string propertyName = null )
        {
            field = value;
            OnPropertyChanged( propertyName );
        }

        #endregion
    }
}
