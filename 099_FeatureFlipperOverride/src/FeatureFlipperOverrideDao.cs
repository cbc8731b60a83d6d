/*
 * Database access for feature overrides. Refresh reads all features through one stored procedure
 * and wraps each row as a bindable item. Enable, Disable and Reset call a second procedure with
 * the feature name and a flag that selects the action. Each method opens its own connection and
 * disposes it before returning. SecureUtilityCheck asks the native library whether this utility
 * may run.
 */
using System;
using Rallato.Persist.Core;
using Rallato.Common.Forms;
using Rallato.Common.Misc;
using System.Security.Cryptography;
using Rallato.PORep.Misc;
using System.ComponentModel;
using Rallato.Persist.Common;
using System.Runtime.InteropServices;

namespace FeatureFlipperOverride
{
    public interface IFeatureFlipperOverrideDao
    {
        BindingList<FeatureOverrideItem> Refresh();
        void Enable(string featureName);
        void Disable(string featureName);
        void Reset(string featureName);
        bool SecureUtilityCheck();
    }

    public class FeatureFlipperOverrideDao : IFeatureFlipperOverrideDao
    {
        /// <summary>
        /// Cdecl native call: the utility name is marshalled as a null-terminated ANSI string, and
        /// the result as the default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("Rallato32.dll",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool ValidateRunPermission(IntPtr hWnd,
        [MarshalAs(UnmanagedType.LPStr)] string utilityName);

        public void Disable(string featureName)
        {
            using (var connection = Manager.GetNewConnection())
            {
                var parameters = new SPParamTuple[]
                {
                    new SPParamTuple("featureName", featureName),
                    new SPParamTuple("setEnabled", EFeatureFlipperSetFlag.Disable)
                };
                // Enable, Disable and Reset differ only in the flag passed here; the same
                // procedure handles all three.
                connection.ExecuteStoredProc("admin.p_sp_featureflipperdbset", parameters);
            }
        }

        public void Enable(string featureName)
        {
            using (var connection = Manager.GetNewConnection())
            {
                var parameters = new SPParamTuple[]
                {
                    new SPParamTuple("featureName", featureName),
                    new SPParamTuple("setEnabled", EFeatureFlipperSetFlag.Enable)
                };
                connection.ExecuteStoredProc("admin.p_sp_featureflipperdbset", parameters);
            }
        }

        public BindingList<FeatureOverrideItem> Refresh()
        {
            var featureList = new BindingList<FeatureOverrideItem>();

            using (var connection = Manager.GetNewConnection())
            {
                var parameters = new SPParamTuple[]
                {
                    new SPParamTuple("byCurrentVersion", 1)
                };
                var dbFeatures = connection.ExecuteStoredProcSelect<FeatureFlipperOverrideItem>("admin.p_sp_getallfeatures", parameters);
                // Each row becomes a FeatureOverrideItem; when there are no rows, the method
                // returns an empty, non-null list.
                foreach (var dbFeature in dbFeatures)
                {
                    featureList.Add(new FeatureOverrideItem(dbFeature));
                }
            }

            return featureList;
        }

        public void Reset(string featureName)
        {
            using (var connection = Manager.GetNewConnection())
            {
                var parameters = new SPParamTuple[]
                {
                    new SPParamTuple("featureName", featureName),
                    new SPParamTuple("setEnabled", EFeatureFlipperSetFlag.Reset)
                };
                connection.ExecuteStoredProc("admin.p_sp_featureflipperdbset", parameters);
            }
        }

        public bool SecureUtilityCheck()
        {
            string featureFlipperOverride = "FeatFlipOvr";
            // A zero window handle passes no owner window; the check uses a fixed utility name.
            return ValidateRunPermission(new IntPtr(0), featureFlipperOverride);
        }
    }
}
