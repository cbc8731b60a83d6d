/*
 * Queues a route slip report: it builds a ReportRouteSlipRecord, fills its DODA options from the
 * huddle date and filter options, and inserts it. The date range follows the TodaysAppointments
 * option. Provider, employer, operatory and patient bounds are fixed-width byte fields made by
 * StringToByteArray.
 */
using System;
using System.Text;
using Rallato.Persist;
using Rallato.Shared.Nondb;
using PORep = Rallato.PORep;
using PORep2 = Rallato.PORep.Misc;
using Rallato.Shared.Legacy;

namespace RptDailyHuddle
{
    public class RouteSlipBuilder
    {
        private DatabaseData m_dataBaseData;
        
        public RouteSlipBuilder(DatabaseData dataBaseData)
        {
            m_dataBaseData = dataBaseData;
        }

        public void SendRouteSlipToBatch()
        {
            PORep2.ReportRouteSlipRecord routeSlipRec = new PORep2.ReportRouteSlipRecord();
            // The DODA record is edited here and set back onto routeSlipRec before Insert.
            PORep2.StandardReport_DODA dodaRec = routeSlipRec.GetCopyOfDodaRec();

            int stationID = LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram);

            routeSlipRec.Rptname = "PULLRSLP.RTC";
            routeSlipRec.Descript = "Patient Route Slip";
            routeSlipRec.Rptdate = System.DateTime.Today;
            
            dodaRec.Gender = (int)PORep2.EDodaGender.Yes;
            dodaRec.Output_Option = (int)PORep2.EDodaOutputOption.Batch;
            // The byte cast keeps only the low 8 bits of the station ID; 300 would become 44.
            dodaRec.Test_Pattern = (byte)stationID;
            FillDodaRec(ref dodaRec);

            // Must run before Insert so that the filled DODA values are on the record that is
            // inserted.
            routeSlipRec.SetDodaRec(dodaRec);


            routeSlipRec.Insert();
        }

        private void FillDodaRec(ref PORep2.StandardReport_DODA dodaRec)
        {
            System.DateTime startAppointment = m_dataBaseData.m_huddleDate;
            System.DateTime endAppointment = m_dataBaseData.m_huddleDate;

            dodaRec.Report_Date = PORep.RALLATODateConverter.ToRallatoDate(m_dataBaseData.m_huddleDate);

            // Start and end both default to the huddle date. The tomorrow option moves the start,
            // and any option value above TaskList moves the end to tomorrow.
            if (m_dataBaseData.m_filterOptions.TodaysAppointments == (int)ETodaysAppointments.TomorrowsAppointments)
                startAppointment = m_dataBaseData.m_tomorrowDate;

            if (m_dataBaseData.m_filterOptions.TodaysAppointments > (int)ETodaysAppointments.TaskList)
                endAppointment = m_dataBaseData.m_tomorrowDate;

            dodaRec.Date_Start = PORep.RALLATODateConverter.ToRallatoDate(startAppointment);
            dodaRec.Date_End = PORep.RALLATODateConverter.ToRallatoDate(endAppointment);


            // Space and '~' are the lowest and highest printable ASCII characters, so each
            // start/end pair spans from one to the other. Widths must match the field sizes: 5, 60
            // or 64 bytes.
            dodaRec.Provider_Start = this.StringToByteArray(" ", 5);
            dodaRec.Provider_End = this.StringToByteArray("~~~~", 5);
            dodaRec.Employer_Start = this.StringToByteArray(" ", 60);                
            dodaRec.Employer_End = this.StringToByteArray("~~~~", 60);
            dodaRec.Operatory_Start = this.StringToByteArray(" ", 5);
            dodaRec.Operatory_End = this.StringToByteArray("~~~~", 5);

            dodaRec.Patient_Start = this.StringToByteArray( " ", 60 );
            dodaRec.Patient_End = this.StringToByteArray( "~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", 60 );
            dodaRec.Pat_Idx2_Start = this.StringToByteArray( " ", 64 );
            dodaRec.Pat_Idx2_End = this.StringToByteArray( "~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", 64 );

            dodaRec.Min_Past_Due_Date = (int)EPastDueMinimumDate._0Day;
        }

        /// <summary>
        /// Returns exactly size bytes: the ASCII bytes of theString, cut off at size and
        /// zero-padded. For example, "~~~~" with size 5 gives four 0x7E bytes followed by one 0.
        /// </summary>
        private byte[] StringToByteArray( string theString, int size )
        {
            byte[] byteArray = new byte[size];
            for( int i = 0; i<size; i++ )
                byteArray[i] = 0;
            
            // ASCIIEncoding turns characters outside ASCII into '?' bytes.
            byte[] byteString = new ASCIIEncoding().GetBytes( theString );
            for( int i = 0; i<byteString.Length && i < size; i++ )
                byteArray[i] = byteString[i];

            return byteArray;
        }
    }
}
