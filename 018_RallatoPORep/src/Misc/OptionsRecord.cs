/*
 * Keeps configuration values in the options table under a two-part key of section and key, with
 * string, int and bool access layered over the string form. Reads load the row and fall back to
 * the caller's default when loading fails. Writes load first, then insert or update depending on
 * whether a row was found. Booleans are kept as the text 1 or 0, and ints as their decimal text.
 */
using System;
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc
{
    [TableMapping("options")]
    public class OptionsRecord : Persistent
    {
        private string _optionsection;
        private string _optionkey;
        private string _optionvalue;
        public OptionsRecord() { }

        public OptionsRecord(string optionsection, string optionkey)
        {
            base.Load<OptionsRecord>(new object[] { optionsection, optionkey });
        }

        public OptionsRecord(string optionsection, string optionkey, string defaultValue)
        {
            // When Load returns false the default is put into Optionvalue, which also raises Dirty
            // on the fresh record.
            if (!base.Load<OptionsRecord>(new object[] { optionsection, optionkey }))
                Optionvalue = defaultValue;
        }

        public OptionsRecord(string optionsection, string optionkey, string defaultValue, IConnection connection)
        {
            // Same fallback as above, but the load runs on the caller's connection.
            if (!base.Load<OptionsRecord>(new object[] { optionsection, optionkey }, connection))
                Optionvalue = defaultValue;
        }

        [ColumnMapping("Optionsection")]
        [KeyColumn]
        public string Optionsection
        {
            get { return _optionsection; }
            set
            {
                if (_optionsection != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _optionsection = value;
                }
            }
        }

        [ColumnMapping("Optionkey")]
        [KeyColumn]
        public string Optionkey
        {
            get { return _optionkey; }
            set
            {
                if (_optionkey != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _optionkey = value;
                }
            }
        }

        [ColumnMapping("Optionvalue")]
        public string Optionvalue
        {
            get { return _optionvalue; }
            set
            {
                if (_optionvalue != value)
                {
                    Dirty = true;
                    _optionvalue = value;
                }
            }
        }

        public static byte GetDefaultBillingType()
        {
            var option = new OptionsRecord("General", "DefaultBillingType");
            byte result;
            // Missing or unparsable text falls back to ThirdParty: "3" gives 3, while "abc" or
            // "300" (too large for a byte) give the ThirdParty value.
            if (!byte.TryParse(option.Optionvalue, out result))
                return (byte)EObjectBillingType.ThirdParty;
            return result;
        }

        public static bool SetOptionsValue(string optionsection, string optionkey, string value)
        {
            OptionsRecord rec = new OptionsRecord(optionsection, optionkey);
            // A section that is still null after the load is taken to mean there is no existing
            // row, so both key parts are filled in and the row is inserted. Otherwise only the
            // value changes and the row is updated.
            if (rec.Optionsection == null)
            {
                rec.Optionsection = optionsection;
                rec.Optionkey = optionkey;
                rec.Optionvalue = value;
                return rec.Insert();
            }
            rec.Optionvalue = value;
            return rec.Update();
        }

        public static bool SetOptionsValue(string optionsection, string optionkey, int value)
        {
            return SetOptionsValue(optionsection, optionkey, value.ToString());
        }

        public static bool SetOptionsValue(string optionsection, string optionkey, bool value)
        {
            // true is stored as "1" and false as "0" by way of the int overload.
            return SetOptionsValue(optionsection, optionkey, value ? 1 : 0);
        }

        public static string GetOptionsValue(string optionsection, string optionkey, string defaultValue)
        {
            var rec = new OptionsRecord(optionsection, optionkey, defaultValue);
            //Note that even if we cannot get the option value, the value that has been passed in will be assigned to Optionvalue property and returned.
            return rec.Optionvalue;
        }

        public static bool GetOptionsValue(string optionsection, string optionkey, bool defaultValue)
        {
            // The default goes in as 1 or 0, so unparsable stored text returns the default
            // unchanged. For example, with a default of true and a stored "yes", the int overload
            // yields 1, giving true.
            var val = GetOptionsValue(optionsection, optionkey, defaultValue ? 1 : 0);
            //if the value is 1 -> True, anything else is False;
            return (val == 1);
        }

        public static int GetOptionsValue(string optionsection, string optionkey, int defaultValue)
        {
            try
            {
                // Format errors, overflow and a null stored value all throw inside int.Parse, are
                // written to the console and replaced by the default: "12" gives 12, while "12a"
                // gives the default.
                return int.Parse(GetOptionsValue(optionsection, optionkey, defaultValue.ToString()));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error getting value form options table :" + ex.Message);
            }
            return defaultValue;
        }
    }
}
