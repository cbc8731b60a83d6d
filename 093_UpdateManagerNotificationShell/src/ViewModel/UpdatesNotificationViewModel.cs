/*
 * Backs the update notification popup. The constructor keeps only updates that are neither
 * installed nor suspended and fills Title, DisplayText and Icon from them: one update shows its
 * own name and description, several show counts by severity. Commands are created lazily on first
 * read and can always execute. View launches the update manager executable only if it is found and
 * signed by an accepted, unrevoked certificate. Close and suspend both send a HideUpdate command
 * message, and suspend first postpones every kept update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Rallato.Updater;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using UpdateManager.Notification.Shell.Utils;

namespace UpdateManager.Notification.Shell.ViewModel
{
  internal class UpdatesNotificationViewModel : BaseViewModel, INotifyPropertyChanged
  {
    private readonly IReadOnlyList<UpdateItem> _updates;

    private ICommand _closeCommand;

    private bool _isSuspendOptionVisible;

    private bool _isUpdateManagerOpened;

    private ICommand _suspendCommand;

    private ICommand _viewCommand;

    public UpdatesNotificationViewModel(IReadOnlyCollection<UpdateItem> updates)
    {
      // In the designer, _updates stays null and nothing is computed.
      if (IsDesignMode)
      {
        return;
      }
      // The running-process check happens only here, at construction.
      if (Process.GetProcessesByName("UpdateManager").Length != 0)
      {
        IsUpdateManagerOpened = true;
      }
      // Example: three updates, one installed and one suspended, leave one, which takes the
      // single-update path. With none left, the text properties stay null.
      _updates = updates.Where((UpdateItem x) => !x.IsInstalled && !x.IsSuspended).ToList();
      if (_updates.Count >= 1)
      {
        HandleUpdates(_updates);
      }
    }

    public ICommand CloseCommand
    {
      get
      {
        ICommand closeCommand = _closeCommand;
        if (closeCommand == null)
        {
          closeCommand = (_closeCommand = new RelayCommand(delegate(object x)
          {
            CloseNotification(x);
          }, (object x) => CanCloseNotification(x)));
        }
        return closeCommand;
      }
    }

    /// <summary>
    /// Title and DisplayText raise no change notification; they are only assigned during
    /// construction.
    /// </summary>
    public string DisplayText { get; set; }

    public object Icon { get; set; }

    public bool IsSuspendOptionVisible
    {
      get
      {
        return _isSuspendOptionVisible;
      }
      set
      {
        _isSuspendOptionVisible = value;
        RaisePropertyChanged("IsSuspendOptionVisible");
      }
    }

    public bool IsUpdateManagerOpened
    {
      get
      {
        return _isUpdateManagerOpened;
      }
      set
      {
        _isUpdateManagerOpened = value;
        RaisePropertyChanged("IsUpdateManagerOpened");
      }
    }

    public ICommand SuspendCommand
    {
      get
      {
        ICommand suspendCommand = _suspendCommand;
        if (suspendCommand == null)
        {
          suspendCommand = (_suspendCommand = new RelayCommand(delegate(object x)
          {
            SuspendUpdate(x);
          }, (object x) => CanSuspendUpdate(x)));
        }
        return suspendCommand;
      }
    }

    public string Title { get; set; }

    public ICommand ViewCommand
    {
      get
      {
        ICommand viewCommand = _viewCommand;
        if (viewCommand == null)
        {
          viewCommand = (_viewCommand = new RelayCommand(delegate(object x)
          {
            ViewUpdate(x);
          }, (object x) => CanViewUpdate(x)));
        }
        return viewCommand;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private bool CanSuspendUpdate(object obj)
    {
      return true;
    }

    /// <summary>
    /// The parameter's text must parse as an int defined in PostponePeriod; anything else is
    /// silently ignored.
    /// </summary>
    private void SuspendUpdate(object obj)
    {
      if (obj != null && int.TryParse(obj.ToString(), out var value) && Enum.IsDefined(typeof(PostponePeriod), value))
      {
        SuspendUpdates(value);
      }
    }

    private bool CanViewUpdate(object obj)
    {
      return true;
    }

    /// <summary>
    /// Passing false selects the first product's certificate list. The revoked flag is checked so
    /// that a known but revoked signer blocks the launch, and the window passed in is hidden either
    /// way.
    /// </summary>
    private void ViewUpdate(object obj)
    {
      if (FileFinderHelper.TryFindFile("UpdateManager.exe", out var path) && CertValidator.CertificateChecker.EnsureFileIsProperlySigned(path, false, out bool revokedCertFound) && !revokedCertFound)
      {
        LogExt.TraceLog(this, "Launch UpdateManager");
        Process.Start(path);
      }
      (obj as Window)?.Hide();
    }

    private bool CanCloseNotification(object obj)
    {
      return true;
    }

    /// <summary>
    /// Only sends the HideUpdate command message; the window is not touched here.
    /// </summary>
    private void CloseNotification(object obj)
    {
      MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("HideUpdate", string.Empty), typeof(CommandMessage)));
    }

    private void HandleUpdates(IReadOnlyList<UpdateItem> updates)
    {
      if (updates.Count == 1)
      {
        LogExt.TraceLog(this, "HandleSingleUpdate");
        HandleSingleUpdate(updates);
      }
      else
      {
        LogExt.TraceLog(this, "HandleMultiUpdates");
        HandleMultiUpdates(updates);
      }
    }

    /// <summary>
    /// Only the most severe category present shapes the text and icon. Example: 2 critical and 3
    /// others give "You have 2 critical update(s) and 3 other update(s) available" with the
    /// Critical icon. When no item is critical, required or optional, only a total count is shown
    /// and Icon stays null.
    /// </summary>
    private void HandleMultiUpdates(IReadOnlyCollection<UpdateItem> updates)
    {
      Title = "RALLATO Updates Available";
      if (updates.Any((UpdateItem x) => x.IsCritical))
      {
        DisplayText = $"You have {updates.Count((UpdateItem x) => x.IsCritical)} critical update(s)";
        DisplayText = ((!updates.Any((UpdateItem x) => !x.IsCritical)) ? (DisplayText ?? "") : $"{DisplayText} and {updates.Count((UpdateItem x) => !x.IsCritical)} other update(s) available");
        Icon = ImageHelper.GetIconFromResources(Enum.GetName(typeof(ESeverity), (object)ESeverity.Critical));
        RaisePropertyChanged("Icon");
      }
      else if (updates.Any((UpdateItem x) => x.IsRequired))
      {
        DisplayText = $"You have {updates.Count((UpdateItem x) => x.IsRequired)} required update(s)";
        DisplayText = ((!updates.Any((UpdateItem x) => !x.IsRequired)) ? (DisplayText ?? "") : $"{DisplayText} and {updates.Count((UpdateItem x) => !x.IsRequired)} optional update(s) available");
        Icon = ImageHelper.GetIconFromResources(Enum.GetName(typeof(ESeverity), (object)ESeverity.Required));
        RaisePropertyChanged("Icon");
      }
      else if (updates.Any((UpdateItem x) => x.IsOptional))
      {
        DisplayText = $"You have {updates.Count((UpdateItem x) => x.IsOptional)} optional update(s)";
        Icon = ImageHelper.GetIconFromResources(Enum.GetName(typeof(ESeverity), (object)ESeverity.Optional));
        RaisePropertyChanged("Icon");
      }
      else
      {
        DisplayText = $"You have {updates.Count} update(s) available";
      }
    }

    /// <summary>
    /// Icon is loaded only for the Critical, Required and Optional severities, and any other
    /// severity leaves it null.
    /// </summary>
    private void HandleSingleUpdate(IReadOnlyList<UpdateItem> updates)
    {
      UpdateItem updateItem = updates[0];
      Title = updateItem.DisplayName;
      DisplayText = GetDisplayText(updateItem);
      Icon = ((updateItem.Severity == ESeverity.Critical || updateItem.Severity == ESeverity.Required || updateItem.Severity == ESeverity.Optional) ? ImageHelper.GetIconFromResources(Enum.GetName(typeof(ESeverity), (object)updateItem.Severity)) : null);
      RaisePropertyChanged("Icon");
    }

    /// <summary>
    /// Each item is postponed on its own, and a failure is logged while the loop continues, so some
    /// items may end up suspended and others not. The suspend option is hidden and the hide request
    /// is sent even if every item failed.
    /// </summary>
    public void SuspendUpdates(int period)
    {
      foreach (UpdateItem update in _updates)
      {
        try
        {
          update.SuspendUpdate(period);
        }
        catch (Exception ex)
        {
          LogExt.ErrorLog(this, "Can't Suspend this item as it may be already suspended --" + ex.Message);
        }
      }
      IsSuspendOptionVisible = false;
      MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("HideUpdate", string.Empty), typeof(CommandMessage)));
    }

    private string GetDisplayText(UpdateItem updateItem)
    {
      return CoreUpdateManagerProxy.Inst.GetDescriptionText(updateItem);
    }

    protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
