/*
 * Calls a delegate that takes a device name and a document list, using Control.Invoke when the
 * delegate's target is a control that needs it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    internal static class CrossInvoker
    {
        internal static void CrossInvoke(this Delegate delgt, string deviceName, List<CapturedDocument> documents)
        {
            if (delgt.Target is Control && ((Control)delgt.Target).InvokeRequired)
            {
                ((Control)delgt.Target).Invoke(delgt, new object[] { deviceName, documents });
            }
            else
            {
                // Otherwise the method runs on the calling thread through reflection.
                delgt.Method.Invoke(delgt.Target, new object[] { deviceName, documents });
            }
        }

    }
}
