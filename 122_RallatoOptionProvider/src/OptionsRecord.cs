/*
 * Maps one row of the options table onto a persistable record whose section and key together
 * identify the row and whose value holds the option text; DBOptionsProviderService loads, updates
 * and inserts these records.
 */
using Rallato.Persist;

namespace Rallato.OptionProvider
{
    [TableMapping( "options" )]
    internal class OptionsRecord : PersistData
    {
        #region fields

        private string _optionsection;
        private string _optionkey;
        private string _optionvalue;

        #endregion

        #region properties

        /// <summary>
        /// Section and Key are both marked as key columns, so a row is found by the pair rather
        /// than by either one alone.
        /// </summary>
        [ColumnMapping( "Optionsection" ), KeyColumn]
        public string Section
        {
            get { return _optionsection; }
            set { SetValue( ref _optionsection, value ); }
        }

        [ColumnMapping( "Optionkey" ), KeyColumn]
        public string Key
        {
            get { return _optionkey; }
            set { SetValue( ref _optionkey, value ); }
        }

        [ColumnMapping( "Optionvalue" )]
        public string Value
        {
            get { return _optionvalue; }
            set { SetValue( ref _optionvalue, value ); }
        }

        #endregion
    }
}
