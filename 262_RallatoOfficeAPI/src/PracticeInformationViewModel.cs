/*
 * Builds the display text for a practice summary from a PracticeRecord fetched through
 * IPracticeSetupDao and exposes it as three bindable properties. The first getter to run loads the
 * record, which is then cached in _practiceRecord. LaunchEditPractice runs the external editor
 * through IPracticeSetupPinvoker. When the editor reports a change, it reloads the record and
 * raises PropertyChanged for all three properties so bound controls read them again.
 */
using Rallato.Office.API.PracticeSetup;
using Rallato.Office.API.PracticeSetup.Data;
using Brivino.Gui.Mvvm;
using System;
using System.Text;

namespace Rallato.Office.API
{
  public class PracticeInformationViewModel : BaseViewModel
  {
    #region Members
    // need this reference after we call base, base contains AbstractInvoker which is private
    private readonly IInvoker _invoker;

    private readonly IPracticeSetupDao _dao;
    private readonly IPracticeSetupPinvoker _practiceSetupInvoker;
    protected PracticeRecord _practiceRecord;
    #endregion

    #region Constructor
    public PracticeInformationViewModel(IInvoker invoker, IPracticeSetupDao dao, IPracticeSetupPinvoker pInvoker) : base(invoker)
    {
      _invoker = invoker;
      _dao = dao;
      _practiceSetupInvoker = pInvoker;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// When the editor returns false, nothing happens, so the cached record and the displayed text
    /// stay as they were.
    /// </summary>
    public void LaunchEditPractice(IntPtr hWnd)
    {
      // the editor handles all database updates
      if (_practiceSetupInvoker.EditPracticeInformation(hWnd))
      {
        // reload the information now that we have new data
        EnsurePracticeInfoLoaded(true);

        if (_invoker != null)
        {
          // due to how we are handling the properties, we need to manually trigger notification events
          NotifyPropertyChanged("PracticeName");
          NotifyPropertyChanged("PracticeInfoColumn1");
          NotifyPropertyChanged("PracticeInfoColumn2");
        }
      }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Loads the record on first use or when reload is true, and otherwise keeps the cached one. A
    /// null from the DAO raises an exception, so code after this call can use _practiceRecord
    /// without a null check.
    /// </summary>
    protected void EnsurePracticeInfoLoaded(bool reload)
    {
      if (reload || _practiceRecord == null)
      {
        _practiceRecord = _dao.GetPractice();
        if (_practiceRecord == null) throw new Exception("Unable to load Practice record");
      }
    }
    #endregion

    #region Binding Properties
    /// <summary>
    /// The practice name with ampersands doubled so they are displayed literally.
    /// </summary>
    public object PracticeName
    {
      get
      {
        return FormatPracticeName();
      }
    }
    private string FormatPracticeName()
    {
      EnsurePracticeInfoLoaded(false);
      // For example, "Smith & Jones" becomes "Smith && Jones", which a Label shows with a single
      // ampersand.
      return _practiceRecord.PracticeName.Replace("&", "&&");
    }

    public string PracticeInfoColumn1
    {
      get
      {
        StringBuilder value1Str = new StringBuilder(500);
        EnsurePracticeInfoLoaded(false);

        // Blank street lines are skipped entirely, so the block has no empty lines.
        if (!string.IsNullOrWhiteSpace(_practiceRecord.Street1))
        {
          value1Str.Append(_practiceRecord.Street1);
          value1Str.Append(Environment.NewLine);
        }
        if (!string.IsNullOrWhiteSpace(_practiceRecord.Street2))
        {
          value1Str.Append(_practiceRecord.Street2);
          value1Str.Append(Environment.NewLine);
        }

        // Joins city, state and zip. For example, "Denver", "CO" and "80202" give "Denver, CO
        // 80202".
        string temp2 = string.Format(_practiceRecord.City + ", " + _practiceRecord.State + " " + _practiceRecord.ZipCode, new object[0]);

        if (!string.IsNullOrWhiteSpace(temp2))
        {
          value1Str.Append(temp2);
          value1Str.Append(Environment.NewLine);
        }
        // The phone line gets no trailing newline. The extension is added only when present, for
        // example "555-0100 ext: 12".
        value1Str.Append(_practiceRecord.Phone);
        if (!string.IsNullOrWhiteSpace(_practiceRecord.PhoneExt))
        {
          value1Str.Append(" ext: ");
          value1Str.Append(_practiceRecord.PhoneExt);
        }

        return value1Str.ToString();
      }
    }

    public string PracticeInfoColumn2
    {
      get
      {
        StringBuilder value2Str = new StringBuilder(500);
        EnsurePracticeInfoLoaded(false);

        // Each of the four lines falls back to a "Not Set" or "Invalid" message instead of being
        // left out. The column therefore always has four lines, each ending in a newline.
        if (string.IsNullOrWhiteSpace(_practiceRecord.AdministrativeContactId))
        {
          value2Str.Append("Administrative Contact Not Set");
        }
        else
        {
          value2Str.Append("Administrative Contact : " + _practiceRecord.AdministrativeContactId);
        }
        value2Str.Append(Environment.NewLine);

        if (string.IsNullOrWhiteSpace(_practiceRecord.HipaaOfficerId))
        {
          value2Str.Append("HIPAA Officer Not Set");
        }
        else
        {
          value2Str.Append("HIPAA Officer : " + _practiceRecord.HipaaOfficerId);
        }
        value2Str.Append(Environment.NewLine);

        if (_practiceRecord.FiscalMonth >= 1 && _practiceRecord.FiscalMonth <= 12)
        {
          // A DateTimeFormatInfo built with no arguments is culture-independent, so month 1 gives
          // "January" whatever the user's locale.
          var dateInfo = new System.Globalization.DateTimeFormatInfo();
          value2Str.Append("Fiscal Year: " + dateInfo.GetMonthName(_practiceRecord.FiscalMonth) + Environment.NewLine);
        }
        else
        {
          value2Str.Append("Invalid Practice Fiscal Month" + Environment.NewLine);
        }
        if (string.IsNullOrWhiteSpace(_practiceRecord.BankNumber))
        {
          value2Str.Append("Bank Number Not Set");
        }
        else
        {
          value2Str.Append("Bank Number : " + _practiceRecord.BankNumber);
        }
        value2Str.Append(Environment.NewLine);

        return value2Str.ToString();
      }
    }
    #endregion
  }
}
