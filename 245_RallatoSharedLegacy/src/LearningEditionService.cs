/*
 * Decides whether the application runs as a learning edition by checking four sources: an
 * app-settings registry value, an INF string and two LegacyFuncs checks. Each source's result is
 * cached in a nullable field the first time it is read, so later reads do not query it again. When
 * either LegacyFuncs check is true but the four sources disagree, IsLearnEdition calls
 * UpdateLearnEdition to write the flag to every store and then marks every cache true.
 */
using System;
using Rallato.Shared.Nondb;

namespace Rallato.Shared.Legacy
{
    public static class LearningEditionService
    {
        private static bool? resourceSn;
        private static bool? resourceKey;
        private static bool? registryValue;
        private static bool? infValue;

        /// <summary>
        /// The assignment stores the first result so later reads skip the call; the trailing ??
        /// false only turns the now non-null bool? back into a bool.
        /// </summary>
        private static bool GetResourceSn { get { return resourceSn ?? (resourceSn = LegacyFuncs.IsLearnEditionSn()) ?? false; } }
        private static bool GetResourceKey { get { return resourceKey ?? (resourceKey = LegacyFuncs.IsLearnEditionKey()) ?? false; } }
        private static bool GetInf { get { return infValue ?? (infValue = RegFuncs.GetInfString("General", "3", string.Empty) == "IsTrue") ?? false; } }
        private static bool GetRegistry { get { return registryValue ?? (registryValue = RegFuncs.GetAppSettingsString("GENERAL", "InsCat", "0") == "3") ?? false; } }

        public static bool IsLearnEdition()
        {
            var isLearnEdition = false;
            try
            {
                // Short-circuit evaluation stops at the first true source, so later sources may
                // stay unread here.
                isLearnEdition = GetRegistry || GetInf || GetResourceKey || GetResourceSn;
                // Only the two LegacyFuncs checks trigger a reset; a true registry or INF value
                // alone does not spread to the other stores.
                if ((GetResourceKey || GetResourceSn) && !IsAllLearnEdition())
                {      
                    Console.WriteLine("Resetting all flags");
                    if (UpdateLearnEdition())
                    {
                        Console.WriteLine("Reset was successful");
                        // Caches are forced true only after a successful write, so after a failed
                        // update they keep reporting the stored values.
                        resourceSn = true;
                        resourceKey = true;
                        registryValue = true;
                        infValue = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception while reading or writing makes the method return true rather than
                // false.
                isLearnEdition = true;
                Console.WriteLine("[E]Error retrieving value: " + exception.Message);
            }

            return isLearnEdition;
        }

        public static bool UpdateLearnEdition()
        {
            var isUpdateSuccessful = true;
            try
            {
                RegFuncs.WriteAppSettings("GENERAL", "InsCat", 3, true);
            }
            catch
            {
                isUpdateSuccessful = false;
            }

            // The INF write must return 1 and the registry write must not have thrown; because &&
            // short-circuits, WriteLearnEdition runs only when both succeeded, while the INF write
            // is attempted even if the registry write failed.
            return (RegFuncs.WriteInfString("General", "3", "IsTrue") == 1 && isUpdateSuccessful
                    && LegacyFuncs.WriteLearnEdition());
        }

        private static bool IsAllLearnEdition()
        {
            var isAllLearnEdition = false;
            try
            {
                // An exception here returns false, which makes IsLearnEdition attempt a reset.
                isAllLearnEdition = GetRegistry && GetInf && GetResourceKey && GetResourceSn;
            }
            catch (Exception exception)
            {
                Console.WriteLine("[E]Error retrieving value: " + exception.Message);
            }
            return isAllLearnEdition;
        }
    }
}
