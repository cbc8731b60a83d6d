using System;
using System.Data;
using Rallato.Common;
using Rallato.Persist.Core;
using Rallato.PORep.FamilyFile;
using Rallato.PaymentImport.Entities.Daos;

namespace Rallato.PaymentImport.DataAccess
{
    /// <summary>
    /// The practice's statement submissions (admin.accountsubmissions): the QuickBill account a
    /// submitted statement belongs to, and the link of a posted payment to its submission
    /// (an entity link of type AccountSubmissionPayment: the payment, the submission, its statement).
    /// </summary>
    public class AccountSubmissionDao : IAccountSubmissionDao
    {
        public string GetQuickBillAccountId(string submissionId, string statementRefNum)
        {
            int submission;
            long statement;
            if (!int.TryParse(submissionId, out submission) || !long.TryParse(statementRefNum, out statement))
                return string.Empty;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT qbaccountid FROM admin.accountsubmissions WHERE submissionid = ? AND statementrefnum = ?";
                    AddParameter(command, "@submissionid", submission);
                    AddParameter(command, "@statementrefnum", statement);
                    object value = command.ExecuteScalar();
                    return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
                }
            }
        }

        public void CreatePaymentLink(string submissionId, string referenceId, int paymentId)
        {
            var link = new EntityLinkRecord
            {
                LinkType = EntityLinkType.AccountSubmissionPayment,
                Entityid = paymentId,
                ItemId = int.Parse(submissionId),
                Relationship = referenceId
            };
            if (!link.Insert())
                throw new InvalidOperationException("Cannot link payment " + paymentId + " to submission " + submissionId + ".");
        }

        private static void AddParameter(IDbCommand command, string name, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
