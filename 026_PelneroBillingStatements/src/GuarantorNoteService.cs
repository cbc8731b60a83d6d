/*
 * Gathers three pieces of note data for one guarantor over a caller-supplied connection: the
 * account note, the billing statement note and the date that statement note runs until. It returns
 * them together in one GuarantorNotes object. Each value comes from a separate DAO call, and the
 * connection is used but never opened or closed here.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Brivino.Core;

namespace Pelnero.BillingStatements
{
	public class GuarantorNoteService
	{
		public static IFactory<GuarantorNoteService> Factory { get; set; }

		private readonly IAccountNoteDao accountNoteDao;
		private readonly IGuarantorNoteDao guarantorNoteDao;

		public GuarantorNoteService(IAccountNoteDao accountNoteDao, IGuarantorNoteDao guarantorNoteDao)
		{
			this.accountNoteDao = accountNoteDao;
			this.guarantorNoteDao = guarantorNoteDao;
		}

		public GuarantorNotes Execute(int guarId, IConnection connection)
		{
			var guarantorNote = accountNoteDao.LoadAccountNote(guarId, connection);
			var billingStatementNote = guarantorNoteDao.LoadGuarantorNote(guarId, connection);
			var billingStatementUntilDate = guarantorNoteDao.LoadGuarantorNoteDate(guarId, connection);

			var notes = new GuarantorNotes
			{
				AccountNote = guarantorNote,
				BillingStatementNote = billingStatementNote,
				BillingStatementUntilDate = billingStatementUntilDate
			};

			return notes;
		}
	}
}
