/*
 * Reads and writes DorroRix flags and the database GUID through the options provider, storing each
 * boolean as the integer 1 or 0.
 */
using Rallato.Common;
using Brivino.Core;
using Brivino.Pos.Core.Settings;

namespace Pelnero.DorroRix.DataAccess
{
    public class OptionsDao : IOptionsDao
    {
        private readonly IOptionsProviderService optionsProviderService;

        /// <summary>
        /// Static, settable factory for obtaining an IOptionsDao; nothing in this class assigns or
        /// reads it.
        /// </summary>
        public static IFactory<IOptionsDao> Factory { get; set; }

        public OptionsDao(IOptionsProviderService optionsProviderService)
        {
            this.optionsProviderService = optionsProviderService;
        }

        public bool IsDorroRixActivated
        {
            get
            {
                // A missing option reads as 0, and any stored value other than 1, such as 2, reads
                // as false.
                int value = optionsProviderService.GetOptionValue(OptionKey.IsActivated, 0);
                return value == 1;
            }
            set
            {
                // true writes 1 and false writes 0, the only two values the getter tells apart.
                optionsProviderService.SetOptionValue(OptionKey.IsActivated, value ? 1 : 0);
            }
        }

        public bool IsCanada
        {
            get
            {
                // Read-only here: it has no setter, and a missing option reads as false.
                int value = optionsProviderService.GetOptionValue(OptionKey.IsCanada, 0);
                return value == 1;
            }
        }

        public string DatabaseGuid
        {
            // Empty string when no GUID is stored.
            get { return optionsProviderService.GetOptionValue(OptionKey.DatabaseGUID, string.Empty); }
        }
        /// <summary>
        /// Same 1/0 encoding as IsDorroRixActivated.
        /// </summary>
        public bool IsDorroRixActivatedInSiebel
        {
            get
            {
                int value = optionsProviderService.GetOptionValue(OptionKey.IsDorroRixActivatedInSiebel, 0);
                return value == 1;
            }
            set
            {
                optionsProviderService.SetOptionValue(OptionKey.IsDorroRixActivatedInSiebel, value ? 1 : 0);
            }
        }
    }
}
