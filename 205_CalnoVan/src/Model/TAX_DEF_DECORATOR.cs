/*
 * Copies a DEF_REC into an object whose properties are read-only. Its fixed-width char arrays
 * become trimmed strings, and its OLE Automation date number becomes a DateTime. Each
 * ColumnMapping attribute pairs a property with a column name.
 */
using System;
using Rallato.Persist;
using Rallato.PORep;
using CalnoVan.ViewModel;

namespace CalnoVan.Model
{
	public class TAX_DEF_DECORATOR
	{
		public TAX_DEF_DECORATOR(DEF_REC tax_def)
		{
			// The char arrays are padded with '\0', and Trim strips them from both ends. For
			// example, {'A','B','\0','\0'} becomes "AB".
			DELFLD = (new string(tax_def.DELFLD).Trim('\0'));
			// The whole part of the stored double counts days and the fractional part is the time
			// of day, so a value ending in .5 means noon.
			AutoModifiedTimeStamp = DateTime.FromOADate(tax_def.AutoModifiedTimeStamp);
			Type = tax_def.Type;
			DefID = tax_def.DefID;
			Percent = tax_def.percent;
			BFlagRound = tax_def.bFlagRound;
			BFlagProc_Adj = tax_def.bFlagProc_Adj;
			Proc_Adj_ID = tax_def.Proc_Adj_ID;
			TaxDiscDescription = (new string(tax_def.TaxDiscDescription).Trim('\0'));
			FeeScheduleType = tax_def.FeeScheduleType;
		}

		//DEF_REC existing fields with an attribute
		public string DELFLD { get; private set; }

		[ColumnMapping("automodifiedtimestamp")]
		public DateTime AutoModifiedTimeStamp { get; private set; }

		[ColumnMapping("type")]
		public byte Type { get; private set; }

		[ColumnMapping("defid")]
		public byte DefID { get; private set; }

		[ColumnMapping("percent")]
		public int Percent { get; private set; }

		[ColumnMapping("flaground")]
		public byte BFlagRound { get; private set; }

		[ColumnMapping("flagprocadj")]
		public byte BFlagProc_Adj { get; private set; }

		[ColumnMapping("procadjid")]
		public int Proc_Adj_ID { get; private set; }

		[ColumnMapping("taxdiscdescription")]
		public string TaxDiscDescription { get; private set; }
		
		[ColumnMapping("feescheduletype")]
		public byte FeeScheduleType { get; private set; }

	}
}
