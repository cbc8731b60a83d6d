/*
 * Declares print option lists and PrintReceiptOption defaults, with one default chosen per
 * IDataId.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.Settings
{
    public interface IPrintOptionsService
    {
        List<PrintOptionsViewModel> Load();
        List<PrintOptionsViewModel> GetBatchInsuranceReceiptOptionOnly();
        PrintReceiptOption GetDefaultOption(IDataId dataId);
        /// <summary>
        /// This is a read-only property, not a method, despite its Get name.
        /// </summary>
        PrintReceiptOption GetInsurancePaymentOption { get; }
    }
}
