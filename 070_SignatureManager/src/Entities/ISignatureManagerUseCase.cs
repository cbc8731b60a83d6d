/*
 * Contract for fetching list data over a date range and for running from a start-up date.
 */
using System;

namespace SignatureManager.Entities
{
    public interface ISignatureManagerUseCase
    {
        SignatureManagerModel GetListData(DateTime dateFrom, DateTime dateTo);
        void Execute(DateTime startUpDate);
    }
}
