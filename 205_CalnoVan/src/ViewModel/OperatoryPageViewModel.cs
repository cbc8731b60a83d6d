/*
 * Drives the operatory grid page. Adding, editing, deleting, setting up and scheduling each pass
 * the main window handle and the selected record's RscId to native office or appointment-book
 * calls, then update GridData from the result. Two pseudo tabs switch the grid between normal
 * setup and an operatory-ID change mode, but the switch reaches the grid's IConversionCollection
 * only when SQLiteHelper.TrialMode is true. In that mode SaveData validates every record and
 * SetupData runs the collection's conversion. InitData must assign GridData from the setup model
 * before loading, because LoadDataImplementation casts it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.Model.Enum;
using Rallato.Persist;

namespace CalnoVan.ViewModel
{
  public class OperatoryPageViewModel: GridPageViewModelBase<RscOpRecordDecorator>, BasicModels.IUndoPageViewModel
  {
    /// <summary>
    /// This is the selected pseudo tab, whose Action decides the grid mode and which panel is
    /// visible.
    /// </summary>
    private ActionPageModel _currentFakeTab;

    #region Implmented Imports to OFFICE DLL

    /// <summary>
    /// The native dialog writes the new operatory's id into opId, and the call returns true only if
    /// an operatory was created.
    /// </summary>
    [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl,
      CharSet = CharSet.Ansi)]
    [return: MarshalAs(UnmanagedType.I1)]
    public static extern bool OFFICE_CreateOpWrapper(IntPtr hWnd, StringBuilder opId);

    [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl,
      CharSet = CharSet.Ansi)]
    [return: MarshalAs(UnmanagedType.I1)]
    public static extern bool OFFICE_EditOpWrapper(IntPtr hWnd, string opId);

    [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl,
      CharSet = CharSet.Ansi)]
    [return: MarshalAs(UnmanagedType.I1)]
    public static extern bool OFFICE_DeleteOpWrapper(IntPtr hWnd, string opId);

    [DllImport("ApptbookDLL.dll", CallingConvention = CallingConvention.Cdecl,
      CharSet = CharSet.Ansi)]
    [return: MarshalAs(UnmanagedType.I4)]
    public static extern int APPTBOOK_SetupOperatory(IntPtr hWnd, string opId);

    [DllImport("ApptbookDLL.dll", CallingConvention = CallingConvention.Cdecl,
      CharSet = CharSet.Ansi)]
    [return: MarshalAs(UnmanagedType.I4)]
    public static extern int APPTBOOK_ScheduleOperatory(IntPtr hWnd, string opId);

    #endregion

    #region Commands

    /// <summary>
    /// Each read of a command property builds a new RelayCommand, and every command here can always
    /// execute.
    /// </summary>
    public ICommand AddOperatoryCommand => new RelayCommand(AddOperatory);

    public ICommand DeleteCommand => new RelayCommand(Delete, () => true);

    public ICommand EditCommand => new RelayCommand(EditOperatory, () => true);

    public ICommand SetupCommand => new RelayCommand(SetupOperatory, () => true);

    public ICommand ScheduleCommand => new RelayCommand(Schedule, () => true);

    public ICommand UndoSetupCommand => new RelayCommand(UndoSetupCommandImpl);

    #endregion

    public OperatoryPageViewModel()
    {
      FakeTabCollection = new System.Collections.ObjectModel.ObservableCollection<ActionPageModel>();
      FakeTabCollection.Add(new ActionPageModel()
      {
        Title = "Operatory Setup",
        Action = ChangesActionEnum.None
      });

      FakeTabCollection.Add(new ActionPageModel()
      {
        Title = "Change Operatory ID",
        Action = ChangesActionEnum.ChangeOperatoryId,
        Help = "Select an operatory by marking the checkbox, then enter a new ID. The new ID cannot be the same as a New ID for any other operatory. The operatory ID will be changed in the live database. Changing an Operatory ID may re-order the display of operatories in the Appointment Book."
      });

      // The setter's as-casts tolerate a null GridData, so the first tab can be selected before
      // InitData assigns the collection.
      CurrentFakeTab = FakeTabCollection[0];

    }

    public System.Collections.ObjectModel.ObservableCollection<ActionPageModel> FakeTabCollection
    {
      get;
      private set;
    }

    public ActionPageModel CurrentFakeTab
    {
      get { return _currentFakeTab; }
      // When SQLiteHelper.TrialMode is false, the collection's action is forced to None and the
      // setter returns without raising any change notifications. Otherwise the tab's Action is
      // copied to the collection, and the properties that derive from it are re-notified.
      set
      {
        _currentFakeTab = value;
        if (!Rallato.Shared.DswInfrastructure.SQLiteHelper.TrialMode)
        {
          var gridData = GridData as IConversionCollection;
          if (gridData != null)
          {
            gridData.CurrentAction = ChangesActionEnum.None;
          }
          return;
        }
        var iConversionCollection = GridData as IConversionCollection;
        if (iConversionCollection != null)
        {
          iConversionCollection.CurrentAction = _currentFakeTab.Action;
        }
        RaisePropertyChanged("CurrentFakeTab");
        RaisePropertyChanged("GridSelection");
        RaisePropertyChanged("SetupPageVisibility");
        RaisePropertyChanged("ChangeIdPageVisibility");
        RaisePropertyChanged("GridData");
      }
    }

    /// <summary>
    /// The None action selects whole rows. Any other action, such as ChangeOperatoryId, selects
    /// single cells.
    /// </summary>
    public System.Windows.Controls.DataGridSelectionUnit GridSelection
    {
      get
      {
        if (this.CurrentFakeTab.Action == ChangesActionEnum.None)
        {
          return DataGridSelectionUnit.FullRow;
        }
        return DataGridSelectionUnit.Cell;
      }
    }

    public System.Windows.Visibility SetupPageVisibility
    {
      get
      {
        if (this.CurrentFakeTab.Action == ChangesActionEnum.None)
        {
          return Visibility.Visible;
        }
        return Visibility.Hidden;
      }
    }

    public System.Windows.Visibility ChangeIdPageVisibility
    {
      get
      {
        if (this.CurrentFakeTab.Action == ChangesActionEnum.ChangeOperatoryId)
        {
          return Visibility.Visible;
        }
        return Visibility.Hidden;
      }
    }

    /// <summary>
    /// Outside TrialMode, saving always succeeds. In TrialMode the first record whose
    /// SpecialChangesEntity.Validate returns a non-empty message blocks the save. For example, if
    /// the second of three records fails, the result is false and the third record is not checked.
    /// </summary>
    public override bool SaveData()
    {
      if (!Rallato.Shared.DswInfrastructure.SQLiteHelper.TrialMode)
      {
        return true;
      }
      foreach (var record in GridData)
      {
        if (!String.IsNullOrEmpty(((SpecialChangesEntity)record.Extension).Validate()))
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// In TrialMode this runs the collection's conversion and then returns to the first tab, which
    /// resets the grid action to None.
    /// </summary>
    public override void SetupData(PelneroSetupModel setupModel)
    {
      if (!Rallato.Shared.DswInfrastructure.SQLiteHelper.TrialMode)
      {
        return;
      }
      ((IConversionCollection)GridData).DoConversion();
      CurrentFakeTab = FakeTabCollection[0];
    }

    public override void InitData(PelneroSetupModel setupModel)
    {
      // GridData must be set before base.InitData runs, so later loading works on the setup
      // model's operatories.
      GridData = setupModel.Operatories;
      base.InitData(setupModel);
    }

    #region Protected

    protected override void LoadDataImplementation()
    {
      ((IConversionCollection)GridData).LoadData();
      // Assigning the property to itself reapplies the current tab's action to the reloaded
      // collection and raises its notifications.
      this.CurrentFakeTab = this.CurrentFakeTab;
      RaisePropertyChanged("GridData");
    }

    #endregion

    #region Private

    private void UndoSetupCommandImpl()
    {
      LoadDataImplementation();
    }

    private void EditOperatory()
    {
      var hWnd = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle;
      if (SelectedItem != null)
      {
        var record = SelectedItem;
        // Only when the native edit reports success is the record reloaded by its RscId, so that
        // the grid shows the edited values.
        if (OFFICE_EditOpWrapper(hWnd, SelectedItem.RscId))
        {
          record.Load<RscOpRecordDecorator>(record.RscId);
        }
      }
    }

    private void SetupOperatory()
    {
      var hWnd = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle;
      // The native result is ignored. Nothing happens when no row is selected.
      if (SelectedItem == null)
      {
        return;
      }
      APPTBOOK_SetupOperatory(hWnd, SelectedItem.RscId);
    }

    private void Delete()
    {
      var hWnd = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle;
      if (SelectedItem == null)
      {
        return;
      }
      // The row leaves GridData only if the native delete reports success, but the grid is
      // re-notified in both cases.
      if (OFFICE_DeleteOpWrapper(hWnd, SelectedItem.RscId))
      {
        GridData.Remove(SelectedItem);
      }
      RaisePropertyChanged("GridData");
    }

    private void Schedule()
    {
      var hWnd = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle;
      if (SelectedItem == null)
      {
        return;
      }
      APPTBOOK_ScheduleOperatory(hWnd, SelectedItem.RscId);
    }

    private void AddOperatory()
    {
      var hWnd = new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle;
      // This buffer receives the id that the native create dialog fills in.
      var opId = new StringBuilder();
      if (OFFICE_CreateOpWrapper(hWnd, opId))
      {
        var record = new RscOpRecordDecorator(opId.ToString());
        // The new record gets a SpecialChangesEntity tied to the grid collection. OldId starts
        // equal to the id the native dialog returned, and Parent links back to the record.
        record.Extension = new SpecialChangesEntity((IConversionCollection)GridData);
        ((SpecialChangesEntity)record.Extension).OldId = record.RscId;
        ((SpecialChangesEntity)record.Extension).Parent = record;
        GridData.Add(record);
      }
      RaisePropertyChanged("GridData");
    }

    #endregion
  }
}
