/*
 * One display row of a transaction: its date as a DateTime, and its name, code, description,
 * amount, provider and family as strings.
 */
using FamilyEdit.Interfaces;
using System;

namespace FamilyEdit.DTO
{
    public class TransactionDto : ITransactionDto
    {
        public DateTime Date { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Amount { get; set; }
        public string Prov { get; set; }
        public string Family { get; set; }
    }
}
