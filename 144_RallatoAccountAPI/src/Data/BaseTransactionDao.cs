using System;
using System.Collections.Generic;
using System.Linq;

using Rallato.AccountAPI.Payments;
using Rallato.Persist.Core;
using Rallato.POAssist;
using IConnection = Rallato.Persist.Common.IConnection;
using Rallato.POAssist.Account;
using Rallato.Common.Finance;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.PORep.Production;

namespace Rallato.AccountAPI.Data
{
    /// <summary>
    /// Before and after values of a transaction, used to build audit-trail entries. Data and
    /// InitialData are left untyped here and hidden by the generic subclass.
    /// </summary>
    public class TransactionAuditLogData
    {
        public string GuarantorName { get; set; }

        public string ProviderId { get; set; }

        public string InitialProviderId { get; set; }

        public DateTime Date { get; set; }

        public DateTime InitialDate { get; set; }

        public decimal InitialAmount { get; set; }

        public decimal Amount { get; set; }

        public object Data { get; set; }

        public object InitialData { get; set; }
    }

    public class TransactionAuditLogData<T> : TransactionAuditLogData
    {
        /// <summary>
        /// Hides the base properties with new, so code holding the base type reads the base Data,
        /// not this one. The two are separate storage.
        /// </summary>
        public new T Data { get; set; }

        public new T InitialData { get; set; }
    }

    /// <summary>
    /// Shared data access for transaction editing: family members, providers, transaction lists and
    /// fixed-width audit lines.
    /// </summary>
    internal abstract class BaseTransactionDao : IFamilyMembersProvider
    {
        #region Static

        protected const string ChangedDateAuditLine = "-<INITIAL ENTRY, CHANGED DATE>-";
        protected const string DeletedAuditLine = "-<DELETED>-";

        /// <summary>
        /// "Procedure Entry has been Split" message
        /// </summary>
        /// <remarks>Left intact so as not to make audit fool.</remarks>
        protected const string SplitAuditMark = "[SPLIT]";

        #endregion

        #region Fields

        private IEnumerable<ITransactionPatient> _familyMembers;

        private IEnumerable<ITransactionProvider> _providers;

        #endregion

        public BaseTransactionDao()
        {
            _familyMembers = new List<ITransactionPatient>();
        }

        #region IFamilyMembersProvider members

        IEnumerable<ITransactionPatient> IFamilyMembersProvider.FamilyMembers
        {
            get { return _familyMembers; }
        }

        #endregion

        public DateTime GetServerDateTime()
        {
            try
            {
                return ServerTime.Now;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error retrieve server date and time: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns this dao as <see cref="IFamilyMembersProvider"/>. <paramref name="patient"/> must be a family member
        /// or a head of family.
        /// </summary>
        public IFamilyMembersProvider AsFamilyMembersProvider(ITransactionPatient patient)
        {
            // Reloads the family list only when the patient is not already in it, so the next
            // member of the same family reuses the cached list.
            if (_familyMembers == null || !_familyMembers.Contains(patient))
            {
                _familyMembers = patient.FamilyList;
            }

            return this;
        }

        /// <summary>
        /// Retrieves providers from database.
        /// </summary>
        public IEnumerable<ITransactionProvider> LoadProviders(bool cachedValues)
        {
            try
            {
                // The provider query is deferred, so even a cached value re-reads the user cache
                // each time it is enumerated. Only dentists and hygienists are returned.
                if (!cachedValues || _providers == null)
                {
                    _providers = from p in RallatoSysCache.Users.All
                                 where p.Type == EProviderType.PrimaryProvider || p.Type == EProviderType.SecondaryProvider
                                 select p;
                }

                return _providers;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error load Providers IDs from the database: " + e.Message);
                return Enumerable.Empty<ITransactionProvider>();
            }
        }

        /// <summary>
        /// Retrieves transactions list from database.
        /// </summary>
        public virtual IEnumerable<ITransactionEntry> LoadTransactionsFor(string providerId, int guarantorId)
        {
            try
            {
                using (Connection connection = Manager.GetNewConnection())
                    return ProcLogRecord.ByGuarIdNoZeroForProvider(guarantorId, providerId, connection);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error load transactions : " + e.Message);
                return Enumerable.Empty<ITransactionEntry>();
            }
        }

        /// <summary>
        /// Prepare audit line in order that it will be displayed in the Audit trail
        /// </summary>
        protected virtual string BuildAuditLine(decimal fullAmount, DateTime date, IAdjustmentType adjustmentType,
                                                string patientName, string providerId, bool isSplit)
        {
            // The '+' or '-' prefix uses the same sign convention as the description markers of
            // adjustment definitions.
            string description = (adjustmentType.IsChargeType ? "+" : "-") + adjustmentType.Description;

            return BuildAuditLine(fullAmount, date, description, patientName, providerId, isSplit);
        }

        /// <summary>
        /// Prepare audit line in order that it will be displayed in the Audit trail
        /// </summary>
        protected virtual string BuildAuditLine(decimal fullAmount, DateTime date, String description,
                                                string patientName, string providerId, bool isSplit)
        {
            // The columns are date 11, patient 31, description 28, amount right-aligned in 10, two
            // spaces, then provider. That gives 82 characters before the provider. A name longer
            // than 31 characters is not cut and pushes the later columns to the right.
            String dateAsString = date.ToShortDateString();
            String amountAsString = String.Format("{0:0.00}", fullAmount);
            // A split entry shows the split mark instead of a provider id.
            String providerAsString = isSplit ? SplitAuditMark : providerId;

            const int MAX_DESCRIPTION_LENGTH = 28; // <--- we don't wanna change the legacy and we don't want resulting line legth exceeding 80

            // Truncation keeps the description within its 28-character column. For example, a
            // 40-character description keeps its first 28 characters.
            String descriptionExtract = description.Substring(0, Math.Min(MAX_DESCRIPTION_LENGTH, description.Length));

            String auditLine = String.Format("{0,-11}{1,-31}{2,-28}{3,10}{4,2}{5}",
                                             dateAsString, patientName, descriptionExtract,
                                             amountAsString, "  ", providerAsString);

            return auditLine;
        }

        /// <summary>
        /// Prepare audit line in order that it will be displayed in the Audit trail for line with pre and post declarations
        /// </summary>
        protected virtual string BuildAuditLine(decimal fullAmount, DateTime date, string preDescription, String description, string postDescription,
                                                string patientName, string providerId, bool isSplit)
        {
            String dateAsString = date.ToShortDateString();
            String amountAsString = String.Format("{0:0.00}", fullAmount);
            String providerAsString = isSplit ? SplitAuditMark : providerId;

            // Narrower than the other overload (26 characters) to make room for the 7-character
            // pre-description and the 2-character post-description columns.
            const int MAX_DESCRIPTION_LENGTH = 26; // <--- we don't wanna change the legacy and we don't want resulting line legth exceeding 80

            String descriptionExtract = description.Substring(0, Math.Min(MAX_DESCRIPTION_LENGTH, description.Length));

            String auditLine = String.Format("{0,-11}{1,-27}{2,-7}{3,-26} {4,-2}{5,7} {6}",
                                            dateAsString, patientName, preDescription, descriptionExtract, postDescription, amountAsString, providerAsString);

            return auditLine;
        }

        /// <summary>
        /// Write data to audit log
        /// </summary>
        protected virtual bool WriteAuditLog(EAuditType auditType, String firstLine, String secondLine,
                                             bool boldSecondLine, IConnection connection)
        {
            try
            {
                // Following line has been recently added so that it will correct behavior when secondLine is null.
                // This will fix bug 33418
                string secondLineWithBlankIfNull = string.IsNullOrWhiteSpace(secondLine) ? " " : secondLine;

                return connection.WriteAuditLog((int)auditType, firstLine, secondLineWithBlankIfNull, boldSecondLine);
            }
            catch (Exception e)
            {
                // We don't want stop executing file just because we have audit error
                Console.WriteLine(e.Message);
                // Audit failures are logged and reported as false, so the transaction itself still
                // goes ahead.
                return false;
            }
        }
    }
}
