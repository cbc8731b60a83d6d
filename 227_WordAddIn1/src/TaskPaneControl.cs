/*
 * Task pane listing merge-field definitions from an XML file in a tree and inserting the selected
 * one into the active Word document. On construction and on Reload it finds the file through a
 * registry value and rebuilds the tree. Category nodes are tagged with the string "category" and
 * field nodes with their LMCode. A complex definition is inserted by typing its placeholder
 * template at the selection, then replacing each <<name>> with a merge field or IF field,
 * recursing into IF fields whose branch texts hold further placeholders. The toolbar also expands
 * or collapses the tree and saves the document.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;

namespace WordAddIn1
{
    public partial class TaskPaneControl : UserControl
    {
        /// <summary>
        /// Appended directly to the registry executable path, so that value has to end with a path
        /// separator for the file to be found.
        /// </summary>
        private static string LMDefinitionFile = "LMF.xml";
        public TaskPaneControl()
        {
            InitializeComponent();

            // Fills the tree before the pane is shown; a failure is reported in a message box and
            // otherwise ignored. Insert stays disabled until a field node is selected.
            ParseLMDef();
            toolStrip1.Items["InsertTSB"].Enabled = false;
        }

        /// <summary>
        /// Reads PATH from the current-user key, falling back to the local-machine key only when
        /// the current-user key is absent, not when it merely lacks the value. The value is
        /// appended with a trailing line break, so callers trim it.
        /// </summary>
        private bool GetDatabasePath (StringBuilder dbPath)
        {
            bool retVal = false;
            // RALLATO_CurrentUser defaults to HKEY_LOCAL_MACHINE, 
            // if found in HKEY_CURRENT_USER, use that instead
            // RALLATO_CurrentUser = HKEY_CURRENT_USER\Software\Pelnero Dental Systems, Inc.\Pelnero\General
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General");
            if (regKey == null)
                regKey = Registry.LocalMachine.OpenSubKey("Software\\Pelnero Dental Systems, Inc.\\Pelnero\\General");
            if (regKey != null)
            {
                // get PATH value
                String value = (String)regKey.GetValue("PATH");
                if (retVal = (value != null))
                    dbPath.AppendLine(value);
            }
            return retVal;
        }

        /// <summary>
        /// Same lookup as GetDatabasePath for EXEPATH; both the definitions file and the save
        /// folder are derived from it.
        /// </summary>
        private bool GetDentExePath(StringBuilder exePath)
        {
            bool retVal = false;
            // RALLATO_CurrentUser defaults to HKEY_LOCAL_MACHINE, 
            // if found in HKEY_CURRENT_USER, use that instead
            // RALLATO_CurrentUser = HKEY_CURRENT_USER\Software\Pelnero Dental Systems, Inc.\Pelnero\General
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General");
            if (regKey == null)
                regKey = Registry.LocalMachine.OpenSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\General");

            if (regKey != null)
            {
                // get EXEPATH
                String value = (String)regKey.GetValue("EXEPATH");
                if (retVal = (value != null))
                    exePath.AppendLine(value);
            }

            return retVal;
        }

        /// <summary>
        /// Returns true also when the registry value is missing, leaving the tree as it was. Any
        /// exception while reading shows an error box and returns false, keeping whatever nodes
        /// were already added.
        /// </summary>
        private bool ParseLMDef()
        {
            XmlTextReader reader = null;
            StringBuilder sbPath = new StringBuilder();
            char[] charsToTrim = {'\r', '\n'};
            bool retVal = true;

            if (GetDentExePath (sbPath))
            {
                try
                {
                    // Trailing line breaks from AppendLine are removed before the file name is
                    // appended.
                    reader = new XmlTextReader(sbPath.ToString().TrimEnd(charsToTrim) + LMDefinitionFile);
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    reader.XmlResolver = null;
                    // Clearing first makes Reload replace the tree rather than add duplicates.
                    treeView1.Nodes.Clear();

                    while (reader.Read())
                    {
                        // Look for categories. Create main tree nodes for each of them.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "category")
                        {
                            TreeNode catNode = new TreeNode();
                            catNode.Text = reader.GetAttribute("displayName");
                            catNode.Tag = "category";
                            treeView1.Nodes.Add(catNode);

                            // Look for mergefields. Add children to each category based on the fields.
                            XmlReader innerReader = reader.ReadSubtree();
                            // The subtree reader stops at the category's end tag, so fields attach
                            // only to their own category.
                            while (innerReader.Read())
                            {
                                // Mergefield with simple type
                                if (innerReader.NodeType == XmlNodeType.Element && innerReader.Name == "mergeField")
                                {
                                    TreeNode mergeNode = new TreeNode();
                                    // A mergeField without a type attribute throws here and lands
                                    // in the catch below; any type other than simple, ignoring
                                    // case, is parsed as complex.
                                    if (innerReader.GetAttribute("type").ToLower().Equals("simple"))
                                    {
                                        LMCode lmcode = new LMCode(innerReader.GetAttribute("displayName"), innerReader.GetAttribute("mergeFieldName"), true);
                                        lmcode.FillTreeNode(ref mergeNode);
                                        catNode.Nodes.Add(mergeNode);
                                    }
                                    // Merge field with complex type
                                    else 
                                    {
                                        LMCode lmcode = new LMCode(innerReader.GetAttribute("displayName"), "", false);
                                        // Advances innerReader to this mergeField's end tag, so
                                        // the loop continues with the next sibling.
                                        lmcode.ParseComplexLMCode(innerReader);
                                        lmcode.FillTreeNode(ref mergeNode);
                                        catNode.Nodes.Add(mergeNode);                                       
                                    }
                                }
                            }
                        }
                    }                   
                    reader.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show ("Error loading Letter Merge Definitions file!", "ZenneVik");
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds mCode as a field at range (an IF field for the conditional items it is called
        /// with), then handles each child placeholder now inside a field code. A nested condition's
        /// placeholder is cut and a new IF field is inserted there recursively. A plain field is
        /// inserted at its selected placeholder, and then the placeholder text is cut. Errors are
        /// shown here and not rethrown, so the caller's loop goes on.
        /// </summary>
        private void ExtractMergeCode (ref Range range, ref MergeCode mCode)
        {
            // Convert the replacement name to a text to be searched.
            string tempFieldText = mCode.ReplacementName;
            object missingObject = Type.Missing;

            try
            {
                AddMergeField(ref range, ref mCode);

                for (int i = 0; i < mCode.MCCArray.Count; i++)
                {
                    MergeCode mc = mCode.MCCArray[i];
                    // Disregard the selected a new range if this is a conditional field.
                    if (mc.IsConditional)
                    {
                        range = null;
                        tempFieldText = mc.ReplacementName;
                        GetRange(ref range, ref tempFieldText, true, true);
                        ExtractMergeCode(ref range, ref mc);
                    }
                    else
                    {
                        tempFieldText = mc.ReplacementName;
                        GetRange(ref range, ref tempFieldText, true, false);
                        AddMergeField(ref range, ref mc);
                        GetRange(ref range, ref tempFieldText, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.Message, "ZenneVik");
            }
        }

        private void AddMergeField (ref Range range, ref MergeCode mCode)
        {
            object missingValue = Type.Missing;
            
            // Plain codes become a MERGEFIELD for their name. Conditional codes become an IF field
            // on that field using ComparisonType, with the field name also passed as the
            // comparison value and the two texts as results.
            if (!mCode.IsConditional)
                Globals.ThisAddIn.Application.ActiveDocument.MailMerge.Fields.Add(range, mCode.MergeFieldName);
            else
            {
                object compareTo = mCode.MergeFieldName;
                object trueText = mCode.TrueReplacement;
                object falseText = mCode.FalseReplacement;

                Globals.ThisAddIn.Application.ActiveDocument.MailMerge.Fields.AddIf(range, mCode.MergeFieldName, mCode.ComparisonType, ref compareTo, ref missingValue, ref trueText, ref missingValue, ref falseText);
            }
        }

        /// <summary>
        /// Leaves range on fText. With isMergeField, each document field's code is searched in
        /// turn, and the first match is selected and cut only when deleteSel is set. Otherwise the
        /// search runs from the current selection's range. If the document has no fields, range
        /// stays as the caller passed it.
        /// </summary>
        private void GetRange (ref Range range, ref string fText, bool isMergeField, bool deleteSel)
        {
            // Find the exact location where we want to insert the Merge Field in the form of Word Range.
            object textToFind = fText;
            object missingValue = Type.Missing;

            if (isMergeField)
            {
                foreach (Field docField in Globals.ThisAddIn.Application.ActiveDocument.Fields)
                {
                    range = docField.Code;

                    if (range.Find.Execute(ref textToFind, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, 
                                     ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue))
                    {
                        // A successful Find narrows range to the matched text before it is
                        // selected.
                        range.Select();

                        if (!deleteSel)
                            break;

                        range.Cut();
                        return;
                    }
                }
            }
            else
            {
                range = Globals.ThisAddIn.Application.Selection.Range;

                if (range.Find.Execute(ref textToFind, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                                 ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue))
                {
                    range.Select();

                    if (deleteSel)
                        range.Cut();
                }
            }     
        }

        /// <summary>
        /// A category node, whose Tag is a string, or an empty selection, fails here, and the
        /// exception's message is shown.
        /// </summary>
        private void InsertCode()
        {
            try
            {   
                // Get the selected tree node and create the corresponding merge field.
                LMCode lmCode = (LMCode)treeView1.SelectedNode.Tag;
                
                // If Merge Field type is "simple", insert the text as a merge field.  If the type is 
                // "complex", we need to tokenize the text and create multiple merge fields.
                if (lmCode.IsTypeSimple)
                {
                    // Get the selection range in the document.
                    Range range = Globals.ThisAddIn.Application.Selection.Range;
                    
                    // Insert the merge field at cursor position
                    Globals.ThisAddIn.Application.ActiveDocument.MailMerge.Fields.Add(range, lmCode.MergeFieldName);
                }
                else
                {
                    Range range = null;
                    // The whole template, placeholders included, is inserted after the selection;
                    // each placeholder is then found by searching from the selection.
                    Globals.ThisAddIn.Application.Selection.Range.InsertAfter(lmCode.MergeFieldName);
                    
                    // Convert the replacement name to a text to be searched.
                    for (int i = 0; i < lmCode.MCArray.Count; i++)
                    {
                        MergeCode mc = lmCode.MCArray[i];
                        
                        if (mc.IsConditional)
                        {
                            range = null;
                            string tempFieldText = mc.ReplacementName;
                            // The condition's placeholder is found and cut, and ExtractMergeCode
                            // builds the IF field there along with the fields inside its branches.
                            GetRange(ref range, ref tempFieldText, false, true);
                            ExtractMergeCode(ref range, ref mc);
                        }
                        else
                        {
                            range = null;
                            string tempFieldText = mc.ReplacementName;
                            // The placeholder is selected and the field added at it; the
                            // placeholder is then sought in field codes and the first match cut.
                            GetRange(ref range, ref tempFieldText, false, false);
                            AddMergeField(ref range, ref mc);
                            GetRange(ref range, ref tempFieldText, true, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.Message, "ZenneVik");
            }
        }

        private void InsertTSB_Click (object sender, EventArgs e)
        {
            InsertCode();
        }

        private void ExpandTSB_Click (object sender, EventArgs e)
        {
            treeView1.ExpandAll();
        }

        private void CollapseTSB_Click (object sender, EventArgs e)
        {
            treeView1.CollapseAll();
        }

        private void SaveTSB_Click(object sender, EventArgs e)
        {
            char[] charsToTrim = { '\r', '\n' };
            StringBuilder sbPath = new StringBuilder();
            
            GetDentExePath (sbPath);
            // Save folder is DOC under the executable path; without the registry value the path is
            // just DOC.
            string path = sbPath.ToString().Trim(charsToTrim) + "DOC";
            saveFileDialog1.InitialDirectory = path;
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.DefaultExt = ".docx";
            saveFileDialog1.Filter = "Word Document | *.docx | Word 97-2003 Document |*.doc";
            saveFileDialog1.OverwritePrompt = true;
            
            // A previous name inside this folder is shortened past the folder and its separator,
            // e.g. folder X\DOC and name X\DOC\a.docx give a.docx.
            if (saveFileDialog1.FileName.Contains(path))
                saveFileDialog1.FileName = saveFileDialog1.FileName.Substring(path.Length + 1);
            // The document is saved only if the user confirms, in saveFileDialog1_FileOk.
            saveFileDialog1.ShowDialog();
        }

        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            InsertCode();
        }

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            object missingObject = Type.Missing;
            object objPath = saveFileDialog1.FileName;
            // Every other SaveAs option is Type.Missing, so Word applies its defaults.
            Globals.ThisAddIn.Application.ActiveDocument.SaveAs (ref objPath, ref missingObject, ref missingObject, ref missingObject,
                                                                 ref missingObject, ref missingObject, ref missingObject, ref missingObject,
                                                                 ref missingObject, ref missingObject, ref missingObject, ref missingObject,
                                                                 ref missingObject, ref missingObject, ref missingObject, ref missingObject);
        }

        private void ReloadTSB_Click(object sender, EventArgs e)
        {
            ParseLMDef();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Insert is enabled only for nodes with a Tag other than the category marker, which
            // here means field nodes tagged with an LMCode.
            if (treeView1.SelectedNode.Tag == null || treeView1.SelectedNode.Tag.ToString().ToLower().Equals("category"))
                toolStrip1.Items["InsertTSB"].Enabled = false;
            else
                toolStrip1.Items["InsertTSB"].Enabled = true;
        }
    }
}
