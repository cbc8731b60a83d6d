/*
 * An owner-drawn list box that shows the row at the current index expanded (MaxSize tall) and
 * every other row collapsed (MinSize tall). Selection changes from code, mouse clicks and arrow
 * keys all go through SetSelected(int, bool). It records the previous and current index, makes
 * both rows be measured again, sets SelectedIndex, scrolls the current row toward the middle, and
 * raises ListItemClick. The image lists are stored in static members of ExtendedListBoxItem, so
 * all items share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Rallato.Common.eDexEntities;

namespace ExtendedListBoxControl
{
    #region ExtendedListBoxControl
    public class ExtendedListBoxControl : ListBox
    {
        #region Constructor
        public ExtendedListBoxControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OwnerDrawVariable makes the ListBox call OnMeasureItem for each row, which is what lets
        /// rows have different heights.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DrawMode = DrawMode.OwnerDrawVariable;

            Bitmap backBuffer = new Bitmap(this.Size.Width, this.Size.Height);
            this.DrawToBitmap(backBuffer, new Rectangle(this.Location, this.Size));

            this.DoubleBuffered = true;
            this.SetStyle(
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint,
                true);
            this.ResumeLayout(false);
        }
        #endregion

        #region Events
        public delegate void ListItemClickEventHandler(object sender, XLBIEventArgs e);
        public event ListItemClickEventHandler ListItemClick;

        #endregion
        
        #region Public Properties

        private ImageList _largeImgs;
        /// <summary>
        /// The setter writes a static member on ExtendedListBoxItem, so the last list assigned by
        /// any instance of this control is the one items use.
        /// </summary>
        public ImageList LargeImageList
        {
            get { return _largeImgs; }
            set 
            { 
                _largeImgs = value;
                ExtendedListBoxItem.LargeImageList = _largeImgs; 
            }
        }

        private ImageList _smallImgs;
        public ImageList SmallImageList
        {
            get { return _smallImgs; }
            set 
            { 
                _smallImgs = value;
                ExtendedListBoxItem.SmallImageList = _smallImgs; 
            }
        }

        /// <summary>
        /// The expanded row, or -1 for none; it is kept apart from the base SelectedIndex and
        /// drives drawing and measuring.
        /// </summary>
        private int _previousIndex = -1;
        private int _currentIndex = -1;
        /// <summary>
        /// True only while SetSelected swaps indices; SelectedItem returns null during that window.
        /// </summary>
        private bool changingselection;
        #endregion

        #region Public Methods

        /// <summary>
        /// Selects selectMe by reference, and falls back to row 0 if it is not found; with empty
        /// data nothing is selected because IsValidIndex rejects 0.
        /// </summary>
        public void SetDataSource(List<IRoloListDisplayable> data, IRoloListDisplayable selectMe)
        {
            this.Items.Clear();

            List<ExtendedListBoxItem> _items = new List<ExtendedListBoxItem>();
            foreach( IRoloListDisplayable entry in data )
            {
               _items.Add( new ExtendedListBoxItem(entry) );
            }
            this.Items.AddRange(_items.ToArray());
            SetSelected(selectMe);
            if (this.SelectedIndex == -1)
                SetSelected(0, true);
        }
        public List<IRoloListDisplayable> GetDataSource()
        {
         List<IRoloListDisplayable> retobj = new List<IRoloListDisplayable>();

         foreach( ExtendedListBoxItem item in this.Items )
         {
            retobj.Add( item.DataValue );
         }

         return retobj;
        }
        #endregion
        public void GotoLeteredItem(char letter)
        {
            GotoStringItem(letter.ToString());
        }
        /// <summary>
        /// Selects the first row whose name, compared case-insensitively over min(typed length,
        /// name length) characters, sorts at or after the typed text. For example, "sm" against
        /// "Adams" then "Smith" compares "Ad" (less), then "Sm" (equal), so Smith is chosen. Null
        /// or empty names are skipped, an empty string matches the first named row, and if nothing
        /// matches the selection is left as it was.
        /// </summary>
        public void GotoStringItem(string value)
        {
            string item = value.TrimEnd();
            int len = item.Length;

         foreach( ExtendedListBoxItem obj in this.Items)
         {
                if (obj.DataValue.Name != "" && obj.DataValue.Name != null)
                {
                    int tmp = len < obj.DataValue.Name.Length ? len : obj.DataValue.Name.Length;

                    if( String.Compare(obj.DataValue.Name,0,item,0,tmp,true) >= 0 )
                    {   
                        SetSelected(this.Items.IndexOf(obj),true);
                        centerIndex();
                        return;
                    }
                }
         }
        }

        /// <summary>
        /// Reads the row at _currentIndex rather than the base selection, and yields null when
        /// there is none or the index is past the end.
        /// </summary>
        public IRoloListDisplayable SelectedItem
        {
            get
            {
                IRoloListDisplayable retobj = null;
                try
                {
                    if (_currentIndex != -1 && !changingselection)
                    {
                        if(this.Items.Count>_currentIndex)
                            retobj = ((ExtendedListBoxItem)(this.Items[_currentIndex])).DataValue;
                    }
                }
                catch(Exception ex)
                {
                    Console.WriteLine("ExtListBox exception handled: " + ex.Message);
                }
                return retobj;
            }
        }

        public void SetSelected(int index, bool highlight)
        {
            if (!IsValidIndex(index)) return;

            changingselection = true;
            // Both indices are updated before the rows are reinserted, so the new measurement
            // gives the new row MaxSize and the old row MinSize.
            _previousIndex = _currentIndex;
            _currentIndex = index;

            this.InvalidateItem(_previousIndex);
            this.InvalidateItem(_currentIndex);
            changingselection = false;

            // Set after the reinsertions, because removing and re-adding rows can disturb the base
            // selection.
            this.SelectedIndex = _currentIndex;

            centerIndex();

            //Call our delegate.
            if( ListItemClick != null )
                ListItemClick(this, new XLBIEventArgs(SelectedItem,true));
        }
        /// <summary>
        /// Matches by reference, since an interface cannot overload ==; if no row holds obj,
        /// nothing changes.
        /// </summary>
        public void SetSelected(IRoloListDisplayable obj)
        {
         int retval = -1;
            foreach( ExtendedListBoxItem item in this.Items )
            {
               if( item.DataValue == obj )
               {
                  retval = this.Items.IndexOf(item);
                  break;
               }
            }
            if( retval != -1)
                SetSelected(retval, true);
        }
        public bool IsValidIndex(int index)
        {
            if ((index < this.Items.Count) && (index > -1))
                return true;
            return false; 
        }
        public void AddItem(IRoloListDisplayable addMe)
        {
            this.Items.Add( new ExtendedListBoxItem(addMe) );
        }
        #region PrivateMethods
        /// <summary>
        /// Removing and reinserting the same item at the same index makes the ListBox measure and
        /// draw it again. Any failure, such as an index past the end, is ignored.
        /// </summary>
        private void InvalidateItem(int index)
        {
            try
            {
                if(index == -1) return;

                ExtendedListBoxItem item = (ExtendedListBoxItem)this.Items[index];
                this.Items.RemoveAt(index);
                this.Items.Insert(index, item);
            }
            catch 
            {
                //Take no action.
            }

        }

        #region Base class overrides
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The ListBox can ask to draw index -1, for instance when the list is empty.
            if (e.Index < 0 || e.Index >= this.Items.Count) return;

            ExtendedListBoxItem item = (ExtendedListBoxItem)this.Items[e.Index];

            base.OnDrawItem(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (e.Index == this._currentIndex)
                item.DrawExpanded(e);
            else
                item.DrawCollapsed(e);

        }
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            e.ItemWidth = this.Width;

            if (e.Index < 0 || e.Index >= this.Items.Count) return;

            // A lone item with no selection is treated as current, so it is measured expanded.
            if (this.Items.Count == 1 && this.SelectedIndex == -1)
                _currentIndex = 0;
            ExtendedListBoxItem item = (ExtendedListBoxItem)this.Items[e.Index];

            if (e.Index == _currentIndex)
                e.ItemHeight = item.MaxSize;
            else
                e.ItemHeight = item.MinSize;

        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The base handler has already moved SelectedIndex to the clicked row; this expands
            // that row and raises the event.
            this.SetSelected(this.SelectedIndex, true);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.Up)
            {
                // A step past either end fails IsValidIndex and is ignored, though the key is
                // still marked handled.
                int next = this.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
                if (IsValidIndex(next))
                    this.SetSelected(next, true);
                e.Handled = true;
            }
        }
        #endregion

        #region Centering the Active Index in the Listbox
        private int visibleCount = 0;
        public void centerIndex()
                    {
            determineVisibleCount();
            // Puts the current row about half a screen below the top. For example, with current 10
            // and visibleCount 8, the top becomes 10 - (8-4)/2 = 8. The result is clamped to
            // 0..Count-1.
            int topidx = _currentIndex - (visibleCount - 4) / 2;
            if (topidx < 0) topidx = 0;
            if (topidx >= this.Items.Count) topidx = this.Items.Count - 1;
            this.TopIndex = topidx;
        }
        /// <summary>
        /// Adds up row heights from TopIndex until they reach the control's height. The selected
        /// row counts at MaxSize and the others at MinSize, and the row that crosses the bottom
        /// edge is included in the count.
        /// </summary>
        public void determineVisibleCount()
        {
            visibleCount = 0;
            int curpos = this.Location.Y;
            int lastpos = curpos + this.Size.Height;
            for (int topidx = this.TopIndex; topidx < this.Items.Count; topidx++)
            {
                ExtendedListBoxItem item = (ExtendedListBoxItem)this.Items[topidx];
                if (topidx == this.SelectedIndex)
                    curpos += item.MaxSize;
                else
                    curpos += item.MinSize;
                visibleCount++;
                if (curpos >= lastpos) break;
            }
        }
        #endregion
        #endregion
    }
    #endregion

    #region XLBIEventArgs
    /// <summary>
    /// Payload of ListItemClick; SetSelected is the only raiser shown and always passes true for
    /// ctrlHit.
    /// </summary>
    public class XLBIEventArgs : EventArgs
    {
        public IRoloListDisplayable entry;
        public bool ctrlHit;
        public XLBIEventArgs() { }
        public XLBIEventArgs(IRoloListDisplayable obj, bool hit)
        {
            entry = obj;
            ctrlHit = hit;
        }
    }
    #endregion
}
