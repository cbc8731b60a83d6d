using System;
using System.Linq;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eDex.Common
{
    /// <summary>eDex's own settings (the user's Pelnero\eDex key) and its trace output.</summary>
    public static class HelperFunction
    {
        private const string EDEX_SUBKEYPATH = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\eDex";

        /// <summary>The value of that name, or def when it is not there.</summary>
        public static string Get_eDexRegistryString(string name, string def)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EDEX_SUBKEYPATH))
            {
                return key?.GetValue(name) as string ?? def;
            }
        }

        public static void Write_eDexRegistryString(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(EDEX_SUBKEYPATH))
            {
                key.SetValue(name, value ?? string.Empty);
            }
        }

        /// <summary>The number of category icons a category can pick from (Imageindex).</summary>
        public const int CATEGORY_IMAGE_COUNT = 20;

        /// <summary>The category icons at that size, by image index (blank placeholders: the icon files are not in the tree).</summary>
        public static ImageList GenerateList(Size size)
        {
            ImageList list = new ImageList { ImageSize = size, ColorDepth = ColorDepth.Depth32Bit };
            for (int i = 0; i < CATEGORY_IMAGE_COUNT; i++)
            {
                list.Images.Add(new Bitmap(size.Width, size.Height));
            }
            return list;
        }

        /// <summary>The patient's picture fitted into width x height; null when the patient has none.</summary>
        public static Image GetPatientImage(int patId, int width, int height)
        {
            return new Rallato.POAssist.Patient(patId).GetPatientPicture(width, height, false);
        }

        /// <summary>
        /// Practices from before referrals were split keep all referrals in their Referred From
        /// category: the Referred To and Referred By Patient categories are added beside it (same
        /// colour and icon) when they are missing.
        /// </summary>
        public static void Convert_SplitReferralCategories(Filter filter)
        {
            var categories = filter.GetCategories().Cast<ContactCategory>().ToList();
            ContactCategory from = categories.FirstOrDefault(c => c.ReserveType == ECategoryReservedType.ReferredFrom);
            if (from == null)
                return;
            bool added = false;
            foreach (var split in new[] { (ECategoryReservedType.ReferredTo, "Referred To"), (ECategoryReservedType.ReferredByPatient, "Referred By Patient") })
            {
                if (categories.Any(c => c.ReserveType == split.Item1))
                    continue;
                ContactCategory category = new ContactCategory { Description = split.Item2, ReserveType = split.Item1, RGBColor = from.RGBColor, ImageIndex = from.ImageIndex };
                added |= category.Update();
            }
            if (added)
                filter.GetCategories(true);
        }

        public static void Trace(string message)
        {
            Console.WriteLine(message);
        }
    }
}
