/*
 * Represents one procedure code in the replacement grid, showing the current code beside a
 * proposed replacement and the listed replacement codes. Deprecated codes start selected.
 * Selection changes raise PropertyChanged, and so do replacement changes, for the derived NewCode
 * and NewDescription columns.
 */
using System.ComponentModel;
using System.Linq;
using System.Text;
using Rallato.Common.Helpers;
using Rallato.Office.API.ProcedureCodes.Models;

namespace Rallato.Office.API.ProcedureCodes.ViewModels
{
  public class CodeReplacementViewModel : INotifyPropertyChanged
  {
    private bool _isSelected;
    private ProcedureCode _replacementСode;
    /// <summary>
    /// Starting with an empty handler lets IsSelected and the replacement setter fire during
    /// construction, when there are no subscribers yet.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = (s, e) => { };

    public CodeReplacementViewModel(ProcedureCode code, ProcedureCode replacementСode)
    {
      Code = code;
      ReplacementСode = replacementСode;
      // Code must already be set, since HasReplacementCodes reads it.
      IsSelected = HasReplacementCodes;
      BuildReplacementCodesString();
    }

    public bool IsSelected
    {
      get => _isSelected;
      set
      {
        _isSelected = value;
        PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsSelected)));
      }
    }

    public string CurrentCode => Code?.ADACode;

    public string CurrentDescription => Code?.Description;

    public bool HasReplacementCodes => Code?.IsDeprecated ?? false;

    /// <summary>
    /// Compares a nullable count, so a null Code yields false rather than an exception.
    /// </summary>
    public bool HasAdditionalReplacements => Code?.ReplacementCodes.Count() > 1;

    public string NewCode => ReplacementСode?.ADACode;

    public string NewDescription => ReplacementСode?.Description;

    public ProcedureCode Code { get; }

    public ProcedureCode ReplacementСode
    {
      get => _replacementСode;
      set
      {
        _replacementСode = value;
        NotifyReplacementCodeChenged();
      }
    }

    public string ReplacementCodesString { get; private set; }

    private void BuildReplacementCodesString()
    {
      var codesStringBuilder = new StringBuilder();
      // The listed codes are joined through AppendNext with ", " and fixed at construction time.
      Code?.ReplacementCodes.ToList().ForEach(c => codesStringBuilder.AppendNext(c, ", "));
      ReplacementCodesString = codesStringBuilder.ToString();
    }

    private void NotifyReplacementCodeChenged()
    {
      PropertyChanged(this, new PropertyChangedEventArgs(nameof(NewCode)));
      PropertyChanged(this, new PropertyChangedEventArgs(nameof(NewDescription)));
    }
  }
}
