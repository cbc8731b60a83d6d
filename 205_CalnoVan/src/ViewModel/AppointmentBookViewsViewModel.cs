/*
 * Lists the numbered appointment book views kept in application settings, shows them as grid rows,
 * and lets the user create, edit or delete them through a native appointment book library that is
 * given the main window handle. LoadDataImplementation fills the grid from LoadApptBookList and
 * sets the flag that enables the New command. That flag is cleared once all twelve view slots are
 * used. Edit and delete turn the selected row's two-character id into a number with
 * ConvertCharArrayToInt and pass it to the native calls. Create reloads the list afterwards, so
 * the grid and the limit follow the new state.
 */
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Rallato.Shared.Nondb;

namespace CalnoVan.ViewModel
{
    public class AppointmentBookViewsViewModel : GridPageViewModelBase<AppointmentBookContainer>
    {
        /// <summary>
        /// Read by the New command's can-execute check each time WPF queries it. Every load sets it
        /// to true and a nonzero native delete result sets it to true; a load that counts twelve
        /// views sets it to false.
        /// </summary>
        private bool m_canAddApptBookView;
        /// <summary>
        /// Number of view slots probed in settings (keys View1 to View12) and the size of the array
        /// LoadApptBookList fills.
        /// </summary>
        private const int MAX_APPT_BOOK_VIEWS_COUNT = 12;

        /// <summary>
        /// Each native call receives the main window's handle. The create and delete results are
        /// compared with zero, and the edit result is ignored.
        /// </summary>
        [DllImport("ApptbookDLL.dll", SetLastError = false, CharSet = CharSet.Ansi,
           CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int APPTBOOK_CreateApptBookViewWrapper(IntPtr hWnd);

        [DllImport("ApptbookDLL.dll", SetLastError = false, CharSet = CharSet.Ansi,
           CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int APPTBOOK_EditApptBookViewWrapper(IntPtr hWnd, int selView);

        [DllImport("ApptbookDLL.dll", SetLastError = false, CharSet = CharSet.Ansi,
           CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int APPTBOOK_DeleteApptBookViewWrapper(IntPtr hWnd, int selectedRowNumber);

        public ICommand EditCommand
        {
            get
            {
                // Each get builds a new RelayCommand. Edit is always enabled, and the method
                // itself returns early when no row is selected.
                return new RelayCommand(
                    EditAppointmentBookView,
                    () => true
                    );
            }
        }

        public ICommand NewCommand
        {
            get
            {
                // The can-execute lambda reads m_canAddApptBookView at query time, so the button
                // follows the latest load or delete.
                return new RelayCommand(
                    NewAppointmentBookView,
                    () => m_canAddApptBookView
                    );
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new RelayCommand(
                    DeleteAppointmentBookView,
                    () => true
                );
            }
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {
        }

        protected override void LoadDataImplementation()
        {
            IntPtr hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            ApptBooks appointmentBooks = new ApptBooks();
            m_canAddApptBookView = true;

            // Returns how many View keys have a non-empty value. Only entries whose Row text was
            // set are added below, so empty slots never appear in the grid.
            int countApptBooks = LoadApptBookList(ref appointmentBooks);
            if (countApptBooks != 0)
            {
                GridData.Clear();
                foreach(var appt in appointmentBooks.AppointmentBooks)
                {
                    if (!string.IsNullOrEmpty(appt.Row))
                    {
                        var apptBookContainer = new AppointmentBookContainer();
                        apptBookContainer.AppointmentBook = appt;
                        GridData.Add(apptBookContainer);
                    }
                }
                m_canAddApptBookView = true;
            }
            // Exactly twelve views fill every slot, so the New command stays disabled until a
            // delete frees one.
            if(countApptBooks == MAX_APPT_BOOK_VIEWS_COUNT)
            {
                m_canAddApptBookView = false;
            }

            CheckProvidersAndOperatories();

            RaisePropertyChanged("GridData");
        }
        private void EditAppointmentBookView() 
        {
            IntPtr hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem == null) return;
            // The row id's characters become the view number handed to the native edit dialog; for
            // example, id "07" gives 7.
            int selectedRowNumber = ConvertCharArrayToInt(SelectedItem.AppointmentBook.Id);
            string apptViewName = SelectedItem.AppointmentBookView;

            APPTBOOK_EditApptBookViewWrapper(hWnd, selectedRowNumber);
        }

        private void NewAppointmentBookView()
        {
            IntPtr hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;

            // The reload below recomputes the flag from the settings count and refreshes the grid
            // with the created view.
            m_canAddApptBookView = APPTBOOK_CreateApptBookViewWrapper(hWnd) != 0;
            LoadDataImplementation();
        }

        private void DeleteAppointmentBookView()
        {
            IntPtr hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem == null) return;
            int selectedRowNumber = ConvertCharArrayToInt(SelectedItem.AppointmentBook.Id);

            // The row leaves the grid before the native delete runs. A nonzero native result
            // re-enables New, since a slot is now free.
            GridData.Remove(SelectedItem);
            if (APPTBOOK_DeleteApptBookViewWrapper(hWnd, selectedRowNumber) != 0)
            {
                m_canAddApptBookView = true;
            }
            RaisePropertyChanged("GridData");
        }

        private int LoadApptBookList(ref ApptBooks apptBooks)
        {
            apptBooks.AppointmentBooks = new AppointmentBook[MAX_APPT_BOOK_VIEWS_COUNT];

            string section = "View";
            int countApptBooks = 0;
            // Slots are numbered from 1, so viewNumber runs from 1 to 12 and maps to array index
            // viewNumber - 1.
            for (int viewNumber = 1; viewNumber < MAX_APPT_BOOK_VIEWS_COUNT + 1; viewNumber++)
            {
                string key = section + viewNumber.ToString();
                if (!string.IsNullOrEmpty(RegFuncs.GetAppSettingsString("APPTBOOK", key, string.Empty)))
                {
                    // The Row text shows the slot number twice; for example, slot 3 gives "03 -
                    // F3".
                    apptBooks.AppointmentBooks[viewNumber - 1].Row = string.Format("{0:00} - F{1}", viewNumber, viewNumber);
                    countApptBooks++;
                }
            }
            return countApptBooks;
        }
        private static int ConvertCharArrayToInt(char[] charArray) 
        {
            // Reads the first two characters as the tens and units digits: {'1','2'} gives 2 +
            // 1*10 = 12. The array needs at least two elements. A non-digit character counts as
            // -1, because char.GetNumericValue returns -1 for it.
            return ((int)char.GetNumericValue(charArray[1]) + (int)char.GetNumericValue(charArray[0]) * 10);
        }
    }
}
