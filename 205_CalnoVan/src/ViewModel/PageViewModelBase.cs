/*
 * Base for setup pages. Subclasses supply the load, save and setup steps. LoadData wraps loading
 * so that any exception is shown in a message box and then ends the application.
 * LoadData(setupModel) runs InitData before loading, so a subclass can bind its data before
 * LoadDataImplementation uses it. CheckProvidersAndOperatories recomputes IsProviderOrOperatory
 * and LabelText.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CalnoVan.BaseClasses;
using Rallato.Common.Progress;
using CalnoVan.Model;
using Rallato.Persist;

namespace CalnoVan.ViewModel
{
  public abstract class PageViewModelBase: BindableBase
  {
    private bool _wasVisited;

    public abstract bool SaveData();
    protected abstract void LoadDataImplementation();
    public abstract void SetupData(PelneroSetupModel setupModel);


    public void LoadData()
    {
      try
      {
        LoadDataImplementation();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "CalnoVan");
        // Shutdown is skipped when no Application instance exists.
        if (Application.Current != null)
        {
          Application.Current.Shutdown();
        }
      }
    }

    public void LoadData(PelneroSetupModel setupModel)
    {
      InitData(setupModel);
      LoadData();
    }

    public bool WasVisited
    {
      get { return _wasVisited; }
      set { _wasVisited = value; RaisePropertyChanged("WasVisited"); }
    }

    public virtual void InitData(PelneroSetupModel setupModel) { }

    public string LabelText
    {
      get;
      set;
    }

    public bool IsProviderOrOperatory
    {
      get;
      set;
    }

    public virtual void SetText()
    {
    }

    public void CheckProvidersAndOperatories()
    {
      var operatories = new List<RscOpRecordDecorator>(EntityCollection<RscOpRecordDecorator>.LoadAll());

      var providers =
        new List<ProviderRecordDecorator>(EntityCollection<ProviderRecordDecorator>.LoadByFilter("ProviderType",
          (EResourceType)EResourceType.Provider));

      // The flag is true only when both lists are non-empty. For example, 3 operatories and 0
      // providers give false.
      if (operatories.Count > 0 && providers.Count > 0)
      {
        IsProviderOrOperatory = true;
      }
      else
      {
        IsProviderOrOperatory = false;
      }
      // SetText runs after the flag is set, so an override can choose the label from it.
      SetText();

      // The auto-properties raise nothing themselves, so both notifications are raised here.
      RaisePropertyChanged("IsProviderOrOperatory");
      RaisePropertyChanged("LabelText");
    }
  }
}
