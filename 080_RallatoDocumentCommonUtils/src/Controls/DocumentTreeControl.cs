/*
 * Shows the documents chosen by a DocumentFilter as a three-level Infragistics tree, with entity
 * nodes at the root, category nodes beneath them and attachment nodes as leaves, and lets the user
 * select, sign, delete, print, re-categorise and drag documents. Populate rebuilds the tree from
 * the filter's entities and attachments. Repopulate wraps Populate and carries expansion and
 * selection across the rebuild by matching old nodes to new ones by key. Filter change events,
 * settings change events, drops and tree selection all lead back into these paths, and selection
 * changes leave the control as SelectionChangedEvent or SelectedAttachmentRefreshedEvent. Filter
 * events are suspended around each Populate and each drop and resumed afterwards, and the control
 * is also the tree's sort comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Specialized;

using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Insurance;
using Rallato.Controls.Welvavel;
using Rallato.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.CommonUtils.Export;

using Infragistics.Win.UltraWinTree;
using Rallato.ReportEngine;
using Rallato.Common.Helpers;
using Rallato.Common;


namespace Rallato.Document.CommonUtils.Controls
{
	/// <summary>
	/// Implements IComparer so that the constructor can install the control itself as the tree's
	/// SortComparer; see Compare for the ordering rules.
	/// </summary>
	public class DocumentTreeControl : System.Windows.Forms.UserControl, IComparer, IDisposable
	{
		#region event goodness
        public event EventHandler SelectionChangedEvent;

        /// <summary>
        /// Raised instead of SelectionChangedEvent when exactly one attachment is selected and its
        /// AttachmentKey equals that of the single attachment recorded before, which is the usual
        /// outcome of a Repopulate that restores the same attachment.
        /// </summary>
        public event EventHandler SelectedAttachmentRefreshedEvent;

        /// <summary>
        /// Raised when DeleteDocuments reaches its end without an exception. This includes the
        /// consent-form path and a cancelled multi-document prompt, so handlers should re-read
        /// state rather than assume that something was removed.
        /// </summary>
        public event EventHandler ItemDeletedEvent;
		
		#endregion

        /// <summary>
        /// Designer container; it is disposed in Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
        /// <summary>
        /// Menu items are told apart by the Tag strings assigned in InitializeComponent, not by
        /// their text.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editDocumentInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyDocumentAttachmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printDocumentToolStripMenuItem;
		
		/// <summary>
		/// Icon list filled in the constructor. SetNodeImages reads it by fixed index, so the
		/// resource order must stay in step with those indexes.
		/// </summary>
		private RallatoImageList _ImagesSmall = new RallatoImageList();
		
        public DocumentTreeControl()
        {
            // Must run first, because ultraTree1 and the menu items used below are created there.
            InitializeComponent();

            // The settings event is static and would keep this control reachable, so the matching
            // unsubscribe in Dispose(bool) must stay paired with this line.
            DCSettingsManager.DCSettingsChangedEvent += new DCSettingsManager.DCSettingChanged(DCSettingsManager_DCSettingsChangedEvent);

            // Compare decides the order. Ascending uses its sign unchanged, and the date direction
            // is flipped inside Compare instead.
            this.ultraTree1.Override.SortComparer = this;
            this.ultraTree1.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;

            // Drags start from the tree selection; OnSelectionDragStart decides what is dragged.
            this.ultraTree1.SelectionDragStart += OnSelectionDragStart;

            // Selection behaviour is set per depth: level 1 allows extended selection with
            // automatic drag, and level 2 allows single selection.
            ultraTree1.NodeLevelOverrides[1].SelectionType = Infragistics.Win.UltraWinTree.SelectType.ExtendedAutoDrag;
            ultraTree1.NodeLevelOverrides[2].SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
            
            
            // Icons come from the TreeIconsSmall resources in the same assembly as the
            // TreeIconsSmall type.
            System.Resources.ResourceManager resources= new System.Resources.ResourceManager("Rallato.Document.CommonUtils.TreeIconsSmall", typeof(TreeIconsSmall).Assembly);
            _ImagesSmall.Load(resources, System.Drawing.Color.Silver);
        }

		/// <summary>
		/// When true, Populate also adds entity nodes that have neither filtered nor additional
		/// attachments. The filter's Print mode adds them whatever this flag says.
		/// </summary>
		private bool _showEmptyEntities = false;
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowEmptyEntities
		{
			get
			{
				return _showEmptyEntities;
			}
			set
			{
				// Only a real change triggers a rebuild. Repopulate is used so that expansion and
				// selection survive the toggle.
				if(_showEmptyEntities != value) 
				{
					_showEmptyEntities = value;
					Repopulate();
				}
			}
		}

		/// <summary>
		/// Source of the tree's content. Setting a different filter moves the InfoChangedEvent
		/// subscription and rebuilds with Populate rather than Repopulate, so earlier expansion and
		/// selection are not restored. Setting null empties the tree, because Populate clears the
		/// nodes before it checks the filter.
		/// </summary>
		private DocumentFilter _filter;
		[EditorBrowsable(EditorBrowsableState.Never),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentFilter DocumentFilter
		{
			get { return this._filter; }
			set 
			{
				if (value != this._filter)
				{
					// Removing a freshly created delegate works because delegates compare equal by
					// target and method, so the old filter stops calling this control.
					if (this._filter != null)
						this._filter.InfoChangedEvent -= new InfoChanged(this.Filter_InfoChangedEvent);
					this._filter = value;
					if (this._filter != null)
						this._filter.InfoChangedEvent += new InfoChanged(this.Filter_InfoChangedEvent);
					Populate();
				}
			}
		}

        /// <summary>
        /// Null-safe view of the root nodes, used as the search start when old nodes are matched
        /// against the rebuilt tree.
        /// </summary>
        TreeNodesCollection Nodes { get { return ultraTree1 == null ? null : ultraTree1.Nodes; } }

        #region Selection
        /// <summary>
        /// Counts root nodes only, which are entity nodes.
        /// </summary>
        public int NodeCount { get { return ultraTree1.Nodes.Count; } }

		/// <summary>
		/// Tags of every selected node, which may mix entities, categories and attachments.
		/// </summary>
		public object[] SelectedObjects
		{
			get
			{
				List<object> objs = new List<object>();
                foreach (UltraTreeNode node in ultraTree1.SelectedNodes)
				{
					objs.Add(node.Tag);
				}
				return objs.ToArray();
			}
		}

        /// <summary>
        /// The getter keeps only attachment tags. The setter selects the nodes whose AttachmentKey
        /// matches the given attachments and raises a single selection notification.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
		Browsable(true),
           DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DCDocumentAttachment> SelectedDocumentAttachments
		{
            get
            {
                List<DCDocumentAttachment> atts = new List<DCDocumentAttachment>();
                foreach (UltraTreeNode node in ultraTree1.SelectedNodes)
                {
                    if (node.Tag is DCDocumentAttachment)
                    {
                        atts.Add(node.Tag as DCDocumentAttachment);
                    }
                }
                return atts;
            }

            set
            {
                // A null or empty list clears the selection while the AfterSelect handler is still
                // attached.
                if (value == null || value.Count == 0)
                {
                    ultraTree1.SelectedNodes.Clear();
                    return;
                }
                // An identical selection is left alone, so no selection event is raised when
                // nothing would change.
                if (!DoesSelectionMatch(value))
                {
                    // The handler is detached so that selecting several nodes one after another
                    // leads to one notification at the end instead of one per node.
                    ultraTree1.AfterSelect -= UltraTree_AfterSelect;
                    ultraTree1.SelectedNodes.Clear();
                    try
                    {
                        foreach (DCDocumentAttachment att in value)
                        {
                            bool foundOne = false;

                            // Walks the entity, category and attachment levels. For each requested
                            // attachment only the first node in tree order with a matching
                            // AttachmentKey is selected.
                            foreach (UltraTreeNode entityNode in ultraTree1.Nodes)
                            {
                                foreach (UltraTreeNode categoryNode in entityNode.Nodes)
                                {
                                    foreach (UltraTreeNode attachmentNode in categoryNode.Nodes)
                                    {
                                        // The cast assumes that every third-level node carries an
                                        // attachment. Any exception is logged below and leaves
                                        // whatever was selected so far.
                                        if ((attachmentNode.Tag as DCDocumentAttachment).AttachmentKey == att.AttachmentKey)
                                        {
                                            foundOne = true;
                                            attachmentNode.Selected = true;
                                            break;
                                        }
                                    }

                                    if (foundOne)
                                    {
                                        break;
                                    }
                                }
                                if (foundOne)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Document Center tree selected attachments threw an exception:" + e.Message);
                    }
                    // Reattached and then invoked directly, so listeners hear about the new
                    // selection once.
                    ultraTree1.AfterSelect += UltraTree_AfterSelect;
                    UltraTree_AfterSelect(this, new SelectEventArgs(ultraTree1.SelectedNodes));
                }
            }
        }

        /// <summary>
        /// Returns true only when the counts are equal and each requested key is found among the
        /// currently selected keys. Example: request {A, B} against selection {A, C} gives equal
        /// counts, B is not found, and the result is false.
        /// </summary>
        bool DoesSelectionMatch(List<DCDocumentAttachment> itemsSelected)
        {
            bool foundOne = false;
            // SelectedDocumentAttachments builds a new list on each access, here and again on each
            // pass of the inner loop below.
            if (itemsSelected.Count == SelectedDocumentAttachments.Count)
            {
                foundOne = true;
                foreach (DCDocumentAttachment att in itemsSelected)
                {
                    bool foundIt = false;
                    foreach (DCDocumentAttachment selected in SelectedDocumentAttachments)
                    {
                        if (selected.AttachmentKey == att.AttachmentKey)
                        {
                            foundIt = true;
                            break;
                        }
                    }
                    if (!foundIt)
                    {
                        foundOne = false;
                        break;
                    }
                }
            }
            return foundOne;
        }

		/// <summary>
		/// Finds the node for an attachment by following its path. The entity must match the
		/// attachment's DocumentAttachmentKey, and the category must match its document's category
		/// Key. The method then expands that path and makes the attachment the only selection. A
		/// null argument or no match leaves the tree unchanged.
		/// </summary>
		public void SelectAttachment(DCDocumentAttachment selectMe)
		{
            if (selectMe != null)
            {
                DCDocument parentDoc = selectMe.Document;
                foreach (UltraTreeNode entityNode in ultraTree1.Nodes)
                {
                    // Every root node's Tag must implement IDocumentAttachmentEntity, or this cast
                    // throws.
                    DocumentAttachmentKey key = ((IDocumentAttachmentEntity)entityNode.Tag).AttachmentKey;
                    if (key.CompareTo(selectMe.DocumentAttachmentKey) == 0)
                    {
                        foreach (UltraTreeNode categoryNode in entityNode.Nodes)
                        {
                            if ((categoryNode.Tag as DCDocumentCategory).Key == parentDoc.Category.Key)
                            {
                                foreach (UltraTreeNode attachmentNode in categoryNode.Nodes)
                                {
                                    // The reference check covers the same object. The key check
                                    // covers an equal attachment loaded as a separate instance.
                                    if (selectMe == attachmentNode.Tag || (attachmentNode.Tag as DCDocumentAttachment).AttachmentKey == selectMe.AttachmentKey)
                                    {
                                        categoryNode.Expanded = true;
                                        entityNode.Expanded = true;
                                        // The selection is cleared first so that the result is a
                                        // single selection even under extended selection.
                                        ultraTree1.SelectedNodes.Clear();
                                        attachmentNode.Selected = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks a category node, either the first whose text matches categoryName or the first
        /// category node of any kind when categoryName is null or empty. It then selects one of its
        /// attachments, ordered newest ReferenceDate first. Key 0 takes the newest; any other key
        /// takes the newest whose document Key equals it. The existing selection is not cleared
        /// here.
        /// </summary>
        public void SelectLastAttachment(string categoryName, int key)
		{
            // The predicate returns true for every category node when no name is given, so the
            // search stops at the first category it meets.
            UltraTreeNode categoryNode = GetFirstNodeWithTagOfType<DCDocumentCategory>(
                ultraTree1.Nodes, (n) => 
                    !string.IsNullOrEmpty(categoryName) 
                    ? (!string.IsNullOrEmpty(categoryName) ? n.Text?.EqualsOrdinalIgnoreCase(categoryName) == true : false)
                    : true);

            if (categoryNode != null)
            {
                // Each child is paired with its tag as an attachment. The ordering assumes that
                // every child is an attachment with a document. Example: with key 0 and two
                // attachments whose reference dates are D1 earlier than D2, the one dated D2 is
                // selected.
                var latestAttachmentTuple = categoryNode.Nodes.OfType<UltraTreeNode>()
                                                                .Select(n => Tuple.Create(n, n.Tag as DCDocumentAttachment))
                                                                .OrderByDescending(n => n.Item2.Document.ReferenceDate)
                                                                .FirstOrDefault(n => key == 0 || (key != 0 && n.Item2.Document.Key == key));
                if (latestAttachmentTuple != null)
                {
                    latestAttachmentTuple.Item1.Selected = true;
                }
            }
		}

        /// <summary>
        /// Looks for a node whose Tag is a T and that passes the predicate; a null predicate
        /// accepts every T. The whole given collection is checked first. After that each child's
        /// subtree is searched completely before the next child, so a deeper match under an earlier
        /// child wins over a shallower match under a later one.
        /// </summary>
        UltraTreeNode GetFirstNodeWithTagOfType<T>(TreeNodesCollection nodes, Func<UltraTreeNode, bool> nodeSelectionPredicate)
        {
            //Breadth first search for the node with the right tag...
            var node = nodes.OfType<UltraTreeNode>().FirstOrDefault(n => n.Tag is T && (nodeSelectionPredicate != null? nodeSelectionPredicate(n) : true));
            if (node != null)
            {
                return node;
            }
            else
            {
                foreach (UltraTreeNode child in nodes) //Look at all the children
                {
                    var foundNode = GetFirstNodeWithTagOfType<T>(child.Nodes, nodeSelectionPredicate);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
                // Null means no node anywhere below the starting collection matched.
                return null; //Couldn't find it anywhere.
            }
        }

        /// <summary>
        /// Looks only at selected nodes whose Tag is the same reference as tag, and returns the Tag
        /// of that node's root. If several selected nodes match, the last one wins. The result is
        /// null when tag is not selected or the root tag is not an entity.
        /// </summary>
        public IDocumentAttachmentEntity GetRootEntityFromAttachment(Object tag)
        {
            IDocumentAttachmentEntity rootEntity = null;
            foreach (UltraTreeNode node in ultraTree1.SelectedNodes)
            {
                if (node.Tag == tag)
                {
                    rootEntity = node.RootNode.Tag as IDocumentAttachmentEntity;
                }
            }
            return rootEntity;
        }
        #endregion

        /// <summary>
        /// True while Repopulate runs. UltraTree_AfterSelect then raises no events, so the node
        /// selections made while restoring state stay silent.
        /// </summary>
        Boolean _rePopulating;
		/// <summary>
		/// Rebuilds the tree and keeps what the user saw. Old nodes of all three levels are
		/// collected before Populate clears the tree. Their expanded and selected states are then
		/// copied onto the matching new nodes, and one selection event is raised at the end.
		/// </summary>
		private void Repopulate()
		{
			_rePopulating = true;
			try
			{
				// The collected nodes are read after Populate has cleared the tree, so their Tags
				// and states can still be used to find their new counterparts.
				ArrayList deadNodes = new ArrayList();
				// A snapshot of the selection taken before the tree is cleared.
				ArrayList selectedNodes = new ArrayList();

				foreach (UltraTreeNode node in ultraTree1.SelectedNodes)
				{
					selectedNodes.Add(node);
				}
				// Exactly three levels are gathered, matching the entity, category and attachment
				// depth that Populate builds.
				foreach (UltraTreeNode node in ultraTree1.Nodes)
				{
					deadNodes.Add(node);
                    foreach (UltraTreeNode node2 in node.Nodes)
					{
						deadNodes.Add(node2);
                        foreach (UltraTreeNode node3 in node2.Nodes)
						{
							deadNodes.Add(node3);
						}
					}	
				}

				this.Populate();

				// Restores the Expanded and Selected flags of the old nodes onto their matches.
				ReExpandNewTree(deadNodes);
				if (selectedNodes != null && selectedNodes.Count > 0)
				{
					foreach (UltraTreeNode node in selectedNodes)
					{
                        // Each old selected node is matched again and selected, and the old node
                        // is disposed once its counterpart has been handled.
                        UltraTreeNode rNode = GetNodeFromNode(Nodes, node);
						if (rNode != null)
							rNode.Selected = true;
                        node.Dispose();
					}
				}

				// Recording the single selected attachment before the final AfterSelect call means
				// that a restored attachment with the same key raises
				// SelectedAttachmentRefreshedEvent when a handler for it is attached, and
				// SelectionChangedEvent otherwise.
				if (ultraTree1.SelectedNodes.Count == 1 && ultraTree1.SelectedNodes[0].Tag is DCDocumentAttachment)
				{
					_prevouslySelectedAttachment = ultraTree1.SelectedNodes[0].Tag as DCDocumentAttachment;
				}
				else
				{
					_prevouslySelectedAttachment = null;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error repopulating the tree : " + ex.Message);
			}
			// The flag is cleared before the call below so that call is not suppressed. This line
			// is reached even after an exception, because the catch only logs.
			_rePopulating = false;
            UltraTree_AfterSelect(this, new SelectEventArgs(ultraTree1.SelectedNodes));

		}

		/// <summary>
		/// Clears the tree and rebuilds it from the filter. For each filtered entity the entity
		/// node is created only when its first attachment arrives, so entities with nothing to show
		/// get no node unless ShowEmptyEntities or Print mode applies. Filtered attachments are
		/// added first, then the filter's additional attachments, which are marked in their text
		/// and icon.
		/// </summary>
		private void Populate()
		{
			// Suspended while the tree reads from the filter. ResumeEvents sits after the catch so
			// that it also runs after an exception.
			if (_filter != null) _filter.SuspendEvents();
			try
			{
				Cursor oldCursor = System.Windows.Forms.Cursor.Current;
				// The wait cursor covers the rebuild. The previous cursor is put back at the end
				// of the filter branch.
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                ultraTree1.Nodes.Clear();
                if (_filter != null)
                {
                    foreach (IDocumentAttachmentEntity entity in _filter.FilteredEntities)
                    {
                        UltraTreeNode parentNode = null;
                        IList<DCDocumentAttachment> atts = _filter.GetFilteredAttachments(entity);
                        foreach (DCDocumentAttachment att in atts)
                        {
                            // Lazy creation, so an entity whose attachments all fail to load still
                            // gets a node, possibly with no children.
                            if (parentNode == null)
                            {
                                parentNode = this.AddEntityNode(entity);
                            }
                            try
                            {
                                this.AddAttachmentNode(parentNode, att, false);
                            }
                            catch (Exception ex)
                            {
                                // When adding fails and the attachment has no document,
                                // RebuildDocumentRecord is tried. On success the node is added
                                // again; otherwise DbDelete is called on the attachment. An
                                // attachment whose document exists is just skipped, and the
                                // failure is logged in every case.
                                if (att.Document == null)
                                {
                                    if (att.RebuildDocumentRecord(true))
                                    {
                                        // A second failure here is not caught by the inner catch.
                                        // It reaches the outer catch, which ends the rebuild for
                                        // all remaining entities.
                                        this.AddAttachmentNode(parentNode, att, false);
                                    }
                                    else
                                    {
                                        att.DbDelete();
                                    }
                                }
                                Console.WriteLine("Node couldn't be added to tree : " + ex.Message);
                            }
                        }
                        if (parentNode == null)
                        {
                            // Print mode always lists the entity, even without documents.
                            if (_showEmptyEntities || _filter.Mode == EFilterMode.Print)
                            {
                                parentNode = this.AddEntityNode(entity);
                            }
                        }
                        // Additional attachments are added with isAdditionalAttachment set, and a
                        // failure here is not caught per item.
                        IList<DCDocumentAttachment> atts2 = _filter.GetAdditionalAttachments(entity);
                        foreach (DCDocumentAttachment att in atts2)
                        {
                            if (parentNode == null)
                            {
                                parentNode = this.AddEntityNode(entity);
                            }

                            this.AddAttachmentNode(parentNode, att, true);
                        }
                    }
                    Cursor.Current = oldCursor;
                }
            }
			catch (Exception e)
			{
				Console.WriteLine("Exception while populating tree:" + e.Message);
			}
			
			if (_filter != null) 
			{
				_filter.ResumeEvents();
			}
		}

		/// <summary>
		/// Creates a root node showing the entity's Name_AttachmentNode text in dark blue. The Tag
		/// holds the entity, which later code casts back as the root entity of any node below it.
		/// </summary>
		private UltraTreeNode AddEntityNode(IDocumentAttachmentEntity entity)
		{
            UltraTreeNode node = new UltraTreeNode();
			node.Text = entity.Name_AttachmentNode;
			node.Tag = entity;
			node.Override.NodeAppearance.ForeColor = Color.DarkBlue;
			this.SetNodeImages(node, false);			
            ultraTree1.Nodes.Add(node);
			return node;
		}

        /// <summary>
        /// Returns the child whose category Key equals cat.Key, or null. Every child of an entity
        /// node is assumed to carry a category.
        /// </summary>
        private UltraTreeNode FindCategoryNode(UltraTreeNode entityNode, DCDocumentCategory cat)
        {
            if (entityNode.Nodes.Count > 0)
            {
                foreach (UltraTreeNode node in entityNode.Nodes)
                {
                    if ((node.Tag as DCDocumentCategory).Key == cat.Key)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets or creates the category node for the attachment's document category, so each
        /// category appears at most once under a given entity.
        /// </summary>
        private UltraTreeNode FindAddCategoryNode(UltraTreeNode entityNode, DCDocumentAttachment whosMyDaddy)
        {
            DCDocumentCategory cat = whosMyDaddy.Document.Category;
            UltraTreeNode catNode = this.FindCategoryNode(entityNode, cat);
            if (catNode == null)
            {
                catNode = new UltraTreeNode();
                catNode.Text = cat.Name;
                catNode.Tag = cat;
                this.SetNodeImages(catNode, false);
                entityNode.Nodes.Add(catNode);
            }
            return catNode;
        }

        /// <summary>
        /// Adds an attachment leaf under its category node. Its text is the document's
        /// GetNodeDescription, and for additional attachments the owning entity's Name_TitleBar is
        /// appended in angle brackets, for example "Description &lt;Entity&gt;".
        /// </summary>
        private UltraTreeNode AddAttachmentNode(UltraTreeNode entityNode, DCDocumentAttachment addme, Boolean isAdditionalAttachment)
        {
            UltraTreeNode catNode = this.FindAddCategoryNode(entityNode, addme);
            
            UltraTreeNode node = new UltraTreeNode();

            node.Text = addme.Document.GetNodeDescription;
            if (isAdditionalAttachment)
            {
                node.Text = node.Text + " <" + addme.Entity.Name_TitleBar + ">";
            }
            node.Tag = addme;
            this.SetNodeImages(node, isAdditionalAttachment);
            // Hot tracking is what makes HotTrackingNode available to contextMenuStrip1_Opening,
            // which uses it to decide whether the menu may open.
            node.Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
            catNode.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Chooses icons by the Tag type. Entity nodes get an image per entity class, and the
        /// checks are separate ifs, so a Tag matching several classes keeps the last image set.
        /// Category nodes get separate collapsed and expanded images. Attachment nodes get a left
        /// status image from their signed and locked state, plus a main image.
        /// </summary>
        private void SetNodeImages(UltraTreeNode node, Boolean IsAdditionalDocument)
        {
            if (node.Tag is IDocumentAttachmentEntity)
            {
                IDocumentAttachmentEntity ent = (IDocumentAttachmentEntity)node.Tag;
                if (ent is Patient)
                {
                    // A patient photo at 22 by 22, the size set for the tree's left images, is
                    // preferred. The stock icons are used only when no picture comes back.
                    node.Override.NodeAppearance.Image = (ent as Patient).GetPatientPicture(22, 22, false);
                    if (node.Override.NodeAppearance.Image == null)
                    {
                        node.Override.ExpandedNodeAppearance.Image = this._ImagesSmall[1]; //closed
                        node.Override.NodeAppearance.Image = this._ImagesSmall[0]; //open
                    }
                }
                if (ent is Provider)
                {
                    node.Override.ExpandedNodeAppearance.Image = this._ImagesSmall[3];
                    node.Override.NodeAppearance.Image = this._ImagesSmall[2];
                }
                if (ent is Employer)
                {
                    node.Override.NodeAppearance.Image = this._ImagesSmall[4];
                }
                if (ent is ReferredByOtherEntity)
                {
                    node.Override.NodeAppearance.Image = this._ImagesSmall[5];
                }
                if (ent is ReferredToEntity)
                {
                    node.Override.NodeAppearance.Image = this._ImagesSmall[6];
                }
                if (ent is DentalCarrier)
                {
                    node.Override.NodeAppearance.Image = this._ImagesSmall[7];
                }
                if (ent is MedicalCarrier)
                {
                    node.Override.NodeAppearance.Image = this._ImagesSmall[16];
                }
            }
            else if (node.Tag is DCDocumentCategory) //Document center, iconic goodness
            {
                node.Override.NodeAppearance.Image = this._ImagesSmall[8];
                node.Override.ExpandedNodeAppearance.Image = this._ImagesSmall[9];
            }
            else if (node.Tag is DCDocumentAttachment)
            {
                // For consent forms the locked state is tested before the signed state. For other
                // attachments signed is tested before locked, so the order of these tests decides
                // which image a document that is both signed and locked receives.
                if (node.Tag is EConsentAttachment) //econsent overrides other images but keeps the locked images
                {
                    if ((node.Tag as DCDocumentAttachment).Document.IsLocked)
                    {
                        node.LeftImages.Add(_ImagesSmall[21]);
                        
                    }
                    // If the doc is signed, show signed graphic
                    else if ((node.Tag as DCDocumentAttachment).IsSigned)
                    {
                        node.LeftImages.Add(_ImagesSmall[14]);
                    }
                    // Otherwise show the (unsigned) EConsent image
                    else
                    {
                        node.LeftImages.Add(_ImagesSmall[22]);
                    }
                }

                else //not econsent
                {
                    if ((node.Tag as DCDocumentAttachment).IsSigned)
                    {
                        node.LeftImages.Add(_ImagesSmall[21]);
                    }
                    else if ((node.Tag as DCDocumentAttachment).Document.IsLocked)
                    {
                        node.LeftImages.Add(_ImagesSmall[14]);
                    }
                    else
                    {
                        node.LeftImages.Add(_ImagesSmall[22]);
                    }
                }

                // If the tree is showing an additional document, don't add icon
                if (!IsAdditionalDocument)
                {
                    // Otherwise we are in normal place
                    if (node.Tag is EConsentAttachment)
                    {
                        node.Override.NodeAppearance.Image = this._ImagesSmall[27];
                    }
                    else
                    {
                        node.Override.NodeAppearance.Image = this._ImagesSmall[15];
                    }
                }
                else
                {
                    // Additional documents get an image chosen by the entity type in their own
                    // DocumentAttachmentKey. Types not listed get the same image as a normal
                    // document.
                    switch ((node.Tag as DCDocumentAttachment).DocumentAttachmentKey.Type)
                    {
                        case EAttachmentEntityType.Patient:
                            //Additional document for Patient
                            node.Override.NodeAppearance.Image = this._ImagesSmall[10];
                            break;
                        case EAttachmentEntityType.Provider:
                            //Additional document for Provider
                            node.Override.NodeAppearance.Image = this._ImagesSmall[11];
                            break;
                        case EAttachmentEntityType.Employer:
                            //Additional document for employer
                            node.Override.NodeAppearance.Image = this._ImagesSmall[12];
                            break;
                        case EAttachmentEntityType.ByReferral:
                            //Additional document for Attending(Referred by)
                            node.Override.NodeAppearance.Image = this._ImagesSmall[13];
                            break;
                        case EAttachmentEntityType.DentalCarrier:
                            //Additional document for secondary carrier
                            node.Override.NodeAppearance.Image = this._ImagesSmall[17];
                            break;
                        case EAttachmentEntityType.MedicalCarrier:
                            //Additional document for tertiary carrier
                            node.Override.NodeAppearance.Image = this._ImagesSmall[18];
                            break;
                        default:
                            node.Override.NodeAppearance.Image = this._ImagesSmall[15];
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the active node and then expands every node.
        /// </summary>
        public void ExpandAll() 
        { 
            this.ultraTree1.ActiveNode = null; 
            this.ultraTree1.ExpandAll(); 
        }
		
        /// <summary>
        /// Clears the active node and then collapses every node.
        /// </summary>
        public void ColapseAll() 
        { 
            this.ultraTree1.ActiveNode = null; 
            this.ultraTree1.CollapseAll(); 
        }
		#region private function and event handlers

		/// <summary>
		/// Unsubscribes for the duration of the rebuild, so change events raised while the tree
		/// reads the filter cannot re-enter this handler, and then subscribes again. Attachment and
		/// document changes use Populate, which drops expansion and selection. AttachmentsModified
		/// and every other reason use Repopulate, which keeps them.
		/// </summary>
		private void Filter_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			this._filter.InfoChangedEvent -= new InfoChanged(this.Filter_InfoChangedEvent);

			switch(e.Reason)
			{
				case EInfoChangedReason.AttachmentChanged:
				case EInfoChangedReason.DocumentChanged:
					this.Populate();
					break;
				case EInfoChangedReason.AttachmentsModified:
				default:
					this.Repopulate();
					break;
			}

			this._filter.InfoChangedEvent += new InfoChanged(this.Filter_InfoChangedEvent);
		}

		/// <summary>
		/// The attachment the open context menu acts on. Opening sets it from the hot-tracked node
		/// and ItemClicked reads it; it is null when opening was cancelled.
		/// </summary>
		DCDocumentAttachment _contextMenuAttachment = null;
        /// <summary>
        /// The menu opens only over an attachment node and is cancelled anywhere else. If the
        /// hovered node is not already the only selection, the selection is reduced to it, so menu
        /// actions and SelectedDocumentAttachments refer to the same attachment.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
			_contextMenuAttachment = null;
            if (this.ultraTree1.HotTrackingNode == null || !(this.ultraTree1.HotTrackingNode.Tag is DCDocumentAttachment))
            {
                e.Cancel = true;
                return;
            }
            if (!this.ultraTree1.HotTrackingNode.Selected || ultraTree1.SelectedNodes.Count != 1)
            {
                this.ultraTree1.SelectedNodes.Clear();
                this.ultraTree1.HotTrackingNode.Selected = true;
                
            }

            _contextMenuAttachment = (DCDocumentAttachment)this.ultraTree1.HotTrackingNode.Tag;
            // Deletion is offered according to the attachment's CanBeDeleted.
            this.deleteDocumentToolStripMenuItem.Enabled = _contextMenuAttachment.CanBeDeleted;

            List<DCDocumentAttachment> selectedAttachments = this.SelectedDocumentAttachments;
            // Index 0 is always the hovered attachment here, because the block above made it the
            // only selected node.
            IDocumentAttachmentEntity rootEntity = this.GetRootEntityFromAttachment(selectedAttachments[0]);
            // An attachment that is signed, cannot be signed, or whose entity key compares as 1
            // against the root entity's key only offers viewing signatures. That item is enabled
            // only for locked documents that are not consent forms.
            if (_contextMenuAttachment.IsSigned || 
                !_contextMenuAttachment.CanBeSigned ||
                (_contextMenuAttachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 1) ) //You don't have right access to sign
            {
                this.signDocumentToolStripMenuItem.Text = "View &Signatures...";

                if (_contextMenuAttachment is EConsentAttachment)
                {
                    this.signDocumentToolStripMenuItem.Enabled = false;
                }
                else
                {
                    this.signDocumentToolStripMenuItem.Enabled = this._contextMenuAttachment.Document.IsLocked;
                }
            }
            else
            {
                // In this branch the attachment is unsigned and CanBeSigned is true, so the item
                // ends up enabled.
                this.signDocumentToolStripMenuItem.Text = "&Sign Document...";
                // Unsigned and SM can sign it
                if (_contextMenuAttachment.CanBeSigned)
                {
                    this.signDocumentToolStripMenuItem.Enabled = true;
                }
                else
                {
                    this.signDocumentToolStripMenuItem.Enabled = false;
                }
            }

            // EConsentAttachment
            if (_contextMenuAttachment is EConsentAttachment)
            {
                this.modifyDocumentAttachmentsToolStripMenuItem.Enabled = false;
                this.signDocumentToolStripMenuItem.Enabled = false;
                this.editDocumentInformationToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.modifyDocumentAttachmentsToolStripMenuItem.Enabled = true;
                this.editDocumentInformationToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Root entity above the first selected node. It is null with no selection or when the root
        /// tag is not an entity.
        /// </summary>
        public IDocumentAttachmentEntity ActiveEntity
        {
            get
            {
                if (this.ultraTree1.SelectedNodes.Count > 0)
                {
                    return this.ultraTree1.SelectedNodes[0].RootNode.Tag as IDocumentAttachmentEntity;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Each item's Tag string, set in InitializeComponent, selects the action, so these case
        /// labels must match those Tag values.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            contextMenuStrip1.Close();
            if (_contextMenuAttachment != null)
            {
                string action = (string)e.ClickedItem.Tag;
                switch (action)
                {
                    case "DocInfo":
                        // After OK the attachment is located again by entity, category and key and
                        // reselected, since its node may have been rebuilt.
                        if (DocumentInfoForm.Launch(_contextMenuAttachment, this._filter.Manager) == DialogResult.OK)
                        {
                            this.SelectAttachment(_contextMenuAttachment);
                        }
                        break;
                    case "ModAttachments":
                        ModifyAttachmentForm.Launch(_contextMenuAttachment.Document, this._filter.Manager);
                        break;
                    case "Sign":
                        // all sign operations need to happen under the root entity
                        if (_contextMenuAttachment.IsSigned || 
                            ((!_contextMenuAttachment.CanBeSigned) && _contextMenuAttachment.Document.IsLocked))
                        {
                            // Singed documents can just be viewed
                            ViewSignaturesForm.Launch(_contextMenuAttachment.Document);
                        }
                        else
                        {
                            SignForm.Launch(_contextMenuAttachment);
                        }
                        break;
                    case "DeleteAttachment":
                        // DeleteDocuments repeats the signed check and returns without deleting
                        // when any selected attachment is signed.
                        if (_contextMenuAttachment.IsSigned)
                        {
                            MessageBox.Show("This document has been signed and may not be deleted.");
                        }
                        this.DeleteDocuments();
                        break;
                    case "Print":
                        // Prints the current selection, which Opening has reduced to the hovered
                        // attachment.
                        Printer.PrintSelectedDocuments(this._filter, this.SelectedDocumentAttachments);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the "DocCenterTree" report over the root node collection wrapped in
        /// DCTreeReportData.
        /// </summary>
        public void PrintTree()
        {
            ReportGenerator engine = new ReportGenerator();
            DCTreeReportData data = new DCTreeReportData(this.ultraTree1.Nodes);
            engine.RunReport("DocCenterTree", "", data);
        }

        private void DCSettingsManager_DCSettingsChangedEvent(EDCSettingChangedItem changedItem)
        {
            // The value is a flag set. Only the display sort order flag causes a re-sort, which
            // lets Compare apply the new DateSortOrder.
            if ((changedItem & EDCSettingChangedItem.DisplaySortOrderChanged) != 0)
            {
                this.ultraTree1.RefreshSort(2);
            }
        }
        #endregion

        /// <summary>
        /// Builds the list of selected unsigned attachments and, as a side effect, deselects the
        /// signed ones.
        /// </summary>
        List<DCDocumentAttachment> SelectedUnlockedDocumentAttachments
        {
            get
            {
                List<DCDocumentAttachment> atts = new List<DCDocumentAttachment>();
                foreach (UltraTreeNode node in ultraTree1.SelectedNodes.All)
                {
                    if (node.Tag is DCDocumentAttachment)
                    {
                        if (!((node.Tag as DCDocumentAttachment)).IsSigned) //You can't drag a signed attachment
                        {
                            atts.Add(node.Tag as DCDocumentAttachment);
                        }
                        else
                        {
                            node.Selected = false;
                        }
                    }
                }
                return atts;
            }
        }

        /// <summary>
        /// Performs the same deselection of signed attachments without building a list.
        /// </summary>
        private void DeselectNondragableItem()
        {
            foreach (UltraTreeNode node in ultraTree1.SelectedNodes.All)
            {
                if (node.Tag is DCDocumentAttachment && ((node.Tag as DCDocumentAttachment)).IsSigned) //You can't drag a signed attachment
                {
                    node.Selected = false;
                }
            }
        }

        /// <summary>
        /// Starts a Move drag carrying the unsigned attachments as a List of DCDocumentAttachment,
        /// the type that DragOver and DragDrop look for. Nothing starts when none remain or when
        /// the first one is a consent form.
        /// </summary>
        void OnSelectionDragStart(object sender, EventArgs e)
        {
            List<DCDocumentAttachment> movableAtts = this.SelectedUnlockedDocumentAttachments;
            if (movableAtts.Count > 0 && !(movableAtts[0] is EConsentAttachment))
            {
                this.DeselectNondragableItem();
                this.ultraTree1.DoDragDrop(movableAtts, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Accepts two payloads. One is an OLVDataObject whose ModelObjects are cast to attachments
        /// one by one, so any other model type throws. The other is the typed list placed by
        /// OnSelectionDragStart.
        /// </summary>
        private List<DCDocumentAttachment> GetAttachmentsFromDropSource(System.Windows.Forms.DragEventArgs e)
        {
            List<DCDocumentAttachment> moveMe = null;
            if (e.Data is OLVDataObject)
            {
                moveMe = new List<DCDocumentAttachment>();
                foreach (DCDocumentAttachment att in (e.Data as OLVDataObject).ModelObjects)
                {
                    moveMe.Add(att);
                }
            }
            else
            {
                moveMe = (List<DCDocumentAttachment>)e.Data.GetData(typeof(List<DCDocumentAttachment>));
            }
            return moveMe;
        }

        /// <summary>
        /// Sets the drop effect for the hovered node. Unfiled attachments may be linked onto a
        /// single-attachment document or moved elsewhere. Filed attachments may only be moved to
        /// another non-reserved category of the same root entity. Dropped files are accepted as
        /// Copy only under the format rules below.
        /// </summary>
        private void ultraTree1_DragOver(object sender, DragEventArgs e)
        {

            System.Drawing.Point pt = ultraTree1.PointToClient(new System.Drawing.Point(e.X, e.Y));
            //Get Destination Node
            UltraTreeNode destinationNode = ultraTree1.GetNodeFromPoint(pt);
            if (destinationNode != null)
            {
                if (e.Data.GetDataPresent(typeof(List<DCDocumentAttachment>)) || e.Data is OLVDataObject )
                {
                    
                    List<DCDocumentAttachment> moveMe = GetAttachmentsFromDropSource(e);
                    // Whether the payload is unfiled is decided by the first attachment alone.
                    if (moveMe.Count > 0 && moveMe[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Unfiled)
                    {
                        // you can only move unfiled documents to other documents, not regular ones.
                        if (destinationNode.Tag is DCDocumentAttachment && !(destinationNode.Tag is EConsentAttachment))
                        {
                            DCDocument destination = (destinationNode.Tag as DCDocumentAttachment).Document;
                            // Link requires the destination document to be unlocked and valid, the
                            // source to allow Link, the destination to have exactly one
                            // attachment, and its DocumentFormat to equal that of the first
                            // dragged document.
                            if (!destination.IsLocked && 
                                destination.IsValid && 
                                (e.AllowedEffect & DragDropEffects.Link) != 0 &&
                                destination.Attachments.Length == 1 &&
                                destination.DocumentFormat == moveMe[0].Document.DocumentFormat)
                            {
                                e.Effect = DragDropEffects.Link;
                            }
                            else
                            {
                                e.Effect = DragDropEffects.None;
                            }
                        }
                        else
                        {
                            // files that are dragged can be sent to new locations
                            e.Effect = DragDropEffects.Move;
                        }
                    }
                    else // we don't have an unfiled document
                    {
                        // figure out the entity where the documents we are dragging come from.
                        IDocumentAttachmentEntity sourceEntity = (IDocumentAttachmentEntity)destinationNode.RootNode.Tag;
                        // Over an entity node destCat stays null and the effect is left as it was.
                        DCDocumentCategory destCat = null;
                        if (destinationNode.Tag is DCDocumentCategory)
                        {
                            destCat = (DCDocumentCategory)destinationNode.Tag;
                        }
                        else if (destinationNode.Tag is DCDocumentAttachment)
                        {
                            destCat = (DCDocumentCategory)destinationNode.Parent.Tag;
                        }

                        // Move is offered when at least one dragged attachment belongs to the
                        // destination's root entity and sits in a different category. Example:
                        // dragging from "X-Rays" to "Letters" under the same patient gives Move,
                        // while dropping back onto "X-Rays" gives None.
                        if (sender == ultraTree1 && destCat != null)
                        {
                            if (!destCat.IsReservedCategory)
                            {
                                foreach (var att in moveMe)
                                {
                                    if (att.Entity.AttachmentKey.CompareTo(sourceEntity.AttachmentKey) == 0 && att.Document.Category.Key != destCat.Key)
                                    {
                                        e.Effect = DragDropEffects.Move;
                                        return;
                                    }
                                }
                            }
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }
                }
                else if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList()) 
                {
                    StringCollection fileList = ((DataObject)e.Data).GetFileDropList();
                    if(fileList.Count > 0)
                    {
                        // The first file decides which rule applies.
                        EDocumentFormat type = FromFileCapture.GetDocumentFormat(fileList[0]);
                        if(type == EDocumentFormat.Undefined)
                        {
                            // When the first file's format is Undefined, Copy stands only if every
                            // file is Undefined. Example: two files where the second has a defined
                            // format give None.
                            e.Effect = DragDropEffects.Copy;
                            //This filter allows us to be sure we have valid docs before we commit to importing
                            foreach(string fName in fileList)
                            {
                                type = FromFileCapture.GetDocumentFormat(fName);
                                if(type != EDocumentFormat.Undefined)
                                    e.Effect = DragDropEffects.None;
                            }
                        }
                        else if (type >= EDocumentFormat.Image && type <= EDocumentFormat.PDF)
						{
							//These formats only allow dropping 1 at a time...
							if (fileList.Count == 1)
							{
								e.Effect = DragDropEffects.Copy;
							}
						}
                    }
                }
            }
        }

        /// <summary>
        /// Applies a drop. For attachments it first sets each dragged document's category from the
        /// target, then merges or reassigns unfiled documents, or saves filed ones moved within the
        /// tree. Dropped files become new documents for the target's root entity through
        /// StandardAcqusitionManager.
        /// </summary>
        private void UltraTree_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (_filter != null) _filter.SuspendEvents();
            try
            {
                if (e.Data.GetDataPresent(typeof(List<DCDocumentAttachment>)) || e.Data is OLVDataObject)
                {
                    System.Drawing.Point pt = ultraTree1.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    //Get Destination Node
                    UltraTreeNode node = ultraTree1.GetNodeFromPoint(pt);
                    if (node != null)
                    {
                        List<DCDocumentAttachment> moveMe = GetAttachmentsFromDropSource(e);
                        IDocumentAttachmentEntity sourceEntity = (IDocumentAttachmentEntity)node.RootNode.Tag;

                        // The category is changed on the in-memory documents before any database
                        // call. A category node or the parent of an attachment node supplies it;
                        // otherwise a document without a category gets the manager's
                        // FirstSelectableCategory.
                        foreach (DCDocumentAttachment att in moveMe)
                        {
                            if (node.Tag is DCDocumentCategory)
                            {
                                att.Document.Category = (DCDocumentCategory)node.Tag;
                            }
                            else if (node.Tag is DCDocumentAttachment)
                            {
                                att.Document.Category = (DCDocumentCategory)node.Parent.Tag;
                            }
                            else if(att.Document.Category == null)
							{
								att.Document.Category = _filter.Manager.FirstSelectableCategory;
							}

                        }
                        if (moveMe.Count > 0 && moveMe[0].DocumentAttachmentKey.Type == EAttachmentEntityType.Unfiled)
                        {
                            List<DCDocument> documents = new List<DCDocument>();
                            foreach (DCDocumentAttachment att in moveMe)
                            {
                                documents.Add(att.Document);
                            }
                            // Link can only be the effect when DragOver judged the hovered
                            // attachment's document a valid merge target.
                            if (e.Effect == DragDropEffects.Link)
                            {
                                // SuccessWithMessage means the documents were combined but not
                                // every unfiled source could be removed.
                                DBOpResult result = (node.Tag as DCDocumentAttachment).Document.MergeDocuments(documents);
                                if (result.Result == EDBResult.SuccessWithMessage)
                                {
                                    MessageBox.Show("The unfiled document were combined but one or more of the unfiled documents could not be deleted",
                                        "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }

                                else if (result.Result != EDBResult.Success)
                                {
                                    MessageBox.Show("Unable to combine documents.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                foreach (DCDocumentAttachment att in moveMe)
                                {
                                    if (att.Entity.AttachmentKey.Type != EAttachmentEntityType.Unfiled)
                                    {
                                        Console.WriteLine("attachment is not unfiled, it may not be moved");
                                    }
                                    else
                                    {
                                        // Reassigns the unfiled attachment to the drop target's
                                        // root entity and category. A document left with no
                                        // description, or with the placeholder
                                        // "Temporary-Document-Description", then opens
                                        // DocumentInfoForm, and cancelling that form calls Unfile
                                        // on it.
                                        DBOpResult result = att.RassignUnfiledDocument(sourceEntity, att.Document.Category);
                                        if (result.Result == EDBResult.Success || result.Result == EDBResult.SuccessWithMessage)
                                        {
                                            DCDocument doc = att.Document;
                                            if (String.IsNullOrEmpty(doc.Description) || doc.Description == "Temporary-Document-Description")
                                            {
                                                if (DocumentInfoForm.Launch(att, this._filter.Manager) == DialogResult.Cancel)
                                                {
                                                    doc.Unfile();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (sender == ultraTree1)
                        {
                            // Persists the category change for attachments of the destination's
                            // root entity whose documents are not locked.
                            foreach (var att in moveMe)
                            {
                                if (att.Entity.AttachmentKey.CompareTo(sourceEntity.AttachmentKey) == 0 && !att.Document.IsLocked)
                                {
                                    att.Document.DbUpdate();
                                }
                            }
                        }

                    }
                }
                else if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList())
                {
                    System.Drawing.Point pt = ultraTree1.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    //Get Destination Node
                    UltraTreeNode node = ultraTree1.GetNodeFromPoint(pt);
                    if (node != null)
                    {
                        // New documents are created for the entity at the root of the node under
                        // the cursor.
                        IDocumentAttachmentEntity entity = (IDocumentAttachmentEntity)node.RootNode.Tag;
                        List<CapturedDocument> docs = new List<CapturedDocument>();
                        foreach (string str in ((DataObject)e.Data).GetFileDropList())
                        {
                            // Each dropped path is wrapped with its detected format and marked as
                            // a file pointer rather than as loaded data.
                            docs.Add(new CapturedDocument(str, FromFileCapture.GetDocumentFormat(str), ECapturedObjectDataFormat.DocumentFormatIsAFilePointer));
                        }
                        if (docs.Count > 0)
                        {
                            StandardAcqusitionManager manager = new StandardAcqusitionManager(null);
                            if (manager.CreateNewDocuments("Drag Drop Operation", docs, entity, this._filter.Manager) == EDocumentAcquisitionResult.Failure)
                            {
                                MessageBox.Show("Error creating attachment", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining work, shows one generic message and is logged.
                // Filter events are resumed below in every case.
                MessageBox.Show("Error one or more items could not be changed");
                Console.WriteLine("Drag drop operation failed in the documenttree: " + ex.Message);
            }
            // resume the filter events.
            _filter.ResumeEvents();
        }

        /// <summary>
        /// The single attachment selected at the end of the last AfterSelect or Repopulate. It is
        /// null after an empty, multiple or non-attachment selection.
        /// </summary>
        DCDocumentAttachment _prevouslySelectedAttachment = null;
        /// <summary>
        /// Unless the tree is repopulating, raises one of two events and then records the single
        /// selected attachment for the next comparison. Example: when the selection passes from
        /// attachment A to A again, as after Repopulate, the keys match and
        /// SelectedAttachmentRefreshedEvent fires; passing to B fires SelectionChangedEvent.
        /// </summary>
        void UltraTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            if (!this._rePopulating)
            {
                if (_prevouslySelectedAttachment != null && this.SelectedAttachmentRefreshedEvent != null
                    && ultraTree1.SelectedNodes.Count == 1 && ultraTree1.SelectedNodes[0].Tag is DCDocumentAttachment
                    && (ultraTree1.SelectedNodes[0].Tag as DCDocumentAttachment).AttachmentKey == _prevouslySelectedAttachment.AttachmentKey)
                {
                    this.SelectedAttachmentRefreshedEvent(this, new EventArgs());
                }
                else if (this.SelectionChangedEvent != null)
                {
                    this.SelectionChangedEvent(this, new EventArgs());
                }
            }
            // Recorded even while repopulating, so the comparison stays current.
            if (this.ultraTree1.SelectedNodes.Count == 1 && this.ultraTree1.SelectedNodes[0].Tag is DCDocumentAttachment)
            {
                _prevouslySelectedAttachment = this.ultraTree1.SelectedNodes[0].Tag as DCDocumentAttachment;
            }
            else
            {
                _prevouslySelectedAttachment = null;
            }
        }

        /// <summary>
        /// Sorts attachment siblings by reference date and every other node by text, ignoring case.
        /// It is only asked to compare siblings, so when x is an attachment y is assumed to be one
        /// too.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            int sortBy = 0;
            UltraTreeNode xNode = (UltraTreeNode)x;
            UltraTreeNode yNode = (UltraTreeNode)y;
            //just sort attachments by date, alpha sort doc centers and category nodes.

            if (xNode.Tag is DCDocumentAttachment)
            {
                DCDocumentAttachment xAtt = xNode.Tag as DCDocumentAttachment;
                DCDocumentAttachment yAtt = yNode.Tag as DCDocumentAttachment;
                // y is compared with x, so newer dates sort first. Example: x older than y gives 1
                // and x goes after y.
                sortBy = DateTime.Compare(((DCDocumentAttachment)yNode.Tag).Document.ReferenceDate, ((DCDocumentAttachment)xNode.Tag).Document.ReferenceDate);
                if (sortBy == 0)
                {
                    // With equal dates, attachments of different entity types fall back to text
                    // order. Attachments of the same type stay equal at 0.
                    if (xAtt.DocumentAttachmentKey.Type != yAtt.DocumentAttachmentKey.Type)
                    {
                        sortBy = String.Compare(xNode.Text, yNode.Text, true);
                    }
                }

                // A Descending DateSortOrder negates the result, so the earlier example gives -1
                // and the older document goes first.
                if (DCSettingsManager.DateSortOrder == System.Windows.Forms.SortOrder.Descending)
                {
                    sortBy *= -1;
                }
            }
            else
            {
                // Entity and category nodes are ordered alphabetically, ignoring case.
                sortBy = String.Compare(xNode.Text, yNode.Text, true);
            }
            return sortBy;
        }

        /// <summary>
        /// Does nothing without DocCenterDelete permission, and refuses when any selected
        /// attachment is signed. A single attachment is confirmed by a plain prompt or a two-option
        /// RadioMessageBox, depending on whether it belongs to the root entity and whether its
        /// document has other attachments. Several attachments must share one entity and each have
        /// single-attachment documents. On OK, each document not being edited is deleted and the
        /// root entity node is reselected.
        /// </summary>
        public void DeleteDocuments()
        {
            if (Rallato.Shared.Legacy.Password.CheckRights(Rallato.Common.Security.EPermission.DocCenterDelete))
            {
                try
                {

                    RadioMessageBox rmb = null;
                    List<DCDocumentAttachment> selectedAttaches = this.SelectedDocumentAttachments;
                    // The root entity is the tree root above the first selected attachment. The
                    // prompts compare against it to warn that a deletion may affect other
                    // patients.
                    IDocumentAttachmentEntity root = this.GetRootEntityFromAttachment(selectedAttaches[0]);
                    DialogResult retVal = DialogResult.Abort;
                    bool deleteAllAttaches = false;

                    // The signed check covers the whole selection before any prompt.
                    foreach (DCDocumentAttachment att in selectedAttaches)
                    {
                        if (att.IsSigned)
                        {
                            if (selectedAttaches.Count == 1)
                            {
                                MessageBox.Show("The selected document has been signed and may not be deleted.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show("One or more of the selected documents have been signed and may not be deleted.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            return;
                        }
                    }

                    // show whatever the message box is going to show
                    if (selectedAttaches.Count == 0)
                    {
                        return;
                    }
                    else if (selectedAttaches.Count == 1)
                    {
                        
                        // A document counts as being edited when PageFileIsLocked(true) and
                        // ZedFileExists are both true.
                        if (selectedAttaches[0].Document.PageFileIsLocked(true) && selectedAttaches[0].Document.ZedFileExists())
                        {
                            MessageBox.Show("The document may not be deleted, it is being edited at this time.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        DCDocumentAttachment toDelete = selectedAttaches[0];
                        // A consent form is deleted right after Yes. retVal stays Abort, so the
                        // final delete loop is skipped, but ItemDeletedEvent is still raised.
                        if (toDelete is EConsentAttachment)
                        {
                            if (MessageBox.Show("Are you sure you wish to delete the selected  consent form?",
                                "Pelnero Document Center", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                toDelete.DbDelete();
                            }

                        }
                        else if (toDelete.Entity.AttachmentKey.CompareTo(root.AttachmentKey) == 0)
                        {
                            // An attachment on the root entity whose document has no other
                            // attachments gets a simple OK or Cancel prompt.
                            if (toDelete.Document.Attachments.Length == 1)
                            {
                                retVal = MessageBox.Show("DELETE Document?", "Pelnero Document Center", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                            }
                            else //more than one Attachment
                            {
                                // Fig 10
                                if (root.AttachmentKey.Type == EAttachmentEntityType.DentalCarrier)
                                {
                                    rmb = new RadioMessageBox();
                                    rmb.TextboxString = GetStringForRadio(DeleteType.Fig10, ControlType.Text, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                    rmb.RadioOneString = GetStringForRadio(DeleteType.Fig10, ControlType.RB1, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                    rmb.RadioTwoString = GetStringForRadio(DeleteType.Fig10, ControlType.RB2, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                    rmb.MessageBoxIcon = MessageBoxIcon.Exclamation;
                                }
                                // Fig 14
                                else
                                {
                                    rmb = new RadioMessageBox();
                                    rmb.TextboxString = GetStringForRadio(DeleteType.Fig14, ControlType.Text, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                    rmb.RadioOneString = GetStringForRadio(DeleteType.Fig14, ControlType.RB1, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                    rmb.RadioTwoString = GetStringForRadio(DeleteType.Fig14, ControlType.RB2, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                    rmb.MessageBoxIcon = MessageBoxIcon.Exclamation;
                                }
                                if (rmb != null) retVal = rmb.ShowDialog();
                                if (retVal != DialogResult.OK) return;
                                // ButtonSelected 1 sets deleteAllAttaches, so the delete loop
                                // later removes every attachment of the document instead of only
                                // the selected one.
                                if (rmb.ButtonSelected == 1) deleteAllAttaches = true;
                            }
                        }
                        else
                        {
                            // Here the attachment belongs to a different entity than the root. A
                            // document with several attachments gets the Fig12 radio box, and a
                            // single one gets a plain warning.
                            if (toDelete.Document.Attachments.Length > 1)
                            {
                                // Fig 12
                                rmb = new RadioMessageBox();
                                rmb.TextboxString = GetStringForRadio(DeleteType.Fig12, ControlType.Text, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                rmb.RadioOneString = GetStringForRadio(DeleteType.Fig12, ControlType.RB1, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                rmb.RadioTwoString = GetStringForRadio(DeleteType.Fig12, ControlType.RB2, toDelete.Entity, toDelete.DocumentAttachmentKey.Type);
                                rmb.MessageBoxIcon = MessageBoxIcon.Exclamation;
                            }
                            else //Fig 11
                            {
                                String attachmentType = toDelete.Entity.AttachmentKey.Type.ToString();
                                // The entity type name is inserted twice. Example: a type of
                                // Employer reads "attached to the patient's Employer ... other
                                // patients with the same Employer".
                                retVal = MessageBox.Show(String.Format("You have selected a document that is attached to the patient's\r\n{0}. Deleting this document may affect other\r\npatients with the same {0}.  Delete Document?",  attachmentType),
                                    "Pelnero Document Center", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                            }
                            if (rmb != null) retVal = rmb.ShowDialog();
                            if (retVal != DialogResult.OK) return;
                            if (rmb != null && rmb.ButtonSelected == 1) deleteAllAttaches = true;
                        }
                    }
                    else //more than one document.. figure 17
                    {
                        // Several attachments are deleted together only when all share the first
                        // one's entity key and every document has exactly one attachment.
                        bool differentRoot = false;
                        IDocumentAttachmentEntity compareMe = selectedAttaches[0].Entity;
                        string attachmentText;
                        string entityType = string.Empty;
                        foreach (var att in selectedAttaches)
                        {
                            if (!att.Entity.AttachmentKey.Equals(compareMe.AttachmentKey))//all docs must be the same root entity
                            {
                                MessageBox.Show("The selected documents are not all attached to the same entity and must be deleted individually.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            else
                            {
                                entityType = att.Entity.AttachmentKey.Type.ToString();
                                if (att.Document.Attachments.Length != 1) // Do not allow multiple attachments for this method
                                {
                                    MessageBox.Show("One or more of the selected documents have more than one attachment and must be deleted individually.", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                        }
                        //figure out if the attahcments could affect another patient.
                        foreach (DCDocumentAttachment att in selectedAttaches)
                        {
                            // If any attachment is not on the root entity, the wording warns about
                            // other patients and uses the entity type from the last attachment
                            // checked.
                            if (att.Entity.AttachmentKey.CompareTo(root.AttachmentKey) != 0)
                            {
                                differentRoot = true;
                                break;
                            }
                        }
                        if (differentRoot)
                        {
                            attachmentText = String.Format("You have selected documents that are attached to the\r\npatient's {0}. Deleting these documents\r\nmay affect other patients with the same {0}.\r\nDelete ALL Documents?", entityType);
                        }
                        else
                        {
                            attachmentText = "Delete ALL selected Documents?";
                        }
                        retVal = MessageBox.Show(attachmentText, "Pelnero Document Center", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    }
                    if (retVal == DialogResult.OK)
                    {
                        // The root node is captured before deleting, so the entity can be
                        // reselected afterwards.
                        UltraTreeNode rootNode = ultraTree1.SelectedNodes[0].RootNode;
                        
                        foreach (var att in selectedAttaches)
                        {
                            //Make sure someone isnt editing the doc before we delete it
                            if (!att.Document.PageFileIsLocked(true) || !att.Document.ZedFileExists())
                            {
                                if (deleteAllAttaches)
                                {
                                    // Deletes every attachment of the document. The first failure
                                    // shows an error, refreshes the filter and stops the whole
                                    // operation.
                                    foreach (DCDocumentAttachment att2 in att.Document.Attachments)
                                    {
                                        DBOpResult result = att2.DbDelete();
                                        if (result.Result != EDBResult.Success && result.Result != EDBResult.SuccessWithMessage)
                                        {
                                            MessageBox.Show("Error trying to remove related attachments", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            this._filter.Refresh();
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    DBOpResult result = att.DbDelete();
                                    if ((result.Result != EDBResult.Success) && 
                                        (result.Result != EDBResult.SuccessWithMessage))
                                    {
                                        // A validation error carrying text shows that text; any
                                        // other failure shows a generic message. Either way the
                                        // filter is refreshed and the loop stops.
                                        if ((result.Result == EDBResult.ValidationError) &&
                                            (!String.IsNullOrEmpty(result.AdditionalInfoText)))
                                        {
                                            MessageBox.Show(result.AdditionalInfoText,
                                                "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else
                                        {
                                            MessageBox.Show("Error trying to remove attachments", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        this._filter.Refresh();
                                        return;
                                    }
                                }
                            }
                        }

                        this.ultraTree1.Focus();
                        // The entity node is looked up again in the current root nodes by Tag
                        // reference rather than reused directly.
                        foreach(UltraTreeNode node in ultraTree1.Nodes)
                        {
                            if (node.Tag == rootNode.Tag)
                            {
                                node.Selected = true;
                                break;
                            }
                        }
                    }
                    // in anyway something was deleted, we nee to notify the document center so it can clear the
                    // viewer
                    Rallato.Shared.Legacy.LegacyFuncs.RefreshLegacyToolbar(Rallato.Common.EPelneroModule.DocumentCenter);
                    if (this.ItemDeletedEvent != null)
                    {
                        this.ItemDeletedEvent(this, EventArgs.Empty);
                    }
                }
			    catch (Exception ex)
			    {
				    Console.WriteLine("Exception in Deleting Documents: " + ex.ToString());
			    }
            }
        }

        /// <summary>
        /// Returns one of three texts for a RadioMessageBox: the message, option one or option two.
        /// By default the message says the document has other attachments and option two deletes it
        /// for all attachments. Fig10 puts the entity's Name_TitleBar into option one, and Fig14
        /// puts the type name there. Fig12 also replaces the message with a warning about other
        /// patients. Example: Fig14 with RB1 and type Employer gives "Delete the document for the
        /// current Employer only."
        /// </summary>
        private string GetStringForRadio(DeleteType rmbtype, ControlType control , IDocumentAttachmentEntity entity, EAttachmentEntityType type)
        {
            string retStr = "This document has other attachments.";
            string opt1Str =string.Empty;
            string opt2Str ="Delete the document for ALL attachments.";
            String retVal = String.Empty;

            // figure out which one we need to change
            switch (rmbtype)
            {
                //Radio one string
                case DeleteType.Fig10:
                    opt1Str = "Delete the document for " + entity.Name_TitleBar + " only.";
                    break;
                case DeleteType.Fig12:
                    retStr = "You have selected a document that is attached to the patient's " + type.ToString() + ", and this document has other attachments.  Deleting this document may affect other patients with the same " + type.ToString() + " and the other attachments for this document.";
                    opt1Str = "Delete the document for the current " + type.ToString() + " only.";
                    break;
                case DeleteType.Fig14:
                    opt1Str = "Delete the document for the current " + type.ToString() + " only.";
                    break;
            }

            switch (control)
            {
                case ControlType.Text:
                    retVal = retStr;
                    break;
                case ControlType.RB1:
                    retVal = opt1Str;
                    break;
                case ControlType.RB2:
                    retVal = opt2Str;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Finds, searching recursively, the node in Nodes that stands for an old node. The Tag
        /// type must match, and so must the keys along the path: an entity by ForiegnKey, a
        /// category by Key plus its parent entity's ForiegnKey, and an attachment by AttachmentKey
        /// plus its parent category Key plus its grandparent entity ForiegnKey.
        /// </summary>
        public UltraTreeNode GetNodeFromNode(TreeNodesCollection Nodes, UltraTreeNode node)
        {
            UltraTreeNode retVal = null;
            foreach (UltraTreeNode childNode in Nodes)
            {
                // The search descends only through nodes whose Tag type differs from the old
                // node's. Example: looking for a category skips the entity roots by type, recurses
                // into their children, and compares each category there.
                if (childNode.Tag.GetType() == node.Tag.GetType())
                {
                    
                    if (node.Tag is IDocumentAttachmentEntity)
                    {
                        if ((node.Tag as IDocumentAttachmentEntity).AttachmentKey.ForiegnKey == (childNode.Tag as IDocumentAttachmentEntity).AttachmentKey.ForiegnKey)
                        {
                            retVal = childNode;
                        }
                    }
                    else if (node.Tag is DCDocumentCategory)
                    {
                        if ((node.Tag as DCDocumentCategory).Key == (childNode.Tag as DCDocumentCategory).Key)
                        {
                            if ((node.Parent.Tag as IDocumentAttachmentEntity).AttachmentKey.ForiegnKey == (childNode.Parent.Tag as IDocumentAttachmentEntity).AttachmentKey.ForiegnKey)
                            {
                                retVal = childNode;
                            }
                        }
                    }
                    else if (node.Tag is DCDocumentAttachment)
                    {
                        if ((node.Tag as DCDocumentAttachment).AttachmentKey == (childNode.Tag as DCDocumentAttachment).AttachmentKey)
                        {
                            if ((node.Parent.Tag as DCDocumentCategory).Key == (childNode.Parent.Tag as DCDocumentCategory).Key)
                            {
                                if ((node.Parent.Parent.Tag as IDocumentAttachmentEntity).AttachmentKey.ForiegnKey == (childNode.Parent.Parent.Tag as IDocumentAttachmentEntity).AttachmentKey.ForiegnKey)
                                {
                                    retVal = childNode;
                                }
                            }
                        }
                    }
                    if (retVal != null)
                        return retVal;

                }
                else
                {
                    // Returns the first match found in this child's subtree.
                    retVal = GetNodeFromNode(childNode.Nodes,node);
                    if (retVal != null)
                        return retVal;
                }
            }
            // Null when nothing in the collection or below it corresponds.
            return retVal;
        }

        /// <summary>
        /// Copies Expanded and Selected from each old node that had either onto its counterpart in
        /// the rebuilt tree. Old nodes with neither flag, and nodes without a counterpart, are
        /// skipped.
        /// </summary>
        public void ReExpandNewTree(ArrayList deadNodes)
        {
            foreach (UltraTreeNode node in deadNodes)
            {
                if (node.Expanded || node.Selected)
                {
                    UltraTreeNode rNode = this.GetNodeFromNode(this.Nodes, node);
                    if(rNode != null)
                    {
                        rNode.Expanded = node.Expanded;
                        rNode.Selected = node.Selected;
                    }
                }
            }
        }

		#region iDisposable
		/// <summary>
		/// Calls made through an IDisposable reference, including a using statement, land here
		/// because of the explicit re-implementation. Setting DocumentFilter to null unsubscribes
		/// from the filter and clears the tree, and this path does not run Dispose(bool).
		/// </summary>
		void IDisposable.Dispose()
		{
			DocumentFilter = null;
		}
		#endregion

        /// <summary>
        /// Removes the static settings subscription made in the constructor and disposes the
        /// designer components when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DCSettingsManager.DCSettingsChangedEvent -= new DCSettingsManager.DCSettingChanged(DCSettingsManager_DCSettingsChangedEvent);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It wires AfterSelect, DragDrop, DragOver and the menu's Opening and
        /// ItemClicked handlers, and assigns the menu Tag strings that ItemClicked switches on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTreeControl));
            this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.editDocumentInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyDocumentAttachmentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTree1
            // 
            this.ultraTree1.AllowDrop = true;
            this.ultraTree1.ContextMenuStrip = this.contextMenuStrip1;
            this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTree1.FullRowSelect = true;
            this.ultraTree1.HideSelection = false;
            this.ultraTree1.LeftImagesSize = new System.Drawing.Size(22, 22);
            this.ultraTree1.Location = new System.Drawing.Point(0, 0);
            this.ultraTree1.Name = "ultraTree1";
            this.ultraTree1.RightImagesSize = new System.Drawing.Size(22, 22);
            this.ultraTree1.Size = new System.Drawing.Size(337, 402);
            this.ultraTree1.TabIndex = 0;
            this.ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.UltraTree_AfterSelect);
            this.ultraTree1.DragDrop += new System.Windows.Forms.DragEventHandler(this.UltraTree_DragDrop);
            this.ultraTree1.DragOver += new System.Windows.Forms.DragEventHandler(this.ultraTree1_DragOver);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editDocumentInformationToolStripMenuItem,
            this.modifyDocumentAttachmentsToolStripMenuItem,
            this.signDocumentToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteDocumentToolStripMenuItem,
            this.toolStripSeparator2,
            this.printDocumentToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(252, 126);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // editDocumentInformationToolStripMenuItem
            // 
            this.editDocumentInformationToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("editDocumentInformationToolStripMenuItem.Image")));
            this.editDocumentInformationToolStripMenuItem.Name = "editDocumentInformationToolStripMenuItem";
            this.editDocumentInformationToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.editDocumentInformationToolStripMenuItem.Tag = "DocInfo";
            this.editDocumentInformationToolStripMenuItem.Text = "Edit &Document Information...";
            // 
            // modifyDocumentAttachmentsToolStripMenuItem
            // 
            this.modifyDocumentAttachmentsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("modifyDocumentAttachmentsToolStripMenuItem.Image")));
            this.modifyDocumentAttachmentsToolStripMenuItem.Name = "modifyDocumentAttachmentsToolStripMenuItem";
            this.modifyDocumentAttachmentsToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.modifyDocumentAttachmentsToolStripMenuItem.Tag = "ModAttachments";
            this.modifyDocumentAttachmentsToolStripMenuItem.Text = "&Modify Document Attachments...";
            // 
            // signDocumentToolStripMenuItem
            // 
            this.signDocumentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("signDocumentToolStripMenuItem.Image")));
            this.signDocumentToolStripMenuItem.Name = "signDocumentToolStripMenuItem";
            this.signDocumentToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.signDocumentToolStripMenuItem.Tag = "Sign";
            this.signDocumentToolStripMenuItem.Text = "&Sign Document...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(248, 6);
            // 
            // deleteDocumentToolStripMenuItem
            // 
            this.deleteDocumentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteDocumentToolStripMenuItem.Image")));
            this.deleteDocumentToolStripMenuItem.Name = "deleteDocumentToolStripMenuItem";
            this.deleteDocumentToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.deleteDocumentToolStripMenuItem.Tag = "DeleteAttachment";
            this.deleteDocumentToolStripMenuItem.Text = "D&elete Document";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(248, 6);
            // 
            // printDocumentToolStripMenuItem
            // 
            this.printDocumentToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printDocumentToolStripMenuItem.Image")));
            this.printDocumentToolStripMenuItem.Name = "printDocumentToolStripMenuItem";
            this.printDocumentToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            this.printDocumentToolStripMenuItem.Tag = "Print";
            this.printDocumentToolStripMenuItem.Text = "Print Document...";
            // 
            // DocumentTreeControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraTree1);
            this.Name = "DocumentTreeControl";
            this.Size = new System.Drawing.Size(337, 402);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Selects which text GetStringForRadio returns: the message or one of the two radio
        /// options.
        /// </summary>
        private enum ControlType
        {
            Text = 0,
            RB1 = 1,
            RB2 = 2,
        }

        /// <summary>
        /// Selects the wording set: Fig10 for a dental carrier root, Fig14 for any other root, and
        /// Fig12 for an attachment on a non-root entity.
        /// </summary>
        private enum DeleteType
        {
            Fig10 = 0,
            Fig12 = 1,
            Fig14 = 2,
        }
	}
}
