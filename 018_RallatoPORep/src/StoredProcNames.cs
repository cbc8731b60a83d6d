/*
 * Holds stored procedure names as constants, each prefixed with the admin schema, so callers refer
 * to a procedure by identifier rather than retyping the string.
 */
namespace Rallato.PORep
{
   /// <summary>
   /// Internal, so these names are visible only inside this assembly; identifiers need not echo
   /// their values, as RS_VALIDATEAPPTRSC shows.
   /// </summary>
   internal static class StoredProcNames
   {
      public const string ADD_DEFINITION = "admin.add_definition";
      public const string P_SP_UPDATEAPPTHISTDTX = "admin.p_sp_updateappthistdtx";
      public const string P_SP_UPDATEAPPTHISTEX = "admin.p_sp_updateappthistex";
      public const string RS_VALIDATEAPPTRSC = "admin.rs_validaterscuse";
      public const string RS_VALIDATEEVENTRSC_TIMEBLOCKS = "admin.rs_validatersceventtimeblocks";
      public const string RS_WRITEEVENTRSC = "admin.rs_rscwriteevent";

      /// <summary>
      /// The appointment and event procedures below use mixed-case names inside the admin schema.
      /// </summary>
      public const string P_SP_CreateAppointment = "admin.p_sp_AddPatientAppointment";
      public const string P_SP_CreateNPAppointment = "admin.p_sp_AddNewPatientAppointment";
      public const string SP_EditAppointment = "admin.p_sp_EditPatientAppointment";
      public const string SP_DeleteAppointment = "admin.p_sp_DeleteAppointmentEx";
      public const string SP_BreakAppointment = "admin.p_sp_BreakAppointment";
      public const string SP_BuildAppointmentReasonInfo = "admin.SP_BuildAppointmentReasonInfo";
      public const string SP_DeleteEvent = "admin.p_sp_DeleteEvent";
      public const string SP_GetPatientBalance = "admin.sp_getpatientbalance";
      public const string P_SP_AddLogFileEntry = "admin.p_sp_addlogfileentry";
   }
}
