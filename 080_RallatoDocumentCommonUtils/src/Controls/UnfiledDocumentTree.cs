/*
 * Lists a DocumentManager's unfiled document attachments in a grouped details view with date and
 * time columns. Setting Manager subscribes to its InfoChangedEvent and loads the rows; later
 * notifications rebuild the list, remove rows or select inserted ones, and try to keep the user's
 * selection. Rows are grouped by day or by time rounded to ten minutes, and this class serves as
 * the in-group comparer, ordering rows by modified date. Selection changes are re-raised as
 * SelectionChangedEvent, and the selection is exposed both as attachments and as their documents.
 * CleanupMembers releases the preview panel, the rows and the manager subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;
using Rallato.POAssist.Documents;
using Rallato.SettingsEngine;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.Controls
{
  public partial class UnfiledDocumentTree:UserControl,IComparer<OLVListItem>,ISettingEngineAware
  {
    /// <summary>
    /// Above this count Populate shows a notice and keeps only the first this-many attachments.
    /// </summary>
    private const int MAX_DISPLAYED_ATTACHMENTS = 10000;
    /// <summary>
    /// The combine check requires strictly fewer selected items than this, so at most nine.
    /// </summary>
    private const int MAX_ALLOWED_COMBINED_DOCUMENTS = 10;

    #region Events
    public event EventHandler SelectionChangedEvent;
    #endregion

    #region Members
    /// <summary>
    /// Changed only through Manager, which moves the InfoChangedEvent subscription along with it.
    /// </summary>
    private POAssist.Documents.DocumentManager _manager;
    #endregion

    #region Constructors
    public UnfiledDocumentTree()
    {
      InitializeComponent();
      _welvavelControl.SelectedIndexChanged += new EventHandler( WelvavelControl_SelectedIndexChanged );

      _welvavelControl.CheckBoxes = false;
      _welvavelControl.AllowColumnReorder = false;
      // The comparer is injected just before groups are built, so rows inside each group follow
      // Compare.
      _welvavelControl.RegisterForBeforeCreatingGroups( ObjListView_BeforeCreatingGroups );
      _timeColumn.GroupKeyGetter = TimeGroupGetter;
      _dateColumn.GroupKeyGetter = DateGroupGetter;
      _welvavelControl.UseNotifyPropertyChanged = false;
    }
    #endregion

    #region Grouping and Sorting Interface

    /// <summary>
    /// Labels a row by its hour and its minute rounded to the nearest ten, capped at 50 so the
    /// minute stays valid; for example 10:57 rounds to 60, is capped to 50, and gives "Around 10:50
    /// AM - …".
    /// </summary>
    private object TimeGroupGetter( object rowObject )
    {
      DCDocumentAttachment doa = rowObject as DCDocumentAttachment;

      DateTime dt = doa.ReferenceDate;
      dt = new DateTime( dt.Year, dt.Month, dt.Day, dt.Hour, Math.Min( RoundNum( dt.Minute ), 50 ), 0 );
      return dt.ToString( @"'Around' h:mm tt - MMM d, yyyy" );
    }
    /// <summary>
    /// Returns only the date part, so all attachments from one day share a group.
    /// </summary>
    private object DateGroupGetter( object rowObject )
    {
      DCDocumentAttachment doa = rowObject as DCDocumentAttachment;
      return doa.ReferenceDate.Date;
    }

    /// <summary>
    /// Rounds to the nearest multiple of ten with fives going up: 24 gives 20, 25 gives 30, 55
    /// gives 60.
    /// </summary>
    private int RoundNum( int num )
    {
      int round = num % 10;
      if ( round < 5 )
        return num - round;
      else
        return num - round + 10;
    }

    private void ObjListView_BeforeCreatingGroups( object sender, CreateGroupsEventArgs e )
    {
      e.Parameters.ItemComparer = this;
    }

    /// <summary>
    /// Orders rows ascending by ModifiedDate; the casts assume every row object is a
    /// DCDocumentAttachment.
    /// </summary>
    public int Compare( OLVListItem x, OLVListItem y )
    {
      DCDocumentAttachment doaX = (DCDocumentAttachment)x.RowObject;
      DCDocumentAttachment doaY = (DCDocumentAttachment)y.RowObject;

      return doaX.ModifiedDate.CompareTo( doaY.ModifiedDate );
    }
    #endregion

    #region Private methods
    private void WelvavelControl_SelectedIndexChanged( object sender, EventArgs e )
    {
      this.OnSelectedChanged();
    }

    /// <summary>
    /// Raised with this control as the sender, not the inner list view.
    /// </summary>
    private void OnSelectedChanged()
    {
      if ( SelectionChangedEvent != null )
        SelectionChangedEvent.Invoke( this, new EventArgs() );
    }
    #endregion // Private methods

    #region Public properties
    public DocumentManager Manager
    {
      get
      {
        return _manager;
      }
      // The old manager is unsubscribed before the new one is subscribed, so only one manager
      // feeds this control. With a null value Populate does nothing, so the old rows remain.
      set
      {
        if ( value != _manager )
        {
          if ( _manager != null )
            _manager.InfoChangedEvent -= new POAssist.InfoChanged( ManagerChangedEvent );
          
          _manager = value;
          if ( _manager != null )
            _manager.InfoChangedEvent += new POAssist.InfoChanged( ManagerChangedEvent );
          Populate();
        }
      }
    }
    # endregion // Public properties

    #region Public methods
    #region Motion Notification
    /// <summary>
    /// Any reason other than Action rebuilds the list. For Action, inserts rebuild and then select
    /// the inserted objects when there are 1 to 99 of them. Deletes remove just those rows, or
    /// fully reload when no objects are given.
    /// </summary>
    private void ManagerChangedEvent( object changedObject, POAssist.POAEventArgs e )
    {
      if ( e.Reason != Rallato.POAssist.EInfoChangedReason.Action )
      {
        Repopulate();
        return;
      }
      switch ( e.Specifics )
      {
        case Rallato.POAssist.EPOAEventSpecifics.Insert:
          {
            Repopulate();
            if ( e.ModifiedObjects != null && e.ModifiedObjects.Length > 0 && e.ModifiedObjects.Length < 100 )
            {
              // Assumes ModifiedObjects is an array of the same attachment objects that the list
              // holds.
              _welvavelControl.SelectedObjects = (object[])e.ModifiedObjects;
            }
            return;
          }
        case Rallato.POAssist.EPOAEventSpecifics.Update:
          {
            Repopulate();
            return;
          }
        case Rallato.POAssist.EPOAEventSpecifics.Delete:
          {
            if ( e.ModifiedObjects == null || e.ModifiedObjects.Length == 0 )
            {
              Populate();
            }
            else
            {
              _welvavelControl.RemoveObjects( (object[])e.ModifiedObjects );                
            }
            return;
          }
        default:
          {
            Repopulate();
            break;
          }
      }
    }

    /// <summary>
    /// Events are detached around SetObjects, so any InfoChangedEvent raised while the rows are
    /// replaced does not reach ManagerChangedEvent, and the handler is re-attached exactly once
    /// afterwards.
    /// </summary>
    private void Populate()
    {
      if ( this.Manager != null )
      {
        List<DCDocumentAttachment> attachments = Manager.UnfiledAttachments;
        if ( attachments.Count > MAX_DISPLAYED_ATTACHMENTS )
        {
          MessageBox.Show
          (
              @"There is an unusually large number of unfiled documents.  To improve performance, only " + MAX_DISPLAYED_ATTACHMENTS.ToString() + " items will be displayed.",
              "Pelnero Dental Systems",
              MessageBoxButtons.OK,
              MessageBoxIcon.Information
          );
          attachments = attachments.GetRange( 0, MAX_DISPLAYED_ATTACHMENTS );
        }
        Manager.InfoChangedEvent -= new POAssist.InfoChanged( ManagerChangedEvent );
        _welvavelControl.SetObjects( attachments );
        Manager.InfoChangedEvent += new POAssist.InfoChanged( ManagerChangedEvent );
      }
    }
    /// <summary>
    /// Captures the selection, rebuilds, then reselects. If fewer rows could be reselected, for
    /// example 3 selected with one gone leaving 2, SelectionChangedEvent is raised explicitly.
    /// </summary>
    private void Repopulate()
    {
      List<DCDocumentAttachment> preChanged = this.SelectedAttachments;
      Populate();
      this.SelectedAttachments = preChanged;//reselect what we had selected before
      if ( _welvavelControl.SelectedObjects.Count != preChanged.Count )
        OnSelectedChanged();
    }
    #endregion

    #region List Handling
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public List<DCDocumentAttachment> SelectedAttachments
    {
      // Builds a fresh list in display order on each call, so callers may change it freely.
      get
      {
        List<DCDocumentAttachment> dcAttachments = new List<DCDocumentAttachment>();
        foreach ( DCDocumentAttachment attachment in _welvavelControl.SelectedObjectsInDisplayOrder )
          dcAttachments.Add( attachment );
        return dcAttachments;
      }
      set
      {
        // A null or empty list clears the selection instead of setting an empty array.
        if ( value == null || value.Count == 0 )
        {
          _welvavelControl.ClearSelectedItems();
          return;
        }
        _welvavelControl.SelectedObjects = value.ToArray();
      }
    }

    /// <summary>
    /// A null attachment is ignored and the current selection stays.
    /// </summary>
    public void SelectSingleAttachment( DCDocumentAttachment attachment )
    {
      if ( attachment != null )
      {
        List<DCDocumentAttachment> list = new List<DCDocumentAttachment>();
        list.Add( attachment );
        this.SelectedAttachments = list;
      }
    }

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public List<DCDocument> SelectedDocuments
    {
      // Returns one document per selected attachment, in the same display order.
      get
      {
        List<DCDocument> documents = new List<DCDocument>();
        foreach ( DCDocumentAttachment doa in this.SelectedAttachments )
          documents.Add( doa.Document );
        return documents;
      }
    }
    #endregion

    #region Drag and Drop
    /// <summary>
    /// The dragged data is the attachment list. A single image or PDF, or several combinable
    /// documents, allow Move and Link; anything else allows Move only.
    /// </summary>
    private void OnDragBegin(object sender, System.Windows.Forms.ItemDragEventArgs e)
    {
        List<DCDocumentAttachment> attachmentList = SelectedAttachments;
        if (attachmentList.Count > 0)
        {
            if (attachmentList.Count == 1 && (attachmentList[0].Document.DocumentFormat == EDocumentFormat.Image
                || attachmentList[0].Document.DocumentFormat == EDocumentFormat.PDF))
            {
                this.DoDragDrop(attachmentList, DragDropEffects.Move | DragDropEffects.Link);
            }
            else
            {
                if (attachmentList.Count > 1 && CanSelectedDocumentBeCombined)
                {
                    this.DoDragDrop(attachmentList, DragDropEffects.Move | DragDropEffects.Link);
                }
                else
                {
                    this.DoDragDrop(attachmentList, DragDropEffects.Move);
                }
            }
        }
    }

    /// <summary>
    /// Returns whether there is more than one document selected and they can be combined into a 
    /// single pdf.  This has to check all types in the case of web documents and pdfs being easily
    /// combined.
    /// </summary>
    public bool CanSelectedDocumentBeCombined
    {
      // Needs between 2 and 9 selected items. The first selected document is checked against the
      // rest, so with 3 selected, document 1 validates a merge of documents 2 and 3. Any exception
      // yields false.
      get
      {
        bool retval = false;
        IList list = _welvavelControl.SelectedObjects;
        if ( _welvavelControl.SelectedObjects.Count > 1 && list.Count < MAX_ALLOWED_COMBINED_DOCUMENTS )
        {
          try
          {                        
            List<DCDocument> allDocuments = this.SelectedDocuments;
            DCDocument sourceDocument = allDocuments[ 0 ];
            allDocuments.Remove( sourceDocument );
            if ( sourceDocument != null &&
              sourceDocument.ValidateMergeDocument( allDocuments ).Result == Rallato.POAssist.EDBResult.Success )
            {
              retval = true;
            }
          }
          catch
          {
            System.Console.WriteLine( "There was an issue combining unfiled documents" );
          }
        }
        return retval;
      }
    }
    #endregion
    #endregion

    #region Public properties
    /// <summary>
    /// The welvavel control displays a preview panel that uses our document viewer.  Due to the size
    /// of the panel, performance was suffering when updating the panel in this mode.  So we're
    /// exposing this property so someone can turn off displaying the preview.
    /// </summary>
    public bool ShowPreviewPanel
    {
      // Passes straight through to the inner control's preview panel setting.
      get { return _welvavelControl.ShowPreviewPanel; }
      set { _welvavelControl.ShowPreviewPanel = value; }
    }
    #endregion

    #region Cleanup
    /// <summary>
    /// due to performance timing concerns, we must call this to clear all our resources.  
    /// Will at least clear preview panel, and unsubscribe to events.  
    /// </summary>
    public void CleanupMembers()
    {
      //clear the preview panel's viewer--without this the imagelist lingers because of a static member in FEmbeddedDocumentFormBackground
      _welvavelControl.ClearPreviewPanel();
      // Empties the rows before Manager is set to null, because that setter unsubscribes and its
      // Populate call does nothing when the manager is null.
      _welvavelControl.SetObjects(null);
      this.Manager = null;
    }
    #endregion

    #region ISettingsEngine
    /// <summary>
    /// Saves nothing; the returned settings array is empty, and ApplySavedSettings ignores whatever
    /// it receives.
    /// </summary>
    public SettingsArray GetSaveSettings()
    {
      SettingsArray saveSettings = new SettingsArray();

      return saveSettings;
    }

    public void ApplySavedSettings( SettingInfo info, SettingsArray settings )
    {
    }
    #endregion
  }
}
