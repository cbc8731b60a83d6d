using Rallato.Common.eDexEntities;
using eDex.DataRecords;

namespace eDex.Controls
{
    /// <summary>The preview of a staff member or provider: name, phones and address.</summary>
    public class StaffInfoControl : ContactPreviewBase, IPreviewControl
    {
        private IRoloListDisplayable _data;

        public event RequestNewPreview OnRequestNewPreview;

        public void initPreview()
        {
        }

        public bool HasSelection(IRoloListDisplayable item)
        {
            return isType(item) && _data != null && item.GetType() == _data.GetType() && (string)item.DBID == (string)_data.DBID;
        }

        public bool isType(IRoloListDisplayable item)
        {
            return item is PelneroStaff || item is PelneroProvider;
        }

        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {
            if (HasSelection(dataItem) && !forceupdate)
                return true;
            if (!isType(dataItem))
                return false;
            if (dataItem is PelneroStaff staff)
                staff.Load((string)dataItem.DBID);
            else
                ((PelneroProvider)dataItem).Load((string)dataItem.DBID);
            ClearData();
            _data = dataItem;
            ShowContact(_data);
            return true;
        }

        public void ClearData()
        {
            ClearContact();
            _data = null;
        }
    }
}
