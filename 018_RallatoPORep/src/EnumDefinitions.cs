/*
 * Defines enums for the PORep namespace; all use the default int type except ProcedureCodeType
 * (uint) and EDefaultColumnState (byte).
 */
namespace Rallato.PORep
{
   using System;

   #region Enums
   public enum ProcedureCodeType : uint
   {
      General			= 0,
      Other				= 1,
      SNODENT			= 2,
   };

   public enum EColumnSortStyle
   {
      Unsorted,
      Assending,
      Desending,
   }

   #region EPORepActions
   public enum EInitialStatus
   {
      /// <summary>
      /// Description attributes carry display text. Members after None are numbered implicitly, so
      /// AptSch is 1 and CcSet is 6.
      /// </summary>
      [System.ComponentModel.Description("None")]
      None = 0,
      [System.ComponentModel.Description("Appointment Scheduled")]
      AptSch,
      [System.ComponentModel.Description("Not at Home, Call Again")]
      NotHom,
      [System.ComponentModel.Description("Call Back, Not Ready")]
      CalBk,
      [System.ComponentModel.Description("Patient Will Call Us")]
      CallUs,
      [System.ComponentModel.Description("Do Not Call, Send a Card")]
      SndCrd,
      [System.ComponentModel.Description("Cont. Care Set")]
      CcSet,
   }

   public enum EColumnHAlign
   {
      Default,
      Left,
      Center,
      Right,
   }

   /// <summary>
   /// Flags values are single bits that combine, so Hide | ReadOnly is 0x03 and Undefined (0) means
   /// no state is set.
   /// </summary>
   [Flags]
   public enum EDefaultColumnState : byte
   {
      Undefined	= 0x00,
      Hide			= 0x01,
      ReadOnly		= 0x02,
      MultiLine	= 0x04,
   }

   public enum EChangeDefinition
   {
      None,
      Insert,
      Change,
      Delete,
      Merge,
   };
   #endregion EPORepActions

   public enum MultiCodeType : int
   {
      Standard = 0,
      Bridge = 1,
   }
   #endregion Enums
}
