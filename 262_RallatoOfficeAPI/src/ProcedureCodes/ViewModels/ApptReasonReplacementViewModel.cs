/*
 * Represents one appointment reason in the replacement grid, pairing its current code with a
 * proposed replacement and an editable new reason name. The row starts selected only when the
 * reason's code is deprecated. Changing the new name or the replacement code raises
 * PropertyChanged for the bound columns.
 */
using System.ComponentModel;
using System.Linq;
using System.Text;
using Rallato.Common.Helpers;
using Rallato.Office.API.ProcedureCodes.Models;

namespace Rallato.Office.API.ProcedureCodes.ViewModels
{
  public class ApptReasonReplacementViewModel : INotifyPropertyChanged
  {
    private string _newReason;
    private ProcedureCode _replacementCode;
    /// <summary>
    /// The no-op default handler lets the setters raise the event without a null check, even during
    /// construction.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = (s, e) => { };

    public ApptReasonReplacementViewModel(ApptReason reason, ProcedureCode replacementCode)
    {
      // Reason is assigned first because HasReplacementCodes and the string builder below read it.
      Reason = reason;
      ReplacementCode = replacementCode;
      IsSelected = HasReplacementCodes;
      BuildReplacementCodesString();
      CurrentReason = Reason.Name;
      // The editable name starts as a copy of the current one, so an untouched row keeps its name.
      NewReason = CurrentReason;
    }

    public bool IsSelected { get; set; }

    public string CurrentReason { get; private set; }

    public string CurrentCode => Reason?.ADACode;

    public string CurrentDescription => Reason?.Code.Description;

    public bool HasReplacementCodes => Reason?.Code.IsDeprecated ?? false;

    /// <summary>
    /// True only for more than one listed replacement, e.g. two codes give true and one gives
    /// false; a null reason makes the lifted comparison false.
    /// </summary>
    public bool HasAdditionalReplacements => Reason?.Code.ReplacementCodes.Count() > 1;

    public string NewReason
    {
      get => _newReason;
      set
      {
        _newReason = value;
        PropertyChanged(this, new PropertyChangedEventArgs(nameof(NewReason)));
      }
    }

    public string NewCode => ReplacementCode?.ADACode;

    public string NewDescription => ReplacementCode?.Description;

    public ApptReason Reason { get; }

    public ProcedureCode ReplacementCode
    {
      get => _replacementCode;
      set
      {
        _replacementCode = value;
        // Bindings show NewCode and NewDescription, which derive from this property, so those
        // names are raised instead of this one.
        PropertyChanged(this, new PropertyChangedEventArgs(nameof(NewCode)));
        PropertyChanged(this, new PropertyChangedEventArgs(nameof(NewDescription)));
      }
    }

    public string ReplacementCodesString { get; private set; }

    private void BuildReplacementCodesString()
    {
      var codesStringBuilder = new StringBuilder();
      // Built once at construction, so later changes to the code's replacement list are not
      // reflected.
      Reason?.Code.ReplacementCodes.ToList().ForEach(c => codesStringBuilder.AppendNext(c, ", "));
      ReplacementCodesString = codesStringBuilder.ToString();
    }
  }
}
