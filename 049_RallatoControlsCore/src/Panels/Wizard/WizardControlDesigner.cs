/*
 * Design-time behaviour for WizardControl: adds verbs to add a page and step between pages, makes
 * the content area accept dropped controls, and turns each dropped control into the current page's
 * content. Each change runs inside a designer transaction, bracketed by component-change
 * notifications so undo and code serialization pick it up.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Rallato.Controls.Core.Panels.Wizard
{
    internal class WizardControlDesigner : ControlDesigner
    {
        private WizardControl _wizardControl;

        private IComponentChangeService _componentChangeService;

        private ISelectionService _selectionService;
        private IDesignerHost _designerHost;

        /// <summary>
        /// Services are looked up once; the handlers below use them without null checks, so they
        /// rely on the host supplying them.
        /// </summary>
        public override void Initialize( IComponent component )
        {
            base.Initialize( component );

            _componentChangeService = GetService( typeof ( IComponentChangeService ) ) as IComponentChangeService;

            _selectionService = GetService( typeof ( ISelectionService ) ) as ISelectionService;


            _designerHost = GetService( typeof ( IDesignerHost ) ) as IDesignerHost;

            Verbs.Add( new DesignerVerb( "&Add Page", OnAddPageVerb ) );
            Verbs.Add( new DesignerVerb( "&Go to Prev Page", OnGoToPrevPageVerb ) );
            Verbs.Add( new DesignerVerb( "&Go to Next Page", OnGoToNextPageVerb ) );

            _wizardControl = component as WizardControl;

            // EnableDesignMode lets controls be placed inside the content area; the ControlAdded
            // hook then captures each one.
            EnableDesignMode( _wizardControl.ContentControl, "ContentControl" );
            _wizardControl.ContentControl.ControlAdded += OnContentPanelControlAdded;
        }


        /// <summary>
        /// The dropped control replaces CurrentPage's content and ReloadCurrentPage shows it; the
        /// changing/changed calls around it mark the page as modified.
        /// </summary>
        private void OnContentPanelControlAdded( object sender, ControlEventArgs e )
        {
            var transaction = _designerHost.CreateTransaction( "Add Page Content" );

            _componentChangeService.OnComponentChanging( _wizardControl.CurrentPage, null );

            _wizardControl.CurrentPage.Content = e.Control;
            _wizardControl.ReloadCurrentPage();

            _componentChangeService.OnComponentChanged( _wizardControl.CurrentPage, null, null, null );

            transaction.Commit();
        }

        private void OnAddPageVerb( object sender, EventArgs e )
        {
            var transaction = _designerHost.CreateTransaction( "Add Page" );

            _componentChangeService.OnComponentChanging( _wizardControl, null );

            // CreateComponent registers the page with the designer host so it is named and
            // serialized like any placed component.
            var page = (WizardPage) _designerHost.CreateComponent( typeof ( WizardPage ) );
            page.Title = "New Page";
            _wizardControl.Pages.Add( page );

            _componentChangeService.OnComponentChanged( _wizardControl, null, null, null );

            transaction.Commit();

            // The new page becomes current only after the transaction commits.
            _wizardControl.CurrentPage = page;
        }

        private void OnGoToPrevPageVerb( object sender, EventArgs e )
        {
            _wizardControl.Back();
        }

        private void OnGoToNextPageVerb( object sender, EventArgs e )
        {
            _wizardControl.Next();
        }


        /// <summary>
        /// Exposes the pages as associated components so the designer handles them together with
        /// the wizard.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get { return _wizardControl.Pages; }
        }
    }
}
