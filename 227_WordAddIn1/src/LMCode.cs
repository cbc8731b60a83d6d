/*
 * Parses one merge-field definition from the XML definitions file into an object the task pane can
 * insert into Word. A simple definition only carries a Word merge field name. A complex one is
 * read from its child elements into a template string and a list of MergeCode objects. In the
 * template, each field or condition appears as a <<name>> placeholder, and the list holds one
 * entry per placeholder. ParseComplexLMCode hands each condition element to ParseConditionalCode,
 * which recurses for nested conditions and reads up to its own closing tag, so both methods
 * advance one shared forward-only reader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Word;

namespace WordAddIn1
{
    internal class LMCode
    {
        /// <summary>
        /// Position inside a condition element: before any branch, inside the if branch, inside the
        /// else branch, or between branches after one has closed.
        /// </summary>
        private enum ParseState {START, IF, ELSE, TRANS};

        private string _displayName = null;
        private string _replacementName = null;
	    private bool _isTypeSimple = false;
        /// <summary>
        /// Top-level merge codes of a complex definition, in the order their placeholders appear in
        /// the template.
        /// </summary>
        private List<MergeCode> _mcArray = new List<MergeCode>();
        private int _fieldReplaceCount = 0;
        private int fieldReplaceIndex = 0;
        private const string c_MergeFieldName = "[mergeFieldName]:";
        /// <summary>
        /// A field name is wrapped in these delimiters to form its placeholder, e.g. City becomes
        /// &lt;&lt;City&gt;&gt;; insertion later searches the document for exactly this text.
        /// </summary>
        private const string begFieldReplace = "<<";
        private const string endFieldReplace = ">>";

        public LMCode ()
        {
            ;
        }

        /// <summary>
        /// For simple codes replacementName is the Word merge field name; complex codes are created
        /// with an empty string that ParseComplexLMCode later replaces with the template.
        /// </summary>
        public LMCode (string dispName, string replacementName, bool isSimple)
        {
            _displayName = dispName;
            _replacementName = replacementName;
            _isTypeSimple = isSimple;
            _fieldReplaceCount = 0;
        }

        public string DisplayName
        {
            get {
                return _displayName;
            }
            set {
                _displayName = value;
            }
        }

        /// <summary>
        /// Holds a merge field name for simple codes, but the whole placeholder template for
        /// complex codes once parsed.
        /// </summary>
        public string MergeFieldName
        {
            get {
                return _replacementName; 
            }
            set { 
                _replacementName = value; 
            }
        }

	    public bool IsTypeSimple
	    {
	        get { return _isTypeSimple; }
	        set { _isTypeSimple = value; }
	    }

        public int FieldReplaceCount
        {
            get { return _fieldReplaceCount; }
            set { _fieldReplaceCount = value; }
        }

        public List<MergeCode> MCArray
        {
            get { return _mcArray; }
            set { _mcArray = value; }
        }

        public void FillTreeNode (ref TreeNode tn)
        {
            tn.Text = _displayName;
            // Tagging the node with this object lets the task pane recover the LMCode from the
            // selected tree node.
            tn.Tag = this;
        }

        /// <summary>
        /// Expects the reader on a mergeField start element and reads forward through its
        /// descendants. When the matching mergeField end tag is reached, it stores the assembled
        /// template as the replacement name and returns. If that end tag never comes, the loop ends
        /// with the reader and the replacement name is unchanged.
        /// </summary>
        public void ParseComplexLMCode (XmlReader innerXMLreader)
        {
            StringBuilder sbMergeFieldName = new StringBuilder();
            StringBuilder sbTemp = new StringBuilder();
            string tempValue;
            
            while (innerXMLreader.Read())
            {
                if (innerXMLreader.NodeType == XmlNodeType.Element)
                {
                    switch (innerXMLreader.Name)
                    {
                        case "combinedText":
                            tempValue = innerXMLreader.GetAttribute("value");

                            // A field reference becomes a placeholder plus a matching MergeCode; a
                            // value containing [newLine] becomes a line feed; anything else is
                            // copied as literal text.
                            if (tempValue.Contains (c_MergeFieldName))
                            {
                                // Skips past the first colon and keeps the rest: for
                                // [mergeFieldName]:City (length 21, prefix 17) the start is 17 and
                                // the length 4, giving City.
                                tempValue = tempValue.Substring (tempValue.IndexOf (':') + 1, tempValue.Length - c_MergeFieldName.Length);
                                // Create new Merge Code for this element.
                                MergeCode mCode = new MergeCode (tempValue, begFieldReplace + tempValue + endFieldReplace, false);
                                sbMergeFieldName.Append (mCode.ReplacementName);
                                _mcArray.Add (mCode);
                                ++fieldReplaceIndex;
                            }
                            else if (tempValue.Contains ("[newLine]"))
                                sbMergeFieldName.Append ("\n");
                            else
                                sbMergeFieldName.Append (tempValue);
                            break;                            
                        case "condition":
                            MergeCode mergeCode = new MergeCode();
                            // The nested parse consumes everything through this condition's
                            // closing tag, so this loop resumes after it.
                            ParseConditionalCode(ref innerXMLreader, ref mergeCode);
                            mergeCode.ReplacementName = begFieldReplace + mergeCode.MergeFieldName + endFieldReplace;
                            sbMergeFieldName.Append(mergeCode.ReplacementName);
                            _mcArray.Add(mergeCode);
                            ++fieldReplaceIndex;
                            break;
                        default: break;
                    }
                }
                else if (innerXMLreader.NodeType == XmlNodeType.EndElement)
                {
                    if (innerXMLreader.Name == "mergeField")
                    {
                        _replacementName = sbMergeFieldName.ToString();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Fills mergeCode from a condition element, with the reader just past its start tag. Text
        /// and placeholders collect in sbTemp, which is flushed to TrueReplacement at the if end
        /// tag and to FalseReplacement at the else end tag. Each referenced field or nested
        /// condition also becomes a child entry, so insertion can later replace its placeholder
        /// inside the IF field.
        /// </summary>
        public void ParseConditionalCode(ref XmlReader innerXMLreader, ref MergeCode mergeCode)
        {
            ParseState state = ParseState.START;
            string tempValue;
            StringBuilder sbTemp = new StringBuilder();
            
            mergeCode.IsConditional = true;

            while (innerXMLreader.Read())
            {
                if (innerXMLreader.NodeType == XmlNodeType.Element)
                {
                    switch (innerXMLreader.Name)
                    {
                        case "if":
                            // The named field's non-blank value selects the true branch; a
                            // condition without an if element keeps the default comparison and a
                            // null field name.
                            mergeCode.MergeFieldName = innerXMLreader.GetAttribute("mergeFieldValueExists");
                            mergeCode.ComparisonType = WdMailMergeComparison.wdMergeIfIsNotBlank;
                            state = ParseState.IF;
                            break;
                        case "else":
                            state = ParseState.ELSE;
                            break;
                        case "combinedText":
                            tempValue = innerXMLreader.GetAttribute("value");

                            if (tempValue.Contains(c_MergeFieldName))
                            {
                                tempValue = tempValue.Substring(tempValue.IndexOf(':') + 1, tempValue.Length - c_MergeFieldName.Length);
                                // Create new Merge Code for this element.
                                MergeCode mCode = new MergeCode(tempValue, begFieldReplace + tempValue + endFieldReplace, false);
                                sbTemp.Append(mCode.ReplacementName);
                                mergeCode.SetMccArrayValue (ref mCode);
                                // Here ArrayIndex is advanced with every child added, so it tracks
                                // the child count.
                                mergeCode.ArrayIndex++;
                            }
                            else if (tempValue.Contains("[newLine]"))
                                sbTemp.Append("\n");
                            else
                                sbTemp.Append(tempValue);

                            break;
                        case "condition":
                            MergeCode mcCode = new MergeCode();
                            ParseConditionalCode(ref innerXMLreader, ref mcCode);
                            mcCode.ReplacementName = begFieldReplace + mcCode.MergeFieldName + endFieldReplace;
                            // The nested placeholder enters branch text only inside an if or else
                            // branch, but the child is added to the list in every state.
                            switch (state)
                            {
                                case ParseState.START: break;
                                case ParseState.IF: sbTemp.Append(mcCode.ReplacementName); break;
                                case ParseState.ELSE: sbTemp.Append(mcCode.ReplacementName); break;
                                case ParseState.TRANS: break;
                                default: break;
                            }
                            mergeCode.SetMccArrayValue(ref mcCode);
                            mergeCode.ArrayIndex++;
                            break;
                        default: break;
                    }
                }
                else if (innerXMLreader.NodeType == XmlNodeType.EndElement)
                {
                    switch (innerXMLreader.Name)
                    {
                        case "if":
                            mergeCode.TrueReplacement = sbTemp.ToString();
                            sbTemp = new StringBuilder();
                            state = ParseState.TRANS;
                            break;
                        case "else":
                            mergeCode.FalseReplacement = sbTemp.ToString();
                            sbTemp = new StringBuilder();
                            state = ParseState.TRANS;
                            break;
                        case "condition":
                            // Missing branches become empty strings so AddIf receives text for
                            // both results.
                            if (mergeCode.TrueReplacement == null)
                                mergeCode.TrueReplacement = "";
                            if (mergeCode.FalseReplacement == null)
                                mergeCode.FalseReplacement = "";
                            return;
                        default:
                            break;
                    }
                }
            }
        }
    }           
} // End of WordAddIn1
