using System.Collections.Generic;
using System.ComponentModel;
using System.Data;


namespace Rallato.PORep.ViewModels
{
    using System.ComponentModel;
    using System.Data;
    using System.Collections.Generic;

    public interface IFeeScheduleListViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Settable so the view can be rebound; the other members work against the loaded
        /// schedules.
        /// </summary>
        DataTable FilteredSchdTable { get; set; }

        int FeeScheduleId { get; set; } //get and set the feeschedule id for a selected schedule

        int OfficeDefaultFeeSchedule { get; }        //read only property of the office feeschedule stored in the database


        /// <summary>
        /// Narrows the rows shown in FilteredSchdTable according to the given text.
        /// </summary>
        void ApplyFilter(string filterText);
        /// <summary>
        /// Produces the selected schedules as text whose fields are joined with the given
        /// delimiter.
        /// </summary>
        string FeeScheduleReport(List<int> scheduleList, string delimiter);
        List<string> GetFeeScheduleNames(List<int> selectedFeeIDs);
        void LoadData();
        /// <summary>
        /// The flag controls whether a blank schedule row is included in the loaded data.
        /// </summary>
        void LoadData(bool includeBlank);
        bool ScheduleAttachedToInsurance(int id);
        bool ScheduleAttachedToPatient(int id);
        /// <summary>
        /// The Scheduled spelling is part of the contract; implementers must match it exactly.
        /// </summary>
        bool ScheduledAttachedToProvider(int id);
        /// <summary>
        /// A schedule that is still in use can be found with the attachment checks above.
        /// </summary>
        bool ScheduleIsBlank(int id);
        void SetOfficeDefault(int selectedScheduleID);
    }
}
