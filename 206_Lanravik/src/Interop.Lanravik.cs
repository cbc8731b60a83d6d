/*
 * Bridges COM connection-point events to .NET delegates for the two macro events.
 * IApplicationEvents_EventProvider wraps an object cast to IConnectionPointContainer. The first
 * add_ call looks up the event connection point. Each add_ call creates a new
 * IApplicationEvents_SinkHelper, advises it to that connection point, stores the returned cookie
 * and the handler in it, and keeps it in a list. When the COM source raises an event, it calls the
 * sink method, which forwards to the stored delegate if one is set. A remove_ call unadvises the
 * first sink holding an equal handler and tears the connection point down once no sinks remain.
 */
namespace Lanravik
{
    #pragma warning disable 1591

    /// <summary>
    /// ClassInterfaceType.None means COM sees the sink only through the IApplicationEvents
    /// interface it implements, which is the interface the connection point calls. FHidden marks
    /// the type as hidden in the type library.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IApplicationEvents_SinkHelper : Lanravik.IApplicationEvents
    {
        
        /// <summary>
        /// The provider sets only one of the two delegates on each sink it creates, so the other
        /// event method on that sink does nothing.
        /// </summary>
        public IApplicationEvents_OleMacroRecordedEventEventHandler m_OleMacroRecordedEventDelegate;
        
        public IApplicationEvents_OleMacroDeletedEventEventHandler m_OleMacroDeletedEventDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise; the provider passes it back to Unadvise to
        /// disconnect exactly this sink.
        /// </summary>
        public int m_dwCookie;
        
        public void OleMacroRecordedEvent(int iActiveDocKeyID, object vActiveDocSaved, object pNewDocument)
        {
            // A sink advised for the deleted event still receives recorded-event calls from the
            // source and skips them here.
            if ((this.m_OleMacroRecordedEventDelegate != null))
            {
                this.m_OleMacroRecordedEventDelegate(iActiveDocKeyID, vActiveDocSaved, pNewDocument);
                return;
            }
        }
        
        public void OleMacroDeletedEvent(object pNewDocument)
        {
            if ((this.m_OleMacroDeletedEventDelegate != null))
            {
                this.m_OleMacroDeletedEventDelegate(pNewDocument);
                return;
            }
        }
        
        internal IApplicationEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OleMacroRecordedEventDelegate = null;
            this.m_OleMacroDeletedEventDelegate = null;
        }
    }

    internal sealed partial class IApplicationEvents_EventProvider : IApplicationEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Only Init reads this container, using it to find the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one entry per add_ call, so adding the same handler twice advises two sinks and
        /// the handler runs twice per event.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// This is null before the first add and again after the last sink is removed; add_ checks
        /// for null to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint oConnectionPoint = null;
            // Interface ID of the event interface whose connection point is requested.
            System.Guid eventGuid = new System.Guid(new byte[] {
                        6,
                        79,
                        227,
                        64,
                        138,
                        117,
                        20,
                        76,
                        128,
                        96,
                        240,
                        175,
                        208,
                        246,
                        91,
                        85});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventGuid, out oConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(oConnectionPoint));
            // Init runs only when no connection point is held, so starting a fresh sink list here
            // matches that state.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_OleMacroRecordedEvent(IApplicationEvents_OleMacroRecordedEventEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                Lanravik.IApplicationEvents_SinkHelper oSink = new Lanravik.IApplicationEvents_SinkHelper();
                int cookie = 0;
                // Advise connects the sink to the COM source; the out cookie identifies this
                // connection for Unadvise later.
                this.m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                oSink.m_OleMacroRecordedEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(oSink);
            }
        }
        
        public void remove_OleMacroRecordedEvent(IApplicationEvents_OleMacroRecordedEventEventHandler handler)
        {
            int iIndex;
            int iCount;
            Lanravik.IApplicationEvents_SinkHelper oTemp;
            lock (this)
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    iCount = this.m_aEventSinkHelpers.Count;
                    // iCount is read before the loop, and the loop stops right after RemoveAt, so
                    // shifted indices are never visited.
                    for (iIndex = 0; (iIndex < iCount); iIndex = (iIndex + 1))
                    {
                        oTemp = ((Lanravik.IApplicationEvents_SinkHelper)(this.m_aEventSinkHelpers[iIndex]));
                        // Delegate Equals compares target and method, so a new delegate built from
                        // the same method and instance matches the one that was added.
                        if (((oTemp.m_OleMacroRecordedEventDelegate != null) 
                                    && oTemp.m_OleMacroRecordedEventDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(iIndex);
                            this.m_ConnectionPoint.Unadvise(oTemp.m_dwCookie);
                            // iCount is the count before removal, so 1 means the list is now
                            // empty. For example, three sinks removed one at a time reach this
                            // with iCount 1 on the third call. The connection point is then
                            // released and both fields are nulled, so the next add_ runs Init
                            // again.
                            if ((iCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only the first matching sink is removed per call.
                            break;
                        }
                    }
                }
            }
        }
        
        public void add_OleMacroDeletedEvent(IApplicationEvents_OleMacroDeletedEventEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                Lanravik.IApplicationEvents_SinkHelper oSink = new Lanravik.IApplicationEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                oSink.m_OleMacroDeletedEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(oSink);
            }
        }
        
        public void remove_OleMacroDeletedEvent(IApplicationEvents_OleMacroDeletedEventEventHandler handler)
        {
            int iIndex;
            int iCount;
            Lanravik.IApplicationEvents_SinkHelper oTemp;
            lock (this)
            {
                // The list is null when nothing was added or everything was removed; removing is
                // then a no-op.
                if ((this.m_aEventSinkHelpers != null))
                {
                    iCount = this.m_aEventSinkHelpers.Count;
                    for (iIndex = 0; (iIndex < iCount); iIndex = (iIndex + 1))
                    {
                        oTemp = ((Lanravik.IApplicationEvents_SinkHelper)(this.m_aEventSinkHelpers[iIndex]));
                        if (((oTemp.m_OleMacroDeletedEventDelegate != null) 
                                    && oTemp.m_OleMacroDeletedEventDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(iIndex);
                            this.m_ConnectionPoint.Unadvise(oTemp.m_dwCookie);
                            if ((iCount == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The constructor only stores the container, and no COM connection is made until the first
        /// add_. The cast throws InvalidCastException if punk does not support
        /// IConnectionPointContainer.
        /// </summary>
        public IApplicationEvents_EventProvider(object punk)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(punk));
        }
        
        /// <summary>
        /// Runs the finalizer's cleanup and then suppresses the finalizer, so that cleanup runs
        /// once, through Dispose only.
        /// </summary>
        public void Dispose()
        {
            this.Unadvise();
            System.GC.SuppressFinalize(this);
        }
    }
    #pragma warning restore 1591
}
