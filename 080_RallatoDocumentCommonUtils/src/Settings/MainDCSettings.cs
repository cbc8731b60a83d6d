/*
 * ZoomPreviewFactor holds a zoom mode, which is either a percent clamped to 10 to 500 or one of
 * several named modes, and converts it to and from text through ToString and Parse. DCZoomSettings
 * reads and writes zoom options under the "DocCenter" app settings through RegFuncs. Each getter
 * re-reads storage, and each setter writes only when the value differs from what is stored. Three
 * of the four setters then raise DisplayZoomChanged through DCSettingsManager.
 */
using System;
using Rallato.Document.CommonUtils;
using CurrPatient = Rallato.POAssist.Patient;
using System.Windows.Forms;
using Rallato.POAssist.Documents;
using CurrUserInfo = Rallato.Common.UserDefs.User;
using Persist;
using Rallato.Common;
using Rallato.Shared.Nondb;
using Rallato.Common.Documents;
using Rallato.Common.Security;
using Rallato.Common.UserDefs;
using Rallato.Document.CommonUtils.CaptureDevices;

namespace Rallato.Document.CommonUtils.Settings
{
    public class ZoomPreviewFactor
    {
        internal const string	DOC_NONE = "<None>";
        private const string	DOC_WIDTH = "Document Width";
        internal const string	DOC_WHOLE = "Whole Document";
        private const string	DOC_HEIGHT = "Document Height";
        public const int		MIN_PERCENT = 10;
        public const int		MAX_PERCENT = 500;
        ////////////////////////////////////////////////////////////////////////
        EZoomPreviewType		m_previewType;
        int						m_percent;
        /// <summary>
        /// The field starts as true. The public percent constructor leaves it that way, and the
        /// enum constructor sets it to false.
        /// </summary>
        bool					m_isTemp = true;
        ////////////////////////////////////////////////////////////////////
        //        C O N S T R U C T O R S
        public ZoomPreviewFactor(int percent)
        {
            // Clamped into range; for example, 5 becomes 10 and 800 becomes 500.
            percent = ForceIntoLegitmateRange(percent);
            m_percent = percent;
            m_previewType = EZoomPreviewType.Percent;
        }
        /// <summary>
        /// Unlike the public overload, this constructor stores the percent without clamping and
        /// sets the temporary flag explicitly.
        /// </summary>
        internal ZoomPreviewFactor(int percent, bool isTemp)
        {
            m_percent = percent;
            m_previewType = EZoomPreviewType.Percent;
            m_isTemp = isTemp;
        }
        /// <summary>
        /// The percent is left at 0 for these modes.
        /// </summary>
        public ZoomPreviewFactor(EZoomPreviewType edef)
        {
            m_isTemp = false;
            m_previewType = edef;
        }
        ////////////////////////////////////////////////////////////////////
        public EZoomPreviewType PreviewType
        {
            get => m_previewType;
            // Switching to any non-percent mode zeroes the percent. Switching back to Percent
            // leaves it at 0 until Percent is set again.
            set
            {
                if (value != m_previewType)
                {
                    m_previewType = value;
                    if (m_previewType != EZoomPreviewType.Percent)
                    {
                        m_percent = 0;
                    }
                }
            }
        }
        public int Percent
        {
            get => m_percent;
            // The value is ignored unless the mode is Percent, and otherwise clamped; for example,
            // setting 600 stores 500.
            set
            {
                if (value != m_percent && PreviewType == EZoomPreviewType.Percent)
                {
                    m_percent = ForceIntoLegitmateRange(value);
                }
            }
        }
        /// <summary>
        /// Does forceful loading between MIN_PERCENT and MAX_PERCENT.
        /// </summary>
        internal static int ForceIntoLegitmateRange(int inputValue)
        {
            if (inputValue < MIN_PERCENT)
                return MIN_PERCENT;
            if (inputValue > MAX_PERCENT)
                return MAX_PERCENT;
            return inputValue;
        }
        internal bool IsTemporary => m_isTemp;
        ////////////////////////////////////////////////////////////////////
        //          M E T H O D Z
        public bool Equals(ZoomPreviewFactor obj)
        {
            if (obj == null)
                return false;
            if (PreviewType == obj.PreviewType &&
                Percent == obj.Percent)
            {
                return true;
            }
            return false;
        }
        public override bool Equals(object obj)
        {
            if (obj is ZoomPreviewFactor)
            {
                return Equals((ZoomPreviewFactor)obj);
            }
            return false;
        }
        /// <summary>
        /// Two nulls compare equal through the reference check; a single null compares unequal.
        /// </summary>
        public static bool operator ==(ZoomPreviewFactor obj1, ZoomPreviewFactor obj2)
        {
            if (ReferenceEquals(obj1, obj2))
                return true;
            if (ReferenceEquals(obj1, null) || ReferenceEquals(obj2, null))
                return false;
            if (obj1.PreviewType == obj2.PreviewType &&
                obj1.Percent == obj2.Percent)
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(ZoomPreviewFactor obj1, ZoomPreviewFactor obj2)
        {
            return !(obj1 == obj2);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// A percent renders as, for example, "150%", and any unlisted mode renders as
        /// "&lt;None&gt;"; Parse reads these forms back.
        /// </summary>
        public override string ToString()
        {
            switch (PreviewType)
            {
                case EZoomPreviewType.None:				return DOC_NONE;
                case EZoomPreviewType.DocumentWidth:	return DOC_WIDTH;
                case EZoomPreviewType.Percent:			return string.Format("{0}%", Percent);
                case EZoomPreviewType.WholeDocument:	return DOC_WHOLE;
                case EZoomPreviewType.DocumentHeight:	return DOC_HEIGHT;
            }
            return DOC_NONE;
        }
        /// <summary>
        /// The none and width labels match case-insensitively, but the whole and height labels must
        /// match case exactly.
        /// </summary>
        public static ZoomPreviewFactor Parse(string parseMe)
        {
            if (string.Compare(parseMe, DOC_NONE, true) == 0)
                return new ZoomPreviewFactor(EZoomPreviewType.None);

            if (string.Compare(parseMe, DOC_WIDTH, true) == 0)
                return new ZoomPreviewFactor(EZoomPreviewType.DocumentWidth);

            if (string.Compare(parseMe, DOC_WHOLE) == 0)
                return new ZoomPreviewFactor(EZoomPreviewType.WholeDocument);

            if (string.Compare(parseMe, DOC_HEIGHT) == 0)
                return new ZoomPreviewFactor(EZoomPreviewType.DocumentHeight);

            // ok, we're not doing either of the non percent modes, 
            //	so the string must contain a number "##%"
            return new ZoomPreviewFactor(int.Parse(parseMe.Substring(0, parseMe.Length - 1)));
        }
    }

    public class DCZoomSettings
    {
        private const string VIEWFSCREEN_KEY = "VFOnDClick";
        private const string DEFZOOMPVIEW_KEY = "DefPreViewZoom";
        private const string ZOOMFACTOR_KEY = "ZoomFactor";
        private const string DEFZOOM_IFNONE_KEY = "DefIfNone";

        /// <summary>
        /// Only code in this assembly can create instances.
        /// </summary>
        internal DCZoomSettings() { }

        public bool ViewFullScreenOnDClick
        {
            // Defaults to true when nothing is stored.
            get => RegFuncs.GetAppSettingsBool("DocCenter", VIEWFSCREEN_KEY, true);
            set	
            {
                if (this.ViewFullScreenOnDClick != value)
                {
                    RegFuncs.WriteAppSettings("DocCenter", VIEWFSCREEN_KEY, value);
                    DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.DisplayZoomChanged);
                }
            }
        }
        /// <summary>
        /// Defaults to Whole Document. Unlike ZoomPreviewDefault, a parse failure here is not
        /// caught, and changing this value raises no setting-changed event.
        /// </summary>
        internal ZoomPreviewFactor UseIfNone
        {
            get => ZoomPreviewFactor.Parse(RegFuncs.GetAppSettingsString("DocCenter", DEFZOOM_IFNONE_KEY, ZoomPreviewFactor.DOC_WHOLE));
            set
            {
                if (this.UseIfNone != value)
                {
                    RegFuncs.WriteAppSettings("DocCenter", DEFZOOM_IFNONE_KEY, value.ToString());
                }
            }
        }
        public ZoomPreviewFactor ZoomPreviewDefault
        {
            get
            {
                // A stored value that cannot be parsed is logged and replaced by the None mode
                // instead of throwing.
                try { return ZoomPreviewFactor.Parse(RegFuncs.GetAppSettingsString("DocCenter", DEFZOOMPVIEW_KEY, ZoomPreviewFactor.DOC_NONE)); }
                catch (Exception ex) { Console.WriteLine("Error parsing ZoomPreviewDefault : " + ex.Message); }
                return new ZoomPreviewFactor(EZoomPreviewType.None);
            }
            set
            {
                if (this.ZoomPreviewDefault != value)
                {
                    RegFuncs.WriteAppSettings("DocCenter", DEFZOOMPVIEW_KEY, value.ToString());
                    DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.DisplayZoomChanged);
                }
            }
        }
        public int ZoomFactor
        {
            // Defaults to 50 and is read as an unsigned value, then cast to int.
            get => (int)RegFuncs.GetAppSettingsInt("DocCenter", ZOOMFACTOR_KEY, 50u);
            set
            {
                if (this.ZoomFactor != value)
                {
                    RegFuncs.WriteAppSettings("DocCenter", ZOOMFACTOR_KEY, value);
                    DCSettingsManager.OnSettingChanged(EDCSettingChangedItem.DisplayZoomChanged);
                }
            }
        }
    }
}
