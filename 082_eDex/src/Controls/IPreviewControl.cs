using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;

namespace eDex.Controls
{
    /// <summary>A preview asks that the record with that id, of that category, be opened in a tab.</summary>
    public delegate void RequestNewPreview(object DBID, ContactCategory cat);

    /// <summary>A control that shows one kind of directory entry in a tab of the eDex window.</summary>
    public interface IPreviewControl
    {
        event RequestNewPreview OnRequestNewPreview;

        void initPreview();

        /// <summary>True when the control shows this very entry.</summary>
        bool HasSelection(IRoloListDisplayable item);

        /// <summary>True when the control can show entries of this kind.</summary>
        bool isType(IRoloListDisplayable item);

        bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate);

        void ClearData();
    }
}
