/*
 * Holds one insertable merge item: either a plain field reference, or an IF field with a field
 * name, comparison, true and false texts and child items whose placeholders occur inside those
 * texts. LMCode builds these into a tree that the task pane walks recursively.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace WordAddIn1
{
    internal class MergeCode
    {
        private string _mergeFieldName = null;
        private string _replacementName = null;
        private bool _isConditional = false;
        private string _trueReplacement = null;
        private string _falseReplacement = null;
        /// <summary>
        /// Starts at the enum's default zero value until an if element sets a comparison.
        /// </summary>
        private WdMailMergeComparison _comparisonType = new WdMailMergeComparison();
        /// <summary>
        /// Only an initial capacity; the list grows past five children.
        /// </summary>
        private List<MergeCode> _mccArray = new List<MergeCode>(5);
        private int _arrayIndex = 0;

        public MergeCode()
        {
        }

        public MergeCode(string mfn, string rn, bool ic)
        {
            _mergeFieldName = mfn;
            _replacementName = rn;
            _isConditional = ic;
            _arrayIndex = 0;
        }
     
	    public string MergeFieldName
	    {
	        get {return _mergeFieldName;}
	        set {_mergeFieldName = value;}
	    }

        public string ReplacementName
        {
            get { return _replacementName; }
            set { _replacementName = value; }
        }

        public bool IsConditional
        {
            get {return _isConditional;}
            set {_isConditional = value;}
        }

        public string TrueReplacement
        {
            get { return _trueReplacement; }
            set { _trueReplacement = value; }
        }

        public string FalseReplacement
        {
            get { return _falseReplacement; }
            set { _falseReplacement = value; }
        }

        public WdMailMergeComparison ComparisonType
        {
            get {return _comparisonType;}
            set { _comparisonType = value;}
        }

        public List<MergeCode> MCCArray
        {
            get { return _mccArray; }
            set { _mccArray = value; }
        }

        public void GetMccArrayValue (int index, ref MergeCode mc)
        {
            // Returns a shallow copy: scalar fields are independent, but the copy shares the
            // original's child list.
            mc = (MergeCode)_mccArray[index].MemberwiseClone();
        }

        public void SetMccArrayValue (ref MergeCode mc)
        {
            _mccArray.Add(mc);
        }

        /// <summary>
        /// A counter callers advance alongside SetMccArrayValue; nothing in this class ties it to
        /// the list's count.
        /// </summary>
        public int ArrayIndex
        {
            get { return _arrayIndex; }
            set { _arrayIndex = value; }
        }
    }
}
