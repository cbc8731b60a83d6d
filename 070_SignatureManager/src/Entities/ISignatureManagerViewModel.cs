/*
 * View-model contract: a from/to date range plus an observable collection of list rows for
 * binding.
 */
using System;
using System.Collections.ObjectModel;

namespace SignatureManager.Entities
{
    public interface ISignatureManagerViewModel
    {
        DateTime DateFrom { get; set; }
        DateTime DateTo { get; set; }

        ObservableCollection<SignatureManagerListData> ListData { get; set; }
    }
}
