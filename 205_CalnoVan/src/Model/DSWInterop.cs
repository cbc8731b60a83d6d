/*
 * Declares a marshalable block of twelve appointment books and the contract shared by conversion
 * collections: loading data, running the conversion, and holding the current change action and
 * resource filter, with change notification.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Rallato.Shared.Nondb;
using System.Collections.Generic;
using CalnoVan.BaseClasses;
using Rallato.Shared.DswInfrastructure;
using CalnoVan.Model.Enum;
using System.Windows;
using Rallato.Common.Progress;

namespace CalnoVan.Model
{
    public struct ApptBooks
    {
        //12 is the number of appointment books
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public AppointmentBook[] AppointmentBooks;
    }

    public interface IConversionCollection : IEnumerable, INotifyPropertyChanged
    {
        void LoadData();
        void DoConversion();
        ChangesActionEnum CurrentAction { get; set; }
        EResourceType Filter { get; set; }
    }
}
