using System.Runtime.InteropServices;

namespace Lanravik
{
    // The coclass interfaces: each stands for its default interface and names the class that
    // `new` creates.

    [ComImport, Guid("64654312-C42E-4919-BA1B-7FB9A08A69C4"), CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication, IApplicationEvents_Event
    {
    }

    [ComImport, Guid("7CCEF10E-5AB0-4A43-BAFD-6B58A54848B3"), CoClass(typeof(CoreCtrlClass))]
    public interface CoreCtrl : ICoreCtrl
    {
    }

    [ComImport, Guid("6F643DDC-64FA-47D8-AE01-A283F940A51F"), CoClass(typeof(EnumCoreDataClass))]
    public interface EnumCoreData : IEnumCoreData
    {
    }

    [ComImport, Guid("9DD49DA4-A3DD-41A5-A586-8D4A598C38BD"), CoClass(typeof(FloaterCtrlClass))]
    public interface FloaterCtrl : IFloaterCtrl
    {
    }

    /// <summary>
    /// The events of IApplicationEvents as .NET events; the runtime hands subscriptions to
    /// IApplicationEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(IApplicationEvents), typeof(IApplicationEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IApplicationEvents_Event
    {
        event IApplicationEvents_OleMacroRecordedEventEventHandler OleMacroRecordedEvent;
        event IApplicationEvents_OleMacroDeletedEventEventHandler OleMacroDeletedEvent;
    }

    internal sealed partial class IApplicationEvents_EventProvider
    {
        ~IApplicationEvents_EventProvider()
        {
            Unadvise();
        }

        /// <summary>
        /// Ends every sink's subscription and releases the connection point.
        /// </summary>
        private void Unadvise()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint == null)
                        return;
                    foreach (IApplicationEvents_SinkHelper sink in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sink.m_dwCookie);
                    if (Marshal.IsComObject(m_ConnectionPoint))
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
                catch (System.Exception)
                {
                }
            }
        }

        event IApplicationEvents_OleMacroRecordedEventEventHandler IApplicationEvents_Event.OleMacroRecordedEvent
        {
            add { add_OleMacroRecordedEvent(value); }
            remove { remove_OleMacroRecordedEvent(value); }
        }

        event IApplicationEvents_OleMacroDeletedEventEventHandler IApplicationEvents_Event.OleMacroDeletedEvent
        {
            add { add_OleMacroDeletedEvent(value); }
            remove { remove_OleMacroDeletedEvent(value); }
        }
    }
}
