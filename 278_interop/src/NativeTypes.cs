// The native core's header types that the mixed-mode bridge's functions take (windows.h handles, the
// core's records and enums). The code reads the records at fixed byte offsets (see
// ProcedureCompleteHelperWrapper.ParseProcedureRecord, EditAppointmentWrapper.BuildApptRecFromStruct,
// Module1._BuildAppointmentReasonInfo); the named fields below are the ones that the code reads by name,
// at those same offsets, and the sizes are the extent the code reads.
using System.Runtime.InteropServices;

/// <summary>windows.h DECLARE_HANDLE(HWND).</summary>
public struct HWND__
{
    public int unused;
}

/// <summary>windows.h DECLARE_HANDLE(HINSTANCE).</summary>
public struct HINSTANCE__
{
    public int unused;
}

/// <summary>
/// The core's packed procedure record (186 bytes), also used for ledger adjustments.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 186)]
public unsafe struct PROCEDURE
{
    [FieldOffset(13)] public int PatNum;
    [FieldOffset(17)] public int ProcNum;
    /// <summary>The guarantor id.</summary>
    [FieldOffset(21)] public int DominantDocNum;
    /// <summary>For an adjustment the code id slot holds the adjustment type (a definition id).</summary>
    [FieldOffset(31)] public short AdjustmentTypeId;
    [FieldOffset(45)] public fixed sbyte ProviderId[4];
    /// <summary>The amount in cents.</summary>
    [FieldOffset(51)] public int Fee;
}

/// <summary>The core's packed appointment record, read by offsets only.</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 322)]
public struct APPT_REC
{
}

/// <summary>The core's list of operatories that an event cannot take (the appointment book fills it; read by pointer only).</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct OP_UNAVAILABLE
{
}

/// <summary>The appointment reason details that _BuildAppointmentReasonInfo fills (106 bytes).</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 106)]
public struct APPT_REASON_INFO
{
}

/// <summary>The insurance estimate of one procedure (money in cents), filled item by item.</summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct PROCEDURE_EST_DATA
{
    public int uscusFee;
    public int allowFee;
    public int patPortion;
    public int carrierPortion;
    public int policyMaxApply;
    public int patMaxApply;
    public int patDeductApply;
    public int dedPatFee;
    public int remFam;
    public int priorConsumed;
    public int carrPortionSpl;
    public int carrierPortionCal;
    public int claimStatus;
    public int covVariable21;
    public int covVariable22;
}

/// <summary>The result of GetRequiredAttachmentsForClaim.</summary>
public enum EATTACH_REQ_ATTACH_RETURNTYPE
{
    EATTACH_REQ_ATTACH_NONE = 0,
    EATTACH_REQ_ATTACH_FOUND,
    EATTACH_REQ_ATTACH_EMPTY,
    EATTACH_REQ_ATTACH_ERROR
}

/// <summary>
/// The core's document formats; PDF and the spreadsheet formats carry the numbers of
/// Rallato.Common.Documents.EDocumentFormat (PDF, Excel), as _DoPrintOfficeDocument casts them across;
/// XLSX follows the managed enum's last member.
/// </summary>
public enum EDOCUMENTFORMAT
{
    EDT_PDF = 2,
    EDT_XLS = 4,
    EDT_XLSX = 13
}
