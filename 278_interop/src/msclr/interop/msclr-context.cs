/*
 * Provides marshaling context types for the msclr.interop namespace. marshal_context keeps a list
 * of objects to release, and disposing it disposes each listed IDisposable in list order.
 * ConstCharContextNode hands its native pointer to Module1.eu from both its Dispose path and its
 * finalizer. Since Dispose suppresses finalization, a disposed node does not reach Module1.eu
 * again from its finalizer.
 */
using System;
using System.Collections.Generic;

namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }

    internal class ConstCharContextNode : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void DestroyNode()
        {
            Module1.eu(_ptr);
            // Keeps the node reachable until the call has returned, so the finalizer cannot run
            // while _ptr is still in use.
            GC.KeepAlive(this);
        }

        private unsafe void FinalizeNode()
        {
            Module1.eu(_ptr);
            GC.KeepAlive(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyNode();
            }
            else
            {
                FinalizeNode();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ConstCharContextNode()
        {
            Dispose(false);
        }
    }

    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void ReleaseCleanUpList()
        {
            // Entries that are not IDisposable are skipped.
            foreach (object item in _clean_up_list)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseCleanUpList();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class InternalMarshaler
        {
        }
    }
}
