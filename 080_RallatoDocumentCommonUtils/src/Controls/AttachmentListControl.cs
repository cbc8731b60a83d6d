/*
 * Shows one document's attachments in a tree, grouped under one bold, expanded heading node per
 * entity type, and keeps the tree in step with a document manager. AttachToDocument moves the
 * subscription to the new manager and stores the manager and document. Populate then rebuilds the
 * whole tree, and each InfoChangedEvent from the manager rebuilds it again. Heading nodes carry
 * the entity type in Tag and attachment nodes carry the attachment itself, and the selection
 * properties and the Compare sorter tell the two apart by that Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using System.Collections;
using Rallato.Common.Attachments;
using Infragistics.Win.UltraWinTree;
using Rallato.POAssist;
using Rallato.Imaging.Filtering;
using Rallato.POAssist.Progress.Attachments;

namespace Rallato.Document.CommonUtils.Controls
{
    public partial class AttachmentListControl : UserControl, IComparer
    {
        /// <summary>
        /// Raised after each tree selection with the value of AttachmentSelected.
        /// </summary>
        public delegate void SelectionChanged(bool attachmentSelected);

        public event SelectionChanged SelectionChangedEvent;

        private DCDocument m_document;
        private DocumentManager m_manager;

        /// <summary>
        /// A selected heading returns false because its Tag is the entity type, and two or more
        /// selected nodes return false even when all are attachments.
        /// </summary>
        public bool AttachmentSelected
        {
            get
            {
                if (this.ultraTree1 != null && this.ultraTree1.SelectedNodes.Count == 1)
                {
                    foreach (UltraTreeNode node in this.ultraTree1.SelectedNodes)
                    {
                        if (node.Tag is DCDocumentAttachment)
                        {
                            return true;
                        }
                    }    
                }

                return false;
            }
        }

        /// <summary>
        /// Counts only the children of top-level heading nodes, which after Populate are the
        /// attachment nodes; an empty tree gives 0.
        /// </summary>
        public int AttachmentCount
        {
            get
            {
                int cnt = 0;
                foreach (UltraTreeNode EntityNode in this.ultraTree1.Nodes)
                {
                    cnt = cnt + EntityNode.Nodes.Count;
                }
                return cnt;
            }
        }

        public AttachmentListControl()
        {
            InitializeComponent();
            // With this control as comparer, headings sort by the numeric value of their entity
            // type and attachments within a heading sort by name, not by insertion order.
            this.ultraTree1.Override.SortComparer = this;
            this.ultraTree1.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
        }

        #region Manager -- Init / Listen / Unlisten

        /// <summary>
        /// Does nothing when no manager is stored; otherwise removes this control's handler so the
        /// old manager no longer triggers Populate.
        /// </summary>
        private void UnregisterManager()
        {
            if (m_manager != null)
            {
                m_manager.InfoChangedEvent -= new InfoChanged(DocumentManager_Changed);
            }
        }

        /// <summary>
        /// The old manager is unhooked before the new one is stored, so only one manager rebuilds
        /// the tree; man must be non-null because its event is subscribed directly.
        /// </summary>
        public void AttachToDocument(DocumentManager man, DCDocument document)
        {
            this.Nodes.Clear();

            this.UnregisterManager();
            man.InfoChangedEvent += new InfoChanged(DocumentManager_Changed);
            this.m_manager = man;
            this.m_document = document;

            this.Populate();
        }            
        #endregion

        #region Populate / Add

        private Infragistics.Win.UltraWinTree.TreeNodesCollection Nodes
        {
            get
            {
                if (this.ultraTree1 == null)
                {
                    return null;
                }
                return this.ultraTree1.Nodes;
            }
        }

        public void Populate()
        {
            this.Nodes.Clear();

            if (this.m_document != null)
            {
                foreach (DCDocumentAttachment attacher in this.m_document.Attachments)
                {
                    // ByReferral attachments are left out, so Populate never creates their
                    // heading.
                    if (attacher.DocumentAttachmentKey.Type != EAttachmentEntityType.ByReferral)
                    {
                        this.AddAttachmentNode(attacher);
                    }

                }
            }
        }

        /// <summary>
        /// Places the node under the heading for its entity type, creating that heading on first
        /// use, and marks signed attachments with the first image of imageList1.
        /// </summary>
        internal UltraTreeNode AddAttachmentNode(DCDocumentAttachment addme)
        {
            UltraTreeNode parent = this.FindParentNode(addme);
            UltraTreeNode node = new UltraTreeNode();            
            node.Text = addme.Entity.Name_AttachmentNode;
            node.Tag = addme;

            if (addme.IsSigned)
            {
                node.LeftImages.Add(this.imageList1.Images[0]);
            }
            
            parent.Nodes.Add(node);
            
            return node;
        }

        /// <summary>
        /// The heading text is both key and label, so all attachments of one type share one
        /// heading; unlisted types fall under Undefined.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTreeNode FindParentNode(DCDocumentAttachment whosMyDaddy)
        {
            string nodeKeyValue = string.Empty;           
            switch (whosMyDaddy.DocumentAttachmentKey.Type)
            {
                case EAttachmentEntityType.ByReferral:
                    nodeKeyValue = "Referred BY";
                    break;
                case EAttachmentEntityType.DentalCarrier:
                    nodeKeyValue = "Dental Plan";
                    break;
                case EAttachmentEntityType.Employer:
                    nodeKeyValue = "Employer";
                    break;
                case EAttachmentEntityType.MedicalCarrier:
                    nodeKeyValue = "Medical Plan";
                    break;
                case EAttachmentEntityType.Patient:
                    nodeKeyValue = "Patient";
                    break;
                case EAttachmentEntityType.Provider:
                    nodeKeyValue = "Provider/Staff";
                    break;
                case EAttachmentEntityType.ToReferral:
                    nodeKeyValue = "Referred TO";
                    break;
                default:
                    nodeKeyValue = "Undefined";
                    break;
            }

            if (Nodes.Exists(nodeKeyValue) == true)
            {                
                return Nodes[nodeKeyValue];
            }
            else
            {                
                UltraTreeNode addback = new UltraTreeNode(nodeKeyValue, nodeKeyValue);
                // Storing the entity type here lets Compare order headings and lets
                // AttachmentSelected reject heading selections.
                addback.Tag = whosMyDaddy.DocumentAttachmentKey.Type;
                addback.Override.NodeAppearance.ForeColor = Color.Navy;
                addback.Override.NodeAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                addback.Expanded = true;                
                Nodes.Add(addback);
                return addback;
            }
         
        }
        #endregion

        #region Attachment Manager Related Events

        /// <summary>
        /// Any reported change, whatever the changed object, rebuilds the whole tree from the
        /// stored document.
        /// </summary>
        private void DocumentManager_Changed(object changedObject, POAEventArgs e)
        {
            this.Populate();
        }

        #endregion

        #region Buttons

        // Selection Names --------                
        public DCDocumentAttachment[] SelectedAttachments
        {
            get
            {
                List<DCDocumentAttachment> attachList = new List<DCDocumentAttachment>();
                foreach (UltraTreeNode attacherNode in this.ultraTree1.SelectedNodes)
                {
                    // The as cast turns a selected heading into a null entry, so the array can
                    // hold nulls.
                    attachList.Add(attacherNode.Tag as DCDocumentAttachment);
                }
                return attachList.ToArray();
            }
        }
        #endregion        

        private void ultraTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            if (this.SelectionChangedEvent != null)
            {
                this.SelectionChangedEvent(this.AttachmentSelected);
            }
        }

        #region IComparer Members

        /// <summary>
        /// Only x's Tag picks the branch, which works because siblings here are all headings or all
        /// attachments. Attachment names compare case-insensitively, so "scan" sorts before "Xray";
        /// headings compare by enum value. Any other Tag gives 0.
        /// </summary>
        public int Compare(object x, object y)
        {
            if ((x as UltraTreeNode).Tag is DCDocumentAttachment)
            {
                return String.Compare((x as UltraTreeNode).Text, (y as UltraTreeNode).Text, true);

            }
            else if ((x as UltraTreeNode).Tag is EAttachmentEntityType)
            {
                int x2 = (int)(x as UltraTreeNode).Tag;
                int y2 = (int)(y as UltraTreeNode).Tag;
                if (x2 < y2)
                {
                    return -1;
                }
                else if (x2 == y2)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Afterwards the manager no longer calls Populate, and a later Populate only clears the
        /// tree because the document is null.
        /// </summary>
        public void CleanupReferences()
        {
            this.UnregisterManager();
            this.m_manager = null;
            this.m_document = null;
        }
    }
}
