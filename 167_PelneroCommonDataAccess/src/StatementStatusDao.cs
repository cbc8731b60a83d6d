/*
 * Records statement submission statuses as AccountSubmissionStatusRecord rows, skipping a fixed
 * set of status codes. Add without a connection forwards null, and Insert then opens its own
 * connection and closes it afterward; a caller's connection is used as given and left open.
 * Skipped statuses still report success, so callers see them the same as stored ones.
 */
using Pelnero.Common.Entities;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;

namespace Pelnero.Common.DataAccess
{
	public class StatementStatusDao : IStatementStatusDao
	{
		#region IStatementStatusDao

		/// <inheritdoc />
		public bool Add(StatementStatus statementStatus)
		{
			return Add(statementStatus, null);
		}

		/// <inheritdoc />
		public bool Add(StatementStatus statementStatus, IConnection connection)
		{
			// The four codes listed in SkipStatues are never written, yet Add still returns true
			// for them.
			if (SkipStatues(statementStatus))
			{
				return true;
			}

			return Insert(BuildStatementStatusRecord(statementStatus), connection);
		}

		#endregion IStatementStatusDao

		#region Private methods.

		private static bool SkipStatues(StatementStatus statementStatus)
		{
			switch (statementStatus.StatusCode)
			{
				case AccountSubmissionStatusCode.PostIdMappingCreated:
				case AccountSubmissionStatusCode.SubmissionFileCreated:
				case AccountSubmissionStatusCode.RebuildingZipFile:
				case AccountSubmissionStatusCode.RetryWithoutPelnero:
					return true;
			}

			return false;
		}

		private static bool Insert(AccountSubmissionStatusRecord record, IConnection connection)
		{
			bool ret;

			var runConnection = connection;
			// The same null test decides both opening here and closing below, so only a connection
			// created in this method gets closed.
			if (connection == null)
			{
				runConnection = Manager.GetNewConnection();
				runConnection.Open();
			}

			ret = new BasicRallatoDao(runConnection).Insert(record);

			if (connection == null)
			{
				runConnection.Close();
			}

			return ret;
		}

		private AccountSubmissionStatusRecord BuildStatementStatusRecord(StatementStatus statementStatus)
		{
			// StatusType and StatusCode are cast to byte for storage, so their enum values must
			// fit in 0 to 255.
			return new AccountSubmissionStatusRecord
			{
				SubmissionId = statementStatus.SubmissionId,
				StatementRefNum = statementStatus.StatementRefNum,
				StatusType = (byte)statementStatus.StatusType,
				Status = (byte)statementStatus.StatusCode,
				Message = statementStatus.Message,
				StatusDate = statementStatus.StatusDate
			};
		}

		#endregion Private methods.
	}
}
