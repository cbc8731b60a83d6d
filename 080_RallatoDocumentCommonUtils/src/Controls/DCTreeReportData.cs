/*
 * Wraps a tree node collection so report code can receive it through IDocCenterTreeReport, which
 * hands it back only as an object via TreeNodes.
 */
using Infragistics.Win.UltraWinTree;
using Rallato.Common.Reports;


namespace Rallato.Document.CommonUtils.Controls
{
    internal class DCTreeReportData : IDocCenterTreeReport
    {
        private Infragistics.Win.UltraWinTree.TreeNodesCollection m_treeNodesCollection;
        public DCTreeReportData(Infragistics.Win.UltraWinTree.TreeNodesCollection treeNodes)
        {
            this.m_treeNodesCollection = treeNodes;            
        }

        public object TreeNodes
        {
            get
            {
                return this.m_treeNodesCollection;
            }
        }       
    }   
}
