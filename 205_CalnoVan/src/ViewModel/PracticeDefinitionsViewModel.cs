/*
 * Embeds the native practice definitions window and passes it a callback. In
 * SQLiteHelper.TrialMode, each definition action the native code reports is wrapped as a
 * ChangeDefinitionActionRecord and added to a DEFCHANGES list, which SetupData saves. InitData
 * must run before the window is created, because it assigns the callback and creates the list.
 */
using System;
using System.Runtime.InteropServices;
using Rallato.PORep;
using Rallato.Shared.DswInfrastructure;
using CalnoVan.ViewModel.BasicModels;
using CalnoVan.Model;

namespace CalnoVan.ViewModel
{
  public class PracticeDefinitionsViewModel: EmbeddedPageViewModelBase
  {
    #region Implemented Imports to OFFICE DLL

    [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr OFFICE_EditPracDefinitionsWrapper(IntPtr hWnd, DefinitionsCallback callback);

    #endregion

    private SQLiteEntityList<ChangeDefinitionActionRecord> _entities;
    /// <summary>
    /// The delegate is kept in a field so that it stays referenced while native code may still call
    /// it. A delegate that is reachable only through a marshalled function pointer can be garbage
    /// collected.
    /// </summary>
    private DefinitionsCallback _defCallback;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DefinitionsCallback(SendDefinitionActionRecord defAction);
    
    public override void InitData(PelneroSetupModel setupModel)
    {
      base.InitData(setupModel);
      _defCallback = SetupDefinition;
      if (SQLiteHelper.TrialMode)
      {
        _entities = new SQLiteEntityList<ChangeDefinitionActionRecord>("DEFCHANGES", true);
        _entities.CreateTable();
        _entities.LoadData();
      }
    }

    public override void SetupData(PelneroSetupModel setupModel)
    {
      // _entities exists only when TrialMode was on in InitData, so its use is guarded by the same
      // flag.
      if (SQLiteHelper.TrialMode)
      {
        _entities.SaveData();
      }
    }

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      return OFFICE_EditPracDefinitionsWrapper(hParent, _defCallback);
    }

    private void SetupDefinition(SendDefinitionActionRecord defAction)
    {
      if (SQLiteHelper.TrialMode)
      {
        ChangeDefinitionActionRecord entity = new ChangeDefinitionActionRecord(defAction);
        _entities.AddEntity(entity);
      }
    }
  }
}
