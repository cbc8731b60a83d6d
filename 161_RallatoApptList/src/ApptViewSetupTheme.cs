/*
 * Holds one appointment-list view setup (provider, operatory and appointment-type list strings, a
 * relative date span, column settings and a production-amounts flag) and implements
 * IThemeEngineTheme for it. The data members round-trip as JSON through
 * DataContractJsonSerializer, while ThemeId, DisplayName, ThemeName and ThemeType are marked
 * IgnoreDataMember; UpdateSerializeBytes copies the id, name and type from the current instance
 * onto the theme it reads. Column settings are held as a hex string, which the two static helpers
 * convert to and from bytes. DataIsEqual compares only the list, span, date-option and
 * production-amount fields, and GetDefaultTheme builds a placeholder theme spanning two weeks.
 */
using Rallato.Common;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.RecurringTasks;
using Rallato.Legacy.AppointmentBook;
using Rallato.PatientVisit;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Rallato.ApptList
{
    public class ApptViewSetupTheme : IThemeEngineTheme
    {
        // Stuff needed for ThemeEngine.
        [IgnoreDataMember]
        public int ThemeId { get; set; }
        [IgnoreDataMember]
        public string DisplayName { get; set; }
        [IgnoreDataMember]
        public string ThemeName { get; set; }
        [IgnoreDataMember]
        public EThemeType ThemeType { get; set; }


        [DataMember]
        public string ProviderListString { get; set; }

        [DataMember]
        public string OperatoryListString { get; set; }

        [DataMember]
        public string ApptTypeListString { get; set; }

        [DataMember]
        public ERelativeDateOffset TimeSpanType { get; set; }

        private int _timeSpanNumber;

        /// <summary>
        /// The setter clamps to 1..100, so 0 or -5 becomes 1 and 250 becomes 100; values read by
        /// the JSON serializer pass through this setter too.
        /// </summary>
        [DataMember]
        public int TimeSpanNumber
        {
            get { return this._timeSpanNumber; }

            set
            {
                if (value < 1)
                    this._timeSpanNumber = 1;
                else if (value > 100)
                    this._timeSpanNumber = 100;
                else
                    this._timeSpanNumber = value;
            }
        }

        [DataMember]
        public EDateOption DateOption { get; set; }

        [IgnoreDataMember]
        private string _columnSettings = string.Empty;//this is the string form of the bytes

        [IgnoreDataMember]
        public byte[] ColumnBytes { get; set; }

        /// <summary>
        /// BitConverter.ToString yields upper-case hex pairs separated by dashes, which the Replace
        /// joins: {0x0A, 0xFF} gives "0A-FF" and then "0AFF". A null array gives an empty string.
        /// </summary>
        public static string ConvertColumnSettingsToString(byte[] welvavelBytes)
        {
            string returnValue = string.Empty;

            if (welvavelBytes != null)
            {
                returnValue = BitConverter.ToString(welvavelBytes);
                returnValue = returnValue.Replace("-", string.Empty);
            }

            return returnValue;
        }

        /// <summary>
        /// Inverse of ConvertColumnSettingsToString: each two-character hex pair becomes one byte,
        /// so "0AFF" gives {0x0A, 0xFF}. The input is expected to hold an even number of hex
        /// digits, and Convert.ToByte throws on non-hex characters.
        /// </summary>
        public static byte[] ConvertStringToColumnSettings(string columnSettings)
        {
            int NumberChars = columnSettings.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(columnSettings.Substring(i, 2), 16);
            return bytes;
        }

        [DataMember]
        public string ColumnSettings
        {
            get
            {
                return this._columnSettings;
            }

            set
            {
                this._columnSettings = value;
            }
        }

        [DataMember]
        public bool ViewProductionAmounts { get; set; }

        /// <summary>
        /// Defaults are empty list strings and a span of 1 Days with DateOption Next;
        /// ColumnSettings starts as an empty string.
        /// </summary>
        public ApptViewSetupTheme()
        {
            this.ProviderListString = string.Empty;
            this.OperatoryListString = string.Empty;
            this.ApptTypeListString = string.Empty;

            this.DateOption = EDateOption.Next;
            this.TimeSpanType = ERelativeDateOffset.Days;
            this.TimeSpanNumber = 1;
        }

        /// <summary>
        /// A theme of another type fails the cast, and a null one fails inside AreThemesEqual; both
        /// exceptions are caught, written to the console and give false.
        /// </summary>
        public bool DataIsEqual(IThemeEngineTheme otherGuy)
        {
            bool returnValue = false;

            try
            {
                ApptViewSetupTheme otherAvst = (ApptViewSetupTheme)otherGuy;

                returnValue = this.AreThemesEqual(otherAvst);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return returnValue;
        }
        private bool AreThemesEqual(ApptViewSetupTheme otherTheme)
        {
            bool areEqual = false;

            // string.Equals compares ordinally and treats two nulls as equal. ColumnSettings,
            // ColumnBytes and the identity fields are not compared, so themes that differ only
            // there count as equal.
            if (string.Equals(this.ProviderListString, otherTheme.ProviderListString) &&
                string.Equals(this.OperatoryListString, otherTheme.OperatoryListString) &&
                string.Equals(this.ApptTypeListString, otherTheme.ApptTypeListString) &&
                (this.TimeSpanType == otherTheme.TimeSpanType) &&
                (this.TimeSpanNumber == otherTheme.TimeSpanNumber) &&
                (this.DateOption == otherTheme.DateOption) &&
                (this.ViewProductionAmounts == otherTheme.ViewProductionAmounts)
                )
            {
                areEqual = true;
            }

            return areEqual;
        }

        // deserializes the passed in string into a new Theme and sets whatever we want to keep from the original theme ie: ids, names, whatever
        public IThemeEngineTheme UpdateSerializeBytes(string savedData)
        {

            MemoryStream stream1 = new MemoryStream(Encoding.ASCII.GetBytes(savedData));
            ApptViewSetupTheme returnTheme = (ApptViewSetupTheme)new DataContractJsonSerializer(typeof(ApptViewSetupTheme)).ReadObject(stream1);

            // These fields are marked IgnoreDataMember, so the deserialized theme lacks them until
            // they are copied from this instance.
            returnTheme.ThemeName = ThemeName;
            returnTheme.ThemeType = ThemeType;
            returnTheme.ThemeId = ThemeId;

            return returnTheme;
        }

        /// <summary>
        /// Uses the same deserialization as UpdateSerializeBytes, but the result carries no theme
        /// id, name or type from this instance.
        /// </summary>
        public IThemeEngineTheme ConvertThemeRecordToThemeBase(string dataString)
        {
            MemoryStream stream1 = new MemoryStream(Encoding.ASCII.GetBytes(dataString));
            return (ApptViewSetupTheme)new DataContractJsonSerializer(typeof(ApptViewSetupTheme)).ReadObject(stream1);
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
        

        /// <summary>
        /// The placeholder keeps DateOption Next from the constructor and overrides the span to 2
        /// Weeks.
        /// </summary>
        public IThemeEngineTheme GetDefaultTheme()
        {
            return new ApptViewSetupTheme()
            {
                ThemeName = "No Lists Have been setup",
                DisplayName = "No Lists Have been setup",
                ThemeType = EThemeType.StandardTheme,
                TimeSpanNumber = 2,
                TimeSpanType = ERelativeDateOffset.Weeks
            };
        }
    }
}
