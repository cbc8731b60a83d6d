/*
 * Maps one RscUse row, keyed by date, type and id, whose main payload is a 651-byte RscData array.
 * The static loaders select rows through the named filters declared on the class. A date of
 * DateTime.MinValue marks the default record for an id, as GetDefaultByRscId and
 * GetPracticeDefaultSchedule show. The instance methods read holiday entries and per-weekday
 * 6-byte begin and end arrays, taken either straight from RscData or from a struct marshaled out
 * of it on first use. The two setup methods overwrite RscData with fixed default layouts.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Persist = Rallato.Persist;

namespace Rallato.PORep.Production
{
    [Persist.TableMapping("RscUse")]
    [Persist.DefineFilter("LoadByRscId", "RscId = ?", "@RscId")]
    [Persist.DefineFilter("LoadDefaultByRscId", "RscId = ? AND RscDate <= ?", new string[] { "@RscId", "@RscDate" })]
    [Persist.DefineFilter("LoadByRscIdAndDate", "RscId = ? AND RscDate >= ?", new string[] { "@RscId", "@RscDate" })]
    [Persist.DefineFilter("LoadByRscIdDateTypeOne", "RscType = 1 AND RscId = ? AND RscDate >= ?", new string[] { "@RscId", "@Date", })]
    public class RscUseRecord : Persist.Persistent
    {
        // These strings must match the names given in the DefineFilter attributes above, since
        // LoadByFilter looks filters up by name.
        private const string SELBY_RSCID = "LoadByRscId";
        private const string SELBY_DEF_RSCID = "LoadDefaultByRscId";
        private const string SELBY_RSCID_DATE = "LoadByRscIdAndDate";

        /// <summary>A day's use flags in DayUseType (the Daily Huddle, 058, reads a closed day).</summary>
        public enum EDayUse : byte
        {
            Closed = 0x01
        }
        #region Private Variables
        private DateTime   _date;
        private byte       _rscType;
        private string     _rscId = String.Empty;
        // Starts as a zero-filled 651-byte buffer. The setup methods and the raw offset reads in
        // GetBeginTimeArray and GetEndTimeArray assume that length.
        private byte[]     _rscData = new byte[651];
        private RscUseStandardBreakoutStruct _mapStandardInfo;
        private bool _mapStandardInfoReady;
        #endregion

        public RscUseRecord() :
            base()
        {
        }

        public RscUseRecord(DateTime date, byte rscType, string rscId) :
            base()
        {
            // Key values are passed in the declared KeyColumn order: date, type, id.
            this.Load<RscUseRecord>(new object[] { date, rscType, rscId });
        }

        #region Public Properties
        [Persist::ColumnMapping("RscDate"), Persist::KeyColumn]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _date = value;
                }
            }
        }

        [Persist::ColumnMapping("RscType"), Persist::KeyColumn]
        public byte RscType
        {
            get { return _rscType; }
            set
            {
                if (_rscType != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _rscType = value;
                }
            }
        }

        [Persist::ColumnMapping("RscId"), Persist::KeyColumn]
        public string RscId
        {
            get { return _rscId; }
            set
            {
                if (_rscId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _rscId = value;
                }
            }
        }

        [Persist::ColumnMapping("RscData")]
        public byte[] RscData
        {
            get { return _rscData; }
            set
            {
                if (_rscData != value)
                {
                    Dirty = true;
                    _rscData = value;
                }
            }
        }

        public bool IsDefaultUseRec
        {
            // True for DateTime.MinValue (year 1), the date that default records carry.
            get { return (Date.Year < 1700); }
        }


        private RscUseStandardBreakoutStruct MapStandardInfo
        {
            get
            {
                // The struct is built once, on first access, from the bytes RscData holds at that
                // moment, and the cached copy is reused after that. Pinning keeps the array from
                // moving while PtrToStructure reads from its address, and the handle is freed
                // right after.
                if (!_mapStandardInfoReady)
                {
                    GCHandle h = GCHandle.Alloc(RscData, GCHandleType.Pinned);
                    _mapStandardInfo =
                        (RscUseStandardBreakoutStruct)
                        Marshal.PtrToStructure(h.AddrOfPinnedObject(), 
                                typeof(RscUseStandardBreakoutStruct));
                    h.Free();
                    _mapStandardInfoReady = true;
                }
                return _mapStandardInfo;
            }
        }

        public byte[] DayUseType
        {
            get { return MapStandardInfo.DayUseType; }
        }

        public byte[] DayUse
        {
            get { return MapStandardInfo.DayUse; }
        }
        
        #endregion

        public static Persist::EntityCollection<RscUseRecord> GetByRscId(string rscId)
        {
            return Persist::EntityCollection<RscUseRecord>.LoadByFilter(SELBY_RSCID ,rscId);
        }

        public static Persist::EntityCollection<RscUseRecord> GetDefaultByRscId(string rscId, DateTime date)
        {


            // MinValue selects the default records. They are found by loading every row for the id
            // and keeping only those whose Date is MinValue.
            if (date == DateTime.MinValue)
            {
                Persist::EntityCollection<RscUseRecord> tmpCollection = GetByRscId(rscId);
                if (tmpCollection.Count < 1)
                { return tmpCollection; }

                // Walking backwards keeps the remaining indexes valid while RemoveAt shifts later
                // elements down.
                for (int x = tmpCollection.Count-1; x >= 0; x--)
                {
                    if (tmpCollection[x].Date != date)
                    {
                        tmpCollection.RemoveAt(x);
                    }
                }
                return tmpCollection;
            }
            else
            {
                // Any other date uses the filter RscId = ? AND RscDate <= ?, so rows on or before
                // the date are returned.
                return Persist::EntityCollection<RscUseRecord>.LoadByFilter(SELBY_DEF_RSCID, new object[]{rscId,date});
            }
        }

        public static Persist::EntityCollection<RscUseRecord> GetPatByStatusAndVisit(string rscId, DateTime date)
        {
            // Uses the filter RscId = ? AND RscDate >= ?, returning rows on or after the date.
            return Persist::EntityCollection<RscUseRecord>.LoadByFilter(SELBY_RSCID_DATE
                ,new object[] { rscId, date });
        }

        // Holiday entries in DayUse are 4 bytes long, starting at 143: month, day, year offset
        // from 1990 (0 means every year), and a type where 2 means holiday. Entries with month 0
        // or above 12 are skipped.
        public bool IsPracticeHoliday(DateTime theDay)
        {
            // Drops the time of day, so the equality test below compares calendar dates only.
            DateTime dateToCheck = new DateTime(theDay.Year, theDay.Month, theDay.Day);
            bool retVal = false;

            // The loop stops at the first match, or when fewer than four bytes remain for a full
            // entry.
            for (int x = 143; 
                x < DayUse.Length - 3 && retVal == false; 
                x += 4)
            {

                if (DayUse[x] > 0 && DayUse[x] <= 12)
                {
                    int year = DayUse[x + 2];

                    // Example: bytes 12, 25, 0, 2 give December 25 of theDay's own year and match
                    // any year; a year byte of 5 would pin the entry to 1995 only.
                    if (year == 0)
                        year = dateToCheck.Year;
                    else
                        year += 1990;

                    int month = DayUse[x];
                    int day = DayUse[x + 1];


                    // The leap-day test comes first so that, through short-circuit evaluation, new
                    // DateTime is never called for February 29 of a non-leap year.
                    if (!IsInvalidLeapDay(year, month, day) &&
                        new DateTime(year, month, day) == dateToCheck &&
                        DayUse[x + 3] == 2)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        private bool IsInvalidLeapDay(int year, int month, int day)
        {
            // Example: a year byte of 33 gives 2023, which is not a leap year, so February 29 is
            // reported invalid and the entry is skipped.
            bool retVal = false;
            //a leap day only exists on a leap year; the DateTime struct would throw
            //for February 29 on any other year.
            if (!System.DateTime.IsLeapYear(year) && month == 2 && day == 29) { retVal = true; }

            return retVal;
        }

        public byte[] GetBeginTimeArray(int dayOfWeek, bool isPracticeRec)
        {
            int x = 0;
            byte[] retVal = new byte[6];


            // Out-of-range days are clamped, so -1 reads day 0 and 9 reads day 6, and the offset
            // arithmetic below stays inside the buffers.
            dayOfWeek = BoundDayOfWeek(dayOfWeek);
            // The checks run in order and the first match wins. A type 1 record with a real date
            // always reads raw RscData, whatever isPracticeRec says.
            if (IsProviderNonDefaultSchedule())
            {
                for (x = 0; x < 6; x++)
                {
                    // Begin times start at offset 539, six bytes per day. Day 2 reads bytes
                    // 551..556, and day 6 ends at byte 580, just before the end-time block at 581.
                    retVal[x] = RscData[539 + x + dayOfWeek * 6];
                }
            }
            else if (IsProviderDefault(isPracticeRec))
            {
                for (x = 0; x < 6; x++)
                {
                    retVal[x] = MapStandardInfo.ScheduleBegin[x + 6 * dayOfWeek];
                }
            }
            else //this must be the practice default
            {
                HandlePracticeDefaultBeginTimeArray(dayOfWeek, retVal);
            }

            return retVal;
        }

        // Fills beginTime in place from the practice-default layout in the marshaled struct.
        private void HandlePracticeDefaultBeginTimeArray(int dayOfWeek, byte[] beginTime)
        {
            if (dayOfWeek == 0)
            {
                // Day 0 would need DayUse indexes -3..-1, so its first three bytes come from
                // DayUseType[4..6] instead, and the rest from DayUse[0..2].
                beginTime[0] = this.MapStandardInfo.DayUseType[4];
                beginTime[1] = this.MapStandardInfo.DayUseType[5];
                beginTime[2] = this.MapStandardInfo.DayUseType[6];
                beginTime[3] = this.MapStandardInfo.DayUse[0];
                beginTime[4] = this.MapStandardInfo.DayUse[1];
                beginTime[5] = this.MapStandardInfo.DayUse[2];
            }
            else
            {
                for (int x = 0; x < 6; x++)
                {
                    // For day 1 this reads DayUse[3..8], and for day 6 it reads DayUse[33..38].
                    beginTime[x] = this.MapStandardInfo.DayUse[x - 3 + 6 * dayOfWeek];
                }
            }
        }

        public byte[] GetEndTimeArray(int dayOfWeek, bool isPracticeRec)
        {
            byte[] retVal = new byte[6];

            dayOfWeek = BoundDayOfWeek(dayOfWeek);

            int x = 0;
            
            if (IsProviderNonDefaultSchedule())
            {
                for (x = 0; x < 6; x++)
                {
                    // End times start at offset 581, six bytes per day. Day 6 reads 617..622, well
                    // inside the 651-byte buffer.
                    retVal[x] = RscData[581 + x + dayOfWeek * 6];
                }
            }
            else if (IsProviderDefault(isPracticeRec))
            {
                for (x = 0; x < 6; x++)
                {
                    retVal[x] = this.MapStandardInfo.ScheduleEnd[x + 6 * dayOfWeek];
                }
            }
            else
            {
                for (x = 0; x < 6; x++)
                {
                    // Practice-default end times sit 39 bytes into DayUse. Day 0 reads 39..44, and
                    // day 6 reads 75..80.
                    retVal[x] = this.MapStandardInfo.DayUse[x + 39 + 6 * dayOfWeek];
                }
            }

            return retVal;
        }

        private int BoundDayOfWeek(int dayOfWeek)
        {
            if (dayOfWeek < 0) { return 0; }
            if (dayOfWeek > 6) { return 6; }
            return dayOfWeek;
        }

        private bool IsProviderNonDefaultSchedule()
        {
            // A RscType of 1 with any date other than MinValue counts as a dated provider
            // schedule.
            return (RscType == 1 && Date != DateTime.MinValue);
        }

        private bool IsProviderDefault(bool isPracticeRec)
        {
            // Any record with a year after 1700 counts as a provider default, unless the caller
            // asks for the practice view.
            if (!isPracticeRec && Date.Year > 1700) return true;
            return false;
        }

        public void SetupDefaultPracticeSchedule()
        {          
            int x = 0;

            // The setup methods write the backing array directly rather than through the RscData
            // setter, so these writes do not set Dirty.
            for (x = 0; x < 651; x++)
            { _rscData[x] = 0; }
            
            // The 255 fill runs before the loop, so the values the loop writes into 10..37 and
            // 53..80 are not overwritten.
            for (x = 4; x < 88; x++)
            { _rscData[x] = 255; }
            
            // Runs for x = 10, 16, 22, 28 and 34, five iterations. Each writes four bytes at x and
            // four at x + 43; for example, x = 10 writes 10..13 and 53..56.
            for (x = 10; x < 35; x += 6)
            {
                _rscData[x] = 96;
                _rscData[x + 1] = 0;
                _rscData[43 + x] = 144;
                _rscData[43 + x + 1] = 0;
                _rscData[x + 2] = 156;
                _rscData[x + 3] = 0;
                _rscData[43 + x + 2] = 204;
                _rscData[43 + x + 3] = 0;
            }
        }

        public void SetupNewDefaultPracticeSchedule()
        {
            //this initializes all data to zero
            for (int x = 0; x < 651; x++)
            { _rscData[x] = 0; }

            //this sets up holidays
            _rscData[88 + 0] = 255;
            _rscData[88 + 1] = 255;
            _rscData[88 + 2] = 255;
            _rscData[88 + 3] = 255;
            _rscData[88 + 4] = 255;
            _rscData[88 + 5] = 255;

            //this sets the begin and end times of the CLINIC... obviously the practice does not actually
            //begin and end at these exact times.  this came from the old data that was never reset
            _rscData[94+0] = 96;
            _rscData[94+1] = 0;
            _rscData[94+2] = 156;
            _rscData[94+3] = 0;
            _rscData[94+4] = 255;
            _rscData[94+5] = 255;

            _rscData[100 + 0] = 96;
            _rscData[100 + 1] = 0;
            _rscData[100 + 2] = 156;
            _rscData[100 + 3] = 0;
            _rscData[100 + 4] = 255;
            _rscData[100 + 5] = 255;

            _rscData[106 + 0] = 96;
            _rscData[106 + 1] = 0;
            _rscData[106 + 2] = 156;
            _rscData[106 + 3] = 0;
            _rscData[106 + 4] = 255;
            _rscData[106 + 5] = 255;

            _rscData[112 + 0] = 96;
            _rscData[112 + 1] = 0;
            _rscData[112 + 2] = 156;
            _rscData[112 + 3] = 0;
            _rscData[112 + 4] = 255;
            _rscData[112 + 5] = 255;

            _rscData[118 + 0] = 96;
            _rscData[118 + 1] = 0;
            _rscData[118 + 2] = 156;
            _rscData[118 + 3] = 0;
            _rscData[118 + 4] = 255;
            _rscData[118 + 5] = 255;

            // Bytes 124..135 are set to 255, between the two runs of five 6-byte blocks. Bytes
            // from 176 to 650 keep the zero fill.
            for (int x = 124; x < 136; x++)
            { _rscData[x] = 255; }

            //this sets the lunch type and time
            _rscData[136] = 144;
            _rscData[137] = 0;
            _rscData[138] = 204;
            _rscData[139] = 0;
            _rscData[140] = 255;
            _rscData[141] = 255;

            _rscData[142 + 0] = 144;
            _rscData[142 + 1] = 0;
            _rscData[142 + 2] = 204;
            _rscData[142 + 3] = 0;
            _rscData[142 + 4] = 255;
            _rscData[142 + 5] = 255;

            _rscData[148 + 0] = 144;
            _rscData[148 + 1] = 0;
            _rscData[148 + 2] = 204;
            _rscData[148 + 3] = 0;
            _rscData[148 + 4] = 255;
            _rscData[148 + 5] = 255;

            _rscData[154 + 0] = 144;
            _rscData[154 + 1] = 0;
            _rscData[154 + 2] = 204;
            _rscData[154 + 3] = 0;
            _rscData[154 + 4] = 255;
            _rscData[154 + 5] = 255;

            _rscData[160 + 0] = 144;
            _rscData[160 + 1] = 0;
            _rscData[160 + 2] = 204;
            _rscData[160 + 3] = 0;
            _rscData[160 + 4] = 255;
            _rscData[160 + 5] = 255;

            for (int x = 166; x < 172; x++)
            { _rscData[x] = 255; }

            // These four bytes complete the fixed layout; everything after them stays zero.
            _rscData[172] = 2;
            _rscData[173] = 0;
            _rscData[174] = 0;
            _rscData[175] = 0;
        }

        public static RscUseRecord GetPracticeDefaultSchedule()
        {
            RscUseRecord retVal = null;
            // The practice default is stored under this fixed id, with a MinValue date.
            Persist::EntityCollection<RscUseRecord> tmpCollection = RscUseRecord.GetByRscId("-PR-");

            if (tmpCollection != null && tmpCollection.Count > 0)
            {
                // If several rows have a MinValue date, the last one in the collection is kept.
                foreach (RscUseRecord record in tmpCollection)
                {
                    if (record.Date == DateTime.MinValue)
                    {
                        retVal = record;
                    }
                }
            }

            // With no stored default, an in-memory record is built with key (MinValue, 0, "-PR-")
            // and the newer default layout. This method does not save it.
            if (retVal == null)
            {
                retVal = new RscUseRecord();
                retVal.Date = DateTime.MinValue;
                retVal.RscType = 0;
                retVal.RscId = "-PR-";
                retVal.SetupNewDefaultPracticeSchedule();
            }

            return retVal;

        }

        public static Persist::EntityCollection<RscUseRecord> GetPatByStatusAndVisitTypeOne(string rscId, DateTime date)
        {
            // The same date condition as LoadByRscIdAndDate, limited to RscType 1. The filter name
            // is passed as a literal and must match its DefineFilter attribute.
            return Persist::EntityCollection<RscUseRecord>.LoadByFilter(
                "LoadByRscIdDateTypeOne",
                new object[] { rscId, date });
        }

    }
}
