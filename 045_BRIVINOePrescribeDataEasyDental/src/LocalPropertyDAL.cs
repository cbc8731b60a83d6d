/*
 * Stores and retrieves the eRx operating mode as a text note in NotesConsentTable_dat, identified
 * by the type NOTE_ERX_OPERATING_MODE and note id 1. The mode is written with
 * OperatingMode.ToString and read back by comparing the trimmed text against the names of NewCrop
 * and Standard, so any other text reads as None. SaveOperatingMode upserts in two statements on
 * one command: a count decides between INSERT and UPDATE. Both interface methods are implemented
 * explicitly, so callers reach them only through ILocalPropertyDAL, and both need the connection
 * from EasyDentalDAL.Connect to be open.
 */
using System;
using System.Data;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;


namespace BRIVINO.ePrescribe.Data.EasyDental
{
	/// <summary>
	/// LocalPropertyDAL implements the ILocalPropertyDAL interface
	/// </summary>
	class LocalPropertyDAL : TableDAL, ILocalPropertyDAL
	{
		/// <summary>
		/// Type value of the operating-mode note. It is formatted into every statement below, so
		/// all four must use it to address the same row.
		/// </summary>
		const int NOTE_ERX_OPERATING_MODE = 65;

		// LocalProperty SQL 
		private const string CountStr = "Select Count(*) from NotesConsentTable_dat where type = {0} and noteID =1";
		private const string InsertStr = "INSERT INTO NotesConsentTable_dat (Type, NoteID, Text) VALUES ({0}, 1, '{1}')";
		private const string UpdateStr = "UPDATE NotesConsentTable_dat set Text = '{0}' where Type = {1} and noteId = 1";
		private const string GetStr = "SELECT n.Text FROM NotesConsentTable_dat n WHERE n.type = {0} AND n.NoteId = 1";

		/// <summary>
		/// Retrieve Operating Mode 
		/// </summary>
		/// <returns>OperatingMode</returns>
		OperatingMode ILocalPropertyDAL.GetOperatingMode()
		{

			TraceLog.LogInformation("LocalProperty.Get Begin");
			OperatingMode opMode = OperatingMode.None;

			if (this.deConnection.State == System.Data.ConnectionState.Open) 
			{
				using(OdbcCommand deCommand = deConnection.CreateCommand())
				{
					// Only the first matching row is used.
					deCommand.CommandText = string.Format(GetStr, NOTE_ERX_OPERATING_MODE);
					deCommand.CommandType = CommandType.Text;
					Encrypt(deCommand);

					using(OdbcDataReader reader = deCommand.ExecuteReader())
					{
						// When no note is stored yet, the result stays OperatingMode.None.
						if (reader.Read())
						{
							opMode = GetOperatingModeFromReader(reader);
						}
						reader.Close();
					}
				}
			}
			else 
			{
				TraceLog.LogError("LocalProperty.Get: Connection is not open.");
			}

			return opMode;
		}

		/// <summary>
		/// Gets the OperatingMode from the database result
		/// </summary>
		/// <param name="reader">SQL database output</param>
		/// <returns>The OperatingMode</returns>
		private OperatingMode GetOperatingModeFromReader(OdbcDataReader reader)
		{
			OperatingMode opMode = OperatingMode.None;
			if (!reader.IsDBNull(0)) 
			{
				string dbString = reader.GetString(0).Trim();
				// The comparison is exact after trimming. For example, "Standard  " maps to
				// Standard, but "standard" falls through to None.
				if (dbString == OperatingMode.NewCrop.ToString())
				{
					opMode = OperatingMode.NewCrop;
				}
				else if (dbString == OperatingMode.Standard.ToString())
				{
					opMode = OperatingMode.Standard;
				}
			}
			return opMode;
		}

		/// <summary>
		/// Save the Operating Mode
		/// </summary>
		/// <param name="newOpMode">OperatingMode</param>
		/// <returns>bool</returns>
		bool ILocalPropertyDAL.SaveOperatingMode(OperatingMode newOpMode)
		{
			bool retVal = false;

			TraceLog.LogInformation("LocalProperty.Save: Begin");

			string opMode = newOpMode.ToString();

			if (this.deConnection.State == System.Data.ConnectionState.Open)
			{
				using (OdbcCommand deCommand = deConnection.CreateCommand())
				{
					deCommand.CommandText = string.Format(CountStr, NOTE_ERX_OPERATING_MODE);
					deCommand.CommandType = System.Data.CommandType.Text;

					this.Encrypt(deCommand);
					// The (Int32) cast is an unboxing conversion, so it succeeds only when the
					// driver returns the count boxed as Int32.
					object result = deCommand.ExecuteScalar();

					int count = 0;
					if (result != null)
						count = (Int32)result;

					// With no row, the mode is inserted. With one or more rows, every row with
					// this type and note id 1 is updated, so duplicate rows make rowsAffected
					// exceed 1 and the method returns false.
					if(count < 1)
					{
						deCommand.CommandText = string.Format(InsertStr, NOTE_ERX_OPERATING_MODE, opMode);
						TraceLog.LogInformation("LocalPropertyDAL::Save Insert CommandText = " 
												+ deCommand.CommandText);
					}
					else
					{
						deCommand.CommandText = string.Format(UpdateStr, opMode, NOTE_ERX_OPERATING_MODE);
						TraceLog.LogInformation("LocalPropertyDAL::Save Update CommandText = " 
												+ deCommand.CommandText);
					}

					// Encrypt is applied again because CommandText was replaced after the count
					// ran.
					Encrypt(deCommand);
					int rowsAffected = deCommand.ExecuteNonQuery();

					// Success requires exactly one affected row, for either the insert or the
					// update.
					if (rowsAffected == 1) 
					{
						retVal = true;
					}
				}
			}
			else 
			{
				TraceLog.LogError("LocalPropertyDAL.Save: Connection is not open.");
				retVal = false;
			}

			TraceLog.LogInformation("LocalPropertyDAL.Save: End");			
			return retVal;
		}
	}
}
