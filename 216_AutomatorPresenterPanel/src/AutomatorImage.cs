/*
 * Pairs a bitmap with its acquisition date for the host that receives panel images.
 */
using System;
using System.Drawing;

namespace Automator.PresenterPanel {
    public class AutomatorImage {

        public DateTime AcquisitionDate;
        public Bitmap Image;

    }

}
