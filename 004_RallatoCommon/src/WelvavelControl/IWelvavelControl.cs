/*
 * Contracts for previewing a control: where its class and assembly live, how to get the control
 * object, and how to feed data to a preview.
 */
using System.Windows.Forms;

namespace Rallato.Common.WelvavelControl
{
    public delegate void DataModifed(object info);

    public interface IWelvavelComppositeBaseControl
    {
        object GetWelvavelControl();
    }
    public interface IWelvavelPreviewable
    {
        string FullyQualifiedControlClassName { get; }
        string AssemblyName { get; }
        string AssemblyPath { get; }
    }
    public interface IWelvavelPreview
    {
        void SetData(object theData);
        object DirectRequest(string key, object inputInfo);
        DockStyle InitialDockStyle { get; }
        /// <summary>
        /// Raised through the DataModifed delegate, whose single object argument carries the change
        /// info.
        /// </summary>
        event DataModifed DataModifiedEvent;
    }
}
