/*
 * Flattens a three-level tree of nodes into a dataset of linked tables. It writes one MainData row
 * with today's date, a Root row for each top node, a Level1 row for each child, and a
 * Level2/Level3 pair for each grandchild, where Level3 holds the attached document's note. Child
 * rows link to their parents through running ID counters, so rows must be added in tree order. The
 * print-setting properties read straight through to the gathered data.
 */
using System;
using System.Data;
using Infragistics.Win.UltraWinTree;
using Rallato.ReportBase;
using Rallato.POAssist.Documents;

namespace RptDocCenterTree
{
    class DocCenterTreeDataFormatter
    {
        /// <summary>
        /// Null until the first FormatData call, and used as the flag that stops a second fill.
        /// Later calls on the same instance do nothing.
        /// </summary>
        private DocCenterTreeDataSet m_treeDataSet;
        private System.Data.DataTable m_mainDataDataTable;
        private System.Data.DataTable m_rootDataTable;
        private System.Data.DataTable m_level1DataTable;
        private System.Data.DataTable m_level2DataTable;
        private System.Data.DataTable m_level3DataTable;

        /// <summary>
        /// Each counter starts at 1 and is raised before use, so the first Root and the first
        /// Level1 row both get ID 2. The counters are never reset.
        /// </summary>
        private int m_currentRootID;
        private int m_currentLevel1ID;
        private int m_currentLevel2ID;

        private TreeNodesCollection m_treeNodesCollection;
        private IGatheredData m_gatheredData;

        public DocCenterTreeDataFormatter()
        {
            m_treeDataSet = null;
            m_currentRootID = 1;
            m_currentLevel1ID = 1;
            m_currentLevel2ID = 1;
        }

        /// <summary>
        /// The table names must match the DocCenterTreeDataSet schema. Otherwise a lookup returns
        /// null and the first row add for that table fails.
        /// </summary>
        public void FormatData(object data)
        {
            if (m_treeDataSet == null)
            {
                m_gatheredData = (IGatheredData) data;
                m_treeNodesCollection = m_gatheredData.TreeNodes;
                m_treeDataSet = new DocCenterTreeDataSet();
                m_mainDataDataTable = m_treeDataSet.Tables["MainData"];
                m_rootDataTable = m_treeDataSet.Tables["Root"];
                m_level1DataTable = m_treeDataSet.Tables["level1"];
                m_level2DataTable = m_treeDataSet.Tables["level2"];
                m_level3DataTable = m_treeDataSet.Tables["level3"];


                FillDataSet();
            }
        } // end of FormatData

        public DocCenterTreeDataSet TreeDataSet
        {
            get { return m_treeDataSet; }
        }

        /// <summary>
        /// These pass-throughs throw NullReferenceException if read before FormatData, because
        /// m_gatheredData is still null.
        /// </summary>
        public int FromPage
        {
            get
            {
                return m_gatheredData.FromPage;
            }
        }

        public int ToPage
        {
            get
            {
                return m_gatheredData.ToPage;
            }
        }

        public int Copies
        {
            get
            {
                return m_gatheredData.Copies;
            }
        }

        public bool Collate
        {
            get
            {
                return m_gatheredData.Collate;
            }
        }

        public string PrinterSelected
        {
            get
            {
                return m_gatheredData.PrinterSelected;
            }
        }

        /// <summary>
        /// Example: a childless root A gives Root(A, RootID 2), then empty Level1 (RootID 2,
        /// Level1ID 2), Level2 (Level1ID 2, Level2ID 2) and Level3 (Level2ID 2) rows. Next, root B
        /// with child C and grandchild D gives Root(B, 3), Level1(C, RootID 3, ID 3), Level2(D,
        /// Level1ID 3, ID 3) and Level3(note, Level2ID 3).
        /// </summary>
        private void FillDataSet()
        {
            // With no nodes, not even the MainData row is written, so the dataset stays empty.
            if (m_treeNodesCollection != null)
            {
                String reportDate = Utilities.GetDateString(System.DateTime.Today);


                AddMainDataRow(reportDate);

                foreach (UltraTreeNode rootNode in m_treeNodesCollection)
                {
                    AddRootDataRow(rootNode.Text);
                    // Empty placeholder rows give a childless root one row at each level. A Level1
                    // node with no children gets no Level2 rows.
                    if (rootNode.Nodes.Count < 1)
                    {
                        AddLevel1DataRow("");
                        AddLevel2DataRow("");
                        AddLevel3DataRow("");
                    }
                    else
                    {
                        foreach (UltraTreeNode level1Node in rootNode.Nodes)
                        {
                            AddLevel1DataRow(level1Node.Text);
                            foreach (UltraTreeNode level2Node in level1Node.Nodes)
                            {
                                AddLevel2DataRow(level2Node.Text);
                                // The grandchild's Tag is read as a DCDocumentAttachment, and its
                                // note becomes the Level3 row paired with this Level2 row. Nodes
                                // deeper than this level are not visited.
                                AddLevel3DataRow((level2Node.Tag as DCDocumentAttachment).Document.Note);
                            }
                        }
                    }
                }
            }
        }

        private void AddMainDataRow(string date)
        {
            DataRow dataRow = m_mainDataDataTable.NewRow();
            dataRow["ReportDate"] = date;
            m_mainDataDataTable.Rows.Add(dataRow);
        }

        private void AddRootDataRow(string value)
        {
            DataRow dataRow = m_rootDataTable.NewRow();
            // The ID is raised before it is stored, so the child rows added next pick up this same
            // value as their RootID.
            m_currentRootID++;
            dataRow["Value"] = value;
            dataRow["RootID"] = m_currentRootID;
            m_rootDataTable.Rows.Add(dataRow);
        }

        private void AddLevel1DataRow(string value)
        {
            DataRow dataRow = m_level1DataTable.NewRow();
            m_currentLevel1ID++;
            dataRow["Level1Value"] = value;
            dataRow["RootID"] = m_currentRootID;
            dataRow["Level1ID"] = m_currentLevel1ID;

            m_level1DataTable.Rows.Add(dataRow);
        }

        private void AddLevel2DataRow(string value)
        {
            DataRow dataRow = m_level2DataTable.NewRow();
            m_currentLevel2ID++;
            dataRow["Level2Value"] = value;
            dataRow["Level1ID"] = m_currentLevel1ID;
            dataRow["Level2ID"] = m_currentLevel2ID;

            m_level2DataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Level3 rows have no ID of their own and attach only through the current Level2ID.
        /// </summary>
        private void AddLevel3DataRow(string value)
        {
            DataRow dataRow = m_level3DataTable.NewRow();
            dataRow["Level3Value"] = value;
            dataRow["Level2ID"] = m_currentLevel2ID;

            m_level3DataTable.Rows.Add(dataRow);
        }

    }
}
