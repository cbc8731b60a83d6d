/*
 * Converts raw native appointment buffers into AppointmentRecord objects and handles the
 * user-facing side of validating and saving them. BuildApptRecFromStruct reads each field from a
 * fixed byte offset. GetDate, BuildProcIDList and BuildProcTypeList decode the dates and the
 * procedure arrays, and BuildApptRec routes to BuildApptRecFromStruct. ValidateEventRsc checks an
 * event's operatories and time blocks and returns an EApptSaveStatus code as an int.
 * ShowFriendlyException turns error codes found in exception text into message boxes. Both of
 * these show extra debug dialogs when the APPTBOOK Debug setting is nonzero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Appointment;
using Rallato.PORep;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;  

public class EditAppointmentWrapper
    {

        /// <summary>
        /// Starts from CANCEL and reaches OK only when both checks finish and the user does not
        /// decline the time block prompt. Answering No throws, so the catch keeps CANCEL. An
        /// exception whose message contains 52304 shows the closed-operatory prompt and returns
        /// APPTSAVECANCEL; any other exception leaves CANCEL.
        /// </summary>
        public unsafe int ValidateEventRsc(int sTimeUnit, int eTimeUnit, int startDate, int endDate, String opList, bool bAllDayChecked, byte bCheckedDays, bool bPerfectEnabled, int oldEventID, int unavailableoplistptr, int unavailablelistsize, int unavailcount)
        {
            string msgCaption = "Pelnero Appointment"; 
            int retVal = (int)AppointmentRecord.EApptSaveStatus.CANCEL;
            try
            {               
                OP_UNAVAILABLE* unavailOpList = (OP_UNAVAILABLE*)unavailableoplistptr;
                List<Tuple<String, DateTime>> unavailOpTuple =  AppointmentRecord.ValidateEventOperatoryRSC(sTimeUnit,  eTimeUnit,  startDate,  endDate,  opList, bAllDayChecked,  bCheckedDays,  bPerfectEnabled,  oldEventID);

                // Time blocks do not stop the event by themselves; they only raise the Yes/No
                // prompt below.
                bool hasTimeBlock = AppointmentRecord.ValidateEventTimeBlockRSC(sTimeUnit, eTimeUnit, startDate, endDate, opList, bAllDayChecked, bCheckedDays, bPerfectEnabled, oldEventID);
                if (hasTimeBlock)
                {
                    if (MessageBox.Show("This Event is being scheduled where there are one or more Time Blocks.  Schedule Event?", msgCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        throw new Exception("User Aborted Operation");
                }
                retVal = (int)AppointmentRecord.EApptSaveStatus.OK;
            }
            catch (Exception ex)
            {
                Console.WriteLine("An Exception was encountered while validating event resources: " + ex.Message);
                if(ex.Message.Contains("52304"))
                {
                    MessageBox.Show("Operatory is already closed.\nPlease specify a Start and End time for the Event", msgCaption, MessageBoxButtons.OK);
                    retVal = (int)AppointmentRecord.EApptSaveStatus.APPTSAVECANCEL;
                }
                // This debug dialog appears in addition to, and after, any 52304 prompt.
                if (RegFuncs.GetAppSettingsInt("APPTBOOK", "Debug", 0) != 0)
                    MessageBox.Show(String.Format("Unable validate EVENT rsc : {0}", ex.Message), msgCaption);
            }
            return retVal;
        }
        /// <summary>
        /// Looks up the member whose name matches o.ToString() and returns its DescriptionAttribute
        /// text. It falls back to the ToString text when no member has that name or the member has
        /// no attribute. For an enum value this gives its declared Description, or its name if none
        /// is set.
        /// </summary>
        public static string GetApptEnumDescription(object o)
        {
            System.Type type = o.GetType();
            System.Reflection.MemberInfo[] memInfo = type.GetMember(o.ToString());
            if ((memInfo != null) && (memInfo.Length > 0))
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attrs != null) && (attrs.Length > 0))
                    return ((DescriptionAttribute)attrs[0]).Description;
            }
            return o.ToString();
        }

        /// <summary>
        /// Reads 20 consecutive 32-bit ints starting 196 bytes into the record. The last one starts
        /// at 196 + 19 * 4 = 272 and ends at byte 275, just before the ApptClass byte at 276. Every
        /// slot is added, zeros included, so the list always holds exactly 20 entries.
        /// </summary>
        public static unsafe List<int> BuildProcIDList(APPT_REC* appt_new)
        {
            List<int> ids = new List<int>();           
            // The pointer is cast to an integer before adding, so 196 counts bytes rather than
            // APPT_REC-sized steps.
            APPT_REC* t = (APPT_REC*)((Int64)appt_new + 196);
            UInt32 i  = 20;
            do
            {
                ids.Add((*(int*)(t)));
                // Moves forward by one int, that is 4 bytes.
                t = (APPT_REC*)((int*)(t) + 1);
                --i;
            } while (i > 0);
            return ids;
        }
         
        /// <summary>
        /// Reads 20 single bytes from offsets 286 through 305, ending just before the create date
        /// at 306, and widens each one to an int. Like the id list, it always holds 20 entries.
        /// </summary>
        public static unsafe List<int> BuildProcTypeList(APPT_REC* appt_new)
        {
            int i;
            List<int> types = new List<int>();

            i = 0;
            APPT_REC* t = (APPT_REC*)((Int64)appt_new + 286);
            do
            {
                types.Add(*((byte*)t + i));
                ++i;
            } while (i < 20);
            return types;
        }

        /// <summary>
        /// A stored 0 stands for no date and becomes DateTime.MinValue; every other value goes
        /// through RALLATODateConverter.
        /// </summary>
        public static DateTime GetDate(int date)
        {
            DateTime retDate;
            if(0 == date)
              retDate = DateTime.MinValue;
            else
                retDate = RALLATODateConverter.ToDateTime(date);

            return retDate;
        }

        /// <summary>
        /// Builds the record from appt_new and the given connection through BuildApptRecFromStruct.
        /// </summary>
        public static unsafe AppointmentRecord BuildApptRec(APPT_REC* appt_orig, APPT_REC* appt_new, Connection con)
        {
            return BuildApptRecFromStruct(appt_new, con);
        }
       
        /// <summary>
        /// Every byte offset here has to match the native APPT_REC layout, because a shifted offset
        /// reads whatever bytes sit there instead. The appointment id at offset 13 chooses the
        /// path. An id of 0 yields an empty new AppointmentRecord. Any other id goes with con to
        /// the loading constructor, and the buffer's values then overwrite its fields. Fixed text
        /// fields are read with a maximum length, for example the patient name from 41 bytes at
        /// offset 33.
        /// </summary>
        public static unsafe AppointmentRecord BuildApptRecFromStruct(APPT_REC* appt_new, Rallato.Persist.Common.IConnection con)
        {
            byte* record = (byte*)appt_new;
            AppointmentRecord apptRec; 
            if(0 == *(int*)(record + 13))
            {
                apptRec = new AppointmentRecord();
            }
            else
            {
                apptRec = new AppointmentRecord(*(int*)(record + 13), con);

            }
            apptRec.ApptId = *(int*)(record + 13);
            apptRec.AddlProv = Module1.ConvertCharBuffToString((sbyte*)(record + 186), 4);
            apptRec.Amount = *(int*)(record + 80);
            apptRec.ApptBrokenClass = *(record + 32);
            apptRec.ApptClass = *(record + 276);
            apptRec.ApptDate = GetDate(*(int*)(record + 17));
            apptRec.ApptFlag = *(record + 88);
            apptRec.IsNewPatient = *(record + 89) == 0 ? false : true;
            apptRec.ApptLength = *(short*)(record + 78);
            apptRec.ApptReason = Module1.ConvertCharBuffToString((sbyte*)(record + 112), 61);
            apptRec.ApptType = *(record + 176);
            apptRec.AutoUpdateCC = *(record + 182);
            apptRec.BrokenDate = GetDate(*(int*)(record + 84));
            // Procedure ids and types come from their own fixed blocks at offsets 196 and 286.
            apptRec.SetProcedureData(BuildProcIDList(appt_new), BuildProcTypeList(appt_new));
            apptRec.CreateDate = GetDate(*(int*)(record + 306));
            apptRec.FollowUp = *(short*)(record + 194);
            apptRec.LabCaseAppt = *(record + 185) == 1 ? true  : false;
            // The modified date is the current local time rather than a value from the buffer. The
            // executing and creating user ids below both come from the logged-in user.
            apptRec.ModifiedDate = DateTime.Now;
            apptRec.NewPatAddrId = *(int*)(record + 178);
            apptRec.OpId = Module1.ConvertCharBuffToString((sbyte*)(record + 22), 4);
            apptRec.OrgDate = GetDate(*(int*)(record + 316));
            apptRec.OrgTimeHr = *(record + 320);
            apptRec.OrgTimeMin = *(record + 321);
            apptRec.OtherId = *(record + 31);
            apptRec.PatientId = *(int*)(record + 74);
            apptRec.PatientName = Module1.ConvertCharBuffToString((sbyte*)(record + 33), 41);
            // Pattern is copied byte for byte from the 18 bytes at offsets 324 to 341, which end
            // right before the Reserved text at 342.
            byte[] t = new byte[18];
            int i = 0;
            byte* p = record + 324;

            do
            {
                t[i] = *(p + i);
                ++i;
            } while (i < 18);

             apptRec.Pattern = t;
            apptRec.Phone = Module1.ConvertCharBuffToString((sbyte*)(record + 95), 17);
            apptRec.Pinboard = *(record + 314);
            apptRec.ProviderId = Module1.ConvertCharBuffToString((sbyte*)(record + 27), 4);
            apptRec.RefByType = *(record + 184);
            apptRec.RefId = *(int*)(record + 190);
            apptRec.Reserved = Module1.ConvertCharBuffToString((sbyte*)(record + 342), 10);
            apptRec.RscType = *(record + 21);
            apptRec.RscType2 = *(record + 26);
            apptRec.RscType3 = *(record + 277);
            apptRec.SetAmount = *(record + 183);
            apptRec.StaffId = Module1.ConvertCharBuffToString((sbyte*)(record + 278), 4);
            apptRec.Status = *(record + 175);
            apptRec.TimeBlock = *(record + 177);
            apptRec.TimeHr = *(record + 173);
            apptRec.TimeMin = *(record + 174);
            apptRec.WorkstationId = *(record + 315);
            apptRec.ExecutingUser = Rallato.Shared.Legacy.Password.GetLoggedUserId();
            apptRec.CreatedByUserId = Rallato.Shared.Legacy.Password.GetLoggedUserId();
            // Tooth numbering comes from the General IntlToothNum application setting, defaulting
            // to 0.
            apptRec.IntlToothNumbering = (int)RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0);
            
            return apptRec;
        }

        /// <summary>
        /// Checks the exception text for known numeric codes in a fixed order, so when a message
        /// holds several codes the first branch listed wins. Code 52303 shows its own dialog at
        /// once, formatting the REASON_REQ description with appointment as its argument. It leaves
        /// msg null, so no second dialog follows. Every other matched code sets msg for a single
        /// error dialog. An unmatched message goes only to the console, with no dialog unless debug
        /// is on.
        /// </summary>
        public static void ShowFriendlyException(Exception e, String msgCaption)
        {
            String msg = null;

            if (e.Message.Contains("52303"))
            {
                EditAppointmentWrapper wrapper = new EditAppointmentWrapper();
                MessageBox.Show(string.Format(GetApptEnumDescription(Rallato.Common.Appointment.EApptRscFlags.REASON_REQ), "appointment"), msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
               
            }
           
            else if (e.Message.Contains("52304"))
            {
                EditAppointmentWrapper wrapper = new EditAppointmentWrapper();
                // The message text is the Description attribute of OPROLE_CLOSED, or its name if
                // it has none.
                msg = GetApptEnumDescription(Rallato.Common.Appointment.EApptRscFlags.OPROLE_CLOSED);
                     
            }

            else if (e.Message.Contains("52325") || e.Message.Contains("52325")) // AMOUNT
            {
                msg = "Invalid Amount";
            }
            else if (e.Message.Contains("51104")) // OPERATORY
            {
                msg = "An invalid operatory has been selected.";
            }
            else if (e.Message.Contains("51101")) // PROVIDER
            {
                msg = "An invalid provider has been selected.";
            }
            else if (e.Message.Contains("51102")) // PROVIDER_NOT_ACTIVE
            {
                msg = "Only active providers/staff may be selected.";
            }
            else if (e.Message.Contains("52319") || e.Message.Contains("52320")) // STIME, ETIME
            {
                msg = "An invalid time has been entered.";
            }
            else if (e.Message.Contains("51401"))
            {
                msg = "Linked referral is invalid.";
            }
            else if (e.Message.Contains("52310") || e.Message.Contains("52315") || e.Message.Contains("52316") || e.Message.Contains("52328")) // PROC, PROCTYPE, TP_ACCEPT_AMT, ADA_CODE_ID
            {
                msg = "An invalid procedure is currently linked.  Update reasons to continue.";
            }
            else if (e.Message.Contains("51105")) // STAFF
            {
                msg = "Invalid or inactive staff has been selected.";
            }
            else if (e.Message.Contains("51001"))
            {
                msg = "The patient associated with this appointment can no longer be found.  Please contact Pelnero Support.";
            }
            else
            {
                Console.WriteLine(e.Message);
            }

            if (msg != null)
            {
                MessageBox.Show(msg, msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // With APPTBOOK Debug nonzero, a further dialog adds the raw message and stack trace,
            // plus the inner exception message when there is one.
            if (RegFuncs.GetAppSettingsInt("APPTBOOK", "Debug", 0) != 0)
            {
                if (e.InnerException != null)
                    MessageBox.Show(String.Format("Unable to write appointment: {0}\n{1}\n{2}", e.Message, e.InnerException.Message, e.StackTrace), msgCaption);
                else
                    MessageBox.Show(String.Format("Unable to write appointment: {0}\n{1}", e.Message, e.StackTrace), msgCaption);
            }
        }

    }
