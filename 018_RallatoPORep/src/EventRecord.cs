using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep
{
    [TableMapping("ApptEvent")]                       // Maps to table 'apptevent'
    [DefineFilter(SEL_LT_DATE, "eventDate < ?", "@Eventdate")]      // Selects all events that go on earlier than the specified date

    public class EventRecord : Persistent
    {
        //
        // Constants used to refer to specific filters
        //
        private const String SEL_LT_DATE = "LoadLTDate";

        private int _appteventrecid;
        private string _opid;
        private DateTime _eventdate;
        private int _starttime;
        private int _endtime;
        private string _descript;
        private int _eventseriesid;

        // Parameterless constructor used for Tools
        public EventRecord() { }

        // Parameterized constructor to create a EventRecord.  Loads record by primary key 
        public EventRecord(int apptEventRecId)
        {
            Load<EventRecord>(apptEventRecId);
        }

        /// <remarks/>
        [ColumnMapping("Appteventrecid")] 
        [AutoNumber]
        public int ApptEventRecId
        {
            get { return _appteventrecid; }
            set { if (_appteventrecid != value) { KeyValueChanged = true; Dirty = true; _appteventrecid = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Opid")] //ID of provider working appointment.
        public string OpId
        {
            get { return _opid; }
            set { if (_opid != value) { Dirty = true; _opid = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Eventdate")] //Date of appointment.
        public DateTime EventDate
        {
            get { return _eventdate; }
            set { if (_eventdate != value) { Dirty = true; _eventdate = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Starttime")]
        public int StartTime
        {
            get { return _starttime; }
            set { if (_starttime != value) { Dirty = true; _starttime = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Endtime")]
        public int EndTime
        {
            get { return _endtime; }
            set { if (_endtime != value) { Dirty = true; _endtime = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Descript")] //Additional Information.
        public string Description
        {
            get { return _descript; }
            set { if (_descript != value) { Dirty = true; _descript = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Eventseriesid")]
        public int EventSeriesId
        {
            get { return _eventseriesid; }
            set { if (_eventseriesid != value) { Dirty = true; _eventseriesid = value; } }
        }

        public static EntityCollection<EventRecord> GetEventsLTDate(IConnection con, DateTime eventDate)  //Returns any drs dayplan info earlier than the specifed date  
        {
            return EntityCollection<EventRecord>.LoadByFilter(con, SEL_LT_DATE, eventDate);
        }

        /// <summary>
        /// delete the object
        /// </summary>
        /// <returns>true if entity is deleted, false otherwise.</returns>
        /// <example language="C#">
        /// if (obj.Delete())
        ///	  OnDeleteSuccess();
        /// </example>
        public bool Delete() { return this.Delete((IConnection)null); }

        public override bool Delete(IConnection con) { return this.Delete(con, false); }

        public bool Delete(IConnection con, bool deleteSeries)
        {
            bool success = false;

            IConnection localCon = con;
            if (con == null)
            {
                localCon = Manager.GetNewConnection();
                localCon.Open();
            }

           // delete event, if recurring event, delete event series as well
            try
            {
                int intDeleteSeries = 0; if (deleteSeries) { intDeleteSeries = 1; }
                SPParamTuple[] param = new SPParamTuple[]
                {
                    new SPParamTuple("_eventid", ApptEventRecId),
                    new SPParamTuple("deleteSeries", intDeleteSeries)
                };

                localCon.ExecuteSQLNonQuery(String.Format("call {0}(?,?)", "admin.p_sp_DeleteEvent"), param); //Execute the query
                success = true;
            }
            catch (Exception ex)
            {
                ex = ExceptionConverter.ConvertVeltalinException(ex);
                Console.WriteLine("An exception occured executing DELETE Event: " + ex.Message);
                throw ex;
            }

            if (con == null)
            {
                localCon.Close();
                localCon.Dispose();
            }

            return success;
        }
    }
}
