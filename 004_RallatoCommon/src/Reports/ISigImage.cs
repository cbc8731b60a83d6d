using System;
using System.Collections.Generic;
using System.Drawing;

namespace Rallato.Common.Reports
{
    /// <summary>
    /// Overloadable image - we've added the feature to show multi page images
    /// </summary>
    public interface ISigImage
    {
        /// <summary>
        /// Single image fields sit beside lists for multipage data; the parallel lists are expected
        /// to be matched index by index.
        /// </summary>
        string SigDescription { get; }
        String SigNote { get; }
        ESignatureDataType SigDataType { get; }
        byte[] SigImage { get; }
        int SigImageHeight { get; }
        int SigImageWidth { get; }
        string SigName { get; }
        DateTime SigDate { get; }

        List<Image> ImageArray { get; } // we've added the feature to show multi page images
        List<DateTime> DateArray { get; } // for keeping track of date for echart multi page test runs
        List<String> FieldNameArray { get; } // for keeping track of multi names for QForms. 
        List<String> FieldValueArray { get; } // for keeping track of multi values for QForms.
    }
}
