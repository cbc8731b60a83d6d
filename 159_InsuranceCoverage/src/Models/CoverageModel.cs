/*
 * Represents one editable row of procedure-range coverage: a begin and end procedure code, a
 * category, a covered percentage, a deductible type, a copay and a pre-authorization flag. Each
 * setter acts only when the value actually changes. It then marks the row dirty, and the setters
 * for the range, the percentage and the copay also recompute IsValid. Only IsDirty and IsValid
 * raise PropertyChanged, so a view can watch those two flags. A table reads and checks cells
 * through integer column indexes mapped by EColumns, using GetCellText and IsCellBad.
 * CoPayFromString turns typed text into a copay, where a percentage is stored as a fraction below
 * 1 and GetCellText then displays it as a percent.
 */
using System.ComponentModel;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using System;
using Rallato.Common.Claims;

namespace InsuranceCoverage.Models
{
  public class CoverageModel : IRangedProcedureObject, INotifyPropertyChanged
  {
    #region EColumns enum

    /// <summary>
    /// Members take the values 0 to 6 in declaration order, and GetCellText and IsCellBad cast the
    /// integer column index back to this enum, so reordering the members changes which field each
    /// column shows.
    /// </summary>
    public enum EColumns
    {
      BeginProcIndex,
      EndProcIndex,
      CategoryIndex,
      CoveredPercentIndex,
      DeductibleTypeIndex,
      CoPayIndex,
      PreAuthIndex,
    }

    #endregion EColumns enum

    #region BeginProc

    private string _beginProc;

    public string BeginProc
    {
      get
      {
        return _beginProc;
      }
      set
      {
        // An ordinal compare treats null and an empty string as different values, so changing null
        // to "" still marks the row dirty and revalidates it.
        if (string.Compare(_beginProc, value, StringComparison.Ordinal) != 0)
        {
          IsDirty = true;
          _beginProc = value;
          // A row with PartOfSplit set keeps its existing SortValue; any other row sorts by its
          // begin code.
          if (!this.PartOfSplit)
          {
            this.SortValue = _beginProc;
          }
          ValidateRecord();
        }
      }
    }

    #endregion BeginProc

    #region EndProc

    private string _endProc;

    public string EndProc
    {
      get
      {
        return _endProc;
      }
      set
      {
        if (string.Compare(_endProc, value, StringComparison.Ordinal) != 0)
        {
          IsDirty = true;
          _endProc = value;
          ValidateRecord();
        }
      }
    }

    #endregion EndProc

    #region Category

    private string _category;

    public string Category
    {
      get
      {
        return _category;
      }
      set
      {
        if (string.Compare(_category, value, StringComparison.Ordinal) != 0)
        {
          IsDirty = true;
          // Category plays no part in validity, so this setter does not revalidate; DeductibleType
          // and PreAuthRequired work the same way.
          _category = value;
        }
      }
    }

    #endregion Category

    #region CoveragePercent

    private int _coveragePercent;

    /// <summary>
    /// Covered Percentage for this coverage object
    /// </summary>
    public int CoveragePercent
    {
      get
      {
        return _coveragePercent;
      }
      set
      {
        if (_coveragePercent != value)
        {
          IsDirty = true;
          _coveragePercent = value;
          ValidateRecord();
        }
      }
    }

    #endregion CoveragePercent

    #region DeductibleCoverageLevel

    private EDeductibleType _deductibleType;

    public EDeductibleType DeductibleType
    {
      get
      {
        return _deductibleType;
      }
      set
      {
        if (_deductibleType != value)
        {
          IsDirty = true;
          _deductibleType = value;
        }
      }
    }

    #endregion DeductibleCoverageLevel

    #region CoPay

    private decimal _coPay;

    public decimal CoPay
    {
      get
      {
        return _coPay;
      }
      set
      {
        if (_coPay != value)
        {
          IsDirty = true;
          _coPay = value;
          ValidateRecord();
        }
      }
    }

    #endregion CoPay

    #region PreAuthRequired

    private bool _preAuthRequired;

    public bool PreAuthRequired
    {
      get
      {
        return _preAuthRequired;
      }
      set
      {
        if (_preAuthRequired != value)
        {
          IsDirty = true;
          _preAuthRequired = value;
        }
      }
    }


    #endregion PreAuthRequired

    public DateTime OrigModifiedTime { get; internal set; }

    public string SortValue { get; set; }

    /// <summary>
    /// Set only within the assembly; while it is true, BeginProc changes leave SortValue untouched.
    /// </summary>
    public bool PartOfSplit { get; internal set; }

    #region IsDirty

    private bool _isDirty;

    public bool IsDirty
    {
      get
      {
        return _isDirty;
      }
      set
      {
        // The event fires only on an actual change, so a run of edits raises it once until
        // something sets IsDirty back to false.
        if (_isDirty != value)
        {
          _isDirty = value;
          NotifyPropertyChanged("IsDirty");
        }
          
      }
    }

    #endregion IsDirty

    #region IsOverlapped

    /// <summary>
    /// Does this Row overlap with another row
    /// </summary>
    public bool IsOverlapped { get; set; }

    #endregion IsOverlapped

    #region Properties

    #region IsRangeValid

    /// <summary>
    /// Both codes must be non-blank, and the begin code must not sort after the end code by ordinal
    /// comparison. For example, "D1000" to "D2999" passes, while "D9" to "D10" fails because '9'
    /// sorts after '1'.
    /// </summary>
    public bool IsRangeValid
    {
      get
      {
      //ticket 0152134
        return (!string.IsNullOrWhiteSpace(BeginProc) && !string.IsNullOrWhiteSpace(EndProc)
        && string.Compare(BeginProc, EndProc, StringComparison.Ordinal) <= 0);
      }
    }

    #endregion IsRangeValid

    #endregion Properties

    #region methodsMethods

    #region ValidateRecord

    /// <summary>
    /// Helper method to set the IsValid property
    /// </summary>
    internal void ValidateRecord()
    {
      // IsValid requires a valid range, a percentage from 0 to 100, a non-negative copay and no
      // overlap. The IsOverlapped setter does not call this method, so a change to the overlap
      // flag reaches IsValid only at the next call.
      IsValid = this.IsRangeValid
        && CoveragePercent >= 0
        && CoveragePercent <= 100
        && CoPay >= 0.0m
        && !this.IsOverlapped;
    }

    #endregion ValidateRecord

    #endregion methodsMethods

    #region IsValid

    private bool _isValid;
    
    /// <summary>
    /// Is this record Valid
    /// </summary>
    public bool IsValid
    {
      get
      {
        return _isValid;
      }
      set
      {
        if (_isValid != value)
        {
          _isValid = value;
          NotifyPropertyChanged("IsValid");
        }
      }
    }

    #endregion IsValid

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void NotifyPropertyChanged(String propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion INotifyPropertyChanged

    #region Clone

    /// <summary>
    /// Create a duplicate copy of a coverage object
    /// </summary>
    /// <returns>Copy of original object</returns>
    public CoverageModel Clone()
    {
      // The initializer runs the property setters, so any copied value that differs from its
      // default marks the clone dirty and revalidates it. SortValue is assigned last and so
      // overrides what the BeginProc setter put there. IsOverlapped, PartOfSplit and
      // OrigModifiedTime are not copied.
      return new CoverageModel
      {
        BeginProc = this.BeginProc,
        EndProc = this.EndProc,
        Category = this.Category,
        CoveragePercent = this.CoveragePercent,
        DeductibleType = this.DeductibleType,
        CoPay = this.CoPay,
        PreAuthRequired = this.PreAuthRequired,
        SortValue = this.SortValue
      };
    }
    #endregion Clone

    #region GetCellText

    /// <summary>
    /// Used to display a row in the table.
    /// </summary>
    /// <param name="eColumnIndex"></param>
    /// <returns></returns>
    public string GetCellText(int eColumnIndex)
    {
      string retValue = string.Empty;

      // The PreAuth column and any index outside the enum match no case, so they return an empty
      // string; an unset BeginProc, EndProc or Category returns null.
      switch ((EColumns)eColumnIndex)
      {
        case EColumns.BeginProcIndex:
          retValue = this.BeginProc;
          break;
        case EColumns.EndProcIndex:
          retValue = this.EndProc;
          break;
        case EColumns.CategoryIndex:
          retValue = this.Category;
          break;
        case EColumns.CoveredPercentIndex:
          retValue = this.CoveragePercent.ToString();
          break;
        case EColumns.DeductibleTypeIndex:
          retValue = this.DeductibleType.ToString();
          break;
        case EColumns.CoPayIndex:
          // Values strictly between 0 and 1 are fractions from CoPayFromString, shown as a whole
          // percent (0.25 gives "25%"). Zero, 1 and larger values show as currency in the current
          // culture (15 gives "$15.00" under en-US).
          if (CoPay < 1 && CoPay > 0)
          {
            // Formatting a percent formats a decimal
            // coercing the decimal value properly
            retValue = string.Format("{0:0%}", this.CoPay);
          }
          else
          {
            retValue = string.Format("{0:c}", this.CoPay);
          }
          break;
      }
      return retValue;
    }

    #endregion GetCellText

    #region IsCellBad

    public bool IsCellBad(int eColumnIndex, out string outStr)
    {
      // Returns true with a message for the first check that fails in the requested column; when
      // the cell is fine, outStr stays empty.
      outStr = string.Empty;
      EColumns eColumn = (EColumns)eColumnIndex;

      // If the BeginProc is not valid
      if (eColumn == EColumns.BeginProcIndex)
      {
        if (string.IsNullOrWhiteSpace(this.BeginProc))
        {
          outStr = "Beginning Procedure must be entered";
          return true;
        }
        // The begin cell is also flagged when the end code is blank, since the range as a whole
        // cannot be valid.
        if (string.IsNullOrWhiteSpace(this.EndProc))
        {
          outStr = "This row contains an unacceptable range";
          return true;
        }
        if (string.Compare(this.BeginProc, this.EndProc, StringComparison.Ordinal) > 0)
        {
          outStr = "The Beginning Procedure must be less than or equal to the Ending Procedure";
          return true;
        }
      }

      // If the EndProc is not valid 
      if (eColumn == EColumns.EndProcIndex)
      {
        if (string.IsNullOrWhiteSpace(this.EndProc))
        {
          outStr = "Ending Procedure must be entered";
          return true;
        }
        // The ordering check is skipped while the begin code is blank, leaving that error to the
        // begin cell.
        if (!string.IsNullOrWhiteSpace(this.BeginProc) 
          && string.Compare(this.BeginProc, this.EndProc, StringComparison.Ordinal) > 0)
        {
          outStr = "The Ending Procedure must be equal to or greater than the Beginning Procedure";
          return true;
        }
      }

      // Covered Percent Unacceptable?
      if (eColumn == EColumns.CoveredPercentIndex)
      {
        if ((this.CoveragePercent < 0) || (this.CoveragePercent > 100))
        {
          outStr = "Covered Percentage must be between 0 and 100";
          return true;
        }
      }

      // Because of the >= test, both the CoPay and PreAuth columns report copay range errors. This
      // check also enforces the 99,999.99 upper bound, which ValidateRecord does not test.
      if (eColumn >= EColumns.CoPayIndex)
      {
        if (CoPay < 0 || CoPay > 99999.99m)
        {
          outStr = "CoPay amount must be between 0 and 99,999.99";
          return true;
        }
      }
      return false;
    }


    #endregion IsCellBad

    #region CoPayFromString

    /// <summary>
    /// Convenience built-in method for parsing out a string into
    /// a decimal CoPay.
    /// 
    /// After doing a stupid amount of research, I found that I 
    /// can use decimal.TryParse to filter out poorly formatted
    /// strings, $ (using currency), and percent strings.
    /// 
    /// BUG0018376:Coverage - Copay/Coinsurance columns need to show percent or currency read only
    /// </summary>
    /// <param name="workingStr"></param>
    /// <returns></returns>
    public static decimal CoPayFromString(string workingStr)
    {
      // Blank input returns 0, and text that fails to parse under the current culture also gives
      // 0.
      decimal retValue = 0;

      if (!string.IsNullOrWhiteSpace(workingStr))
      {
        // A trailing % makes the text a percentage stored as a fraction; any other text is read as
        // an amount, so "0.5" gives 0.5, which GetCellText displays as 50%.
        if (workingStr.EndsWith("%"))
        {
          // First get rid of stupid % sign
          workingStr = workingStr.Replace("%", string.Empty);
          // Secondly, get rid of the stupid $ sign
          workingStr = workingStr.Replace("$", string.Empty);

          // Parse it out, and get the value
          decimal parsedVal;
          if (decimal.TryParse(workingStr, out parsedVal))
          {
            // The fractional part of the percent is dropped before scaling, so "25.7%" becomes 25
            // and then 0.25.
            retValue = Math.Floor(parsedVal) / 100;
          }
          else
          {
            retValue = (decimal)0.0;
          }

          // I think 99% is plenty high...
          if (retValue > (decimal)0.99)
          {
            // Capping at 0.99 keeps the result below 1, so GetCellText still shows it as a
            // percent; "100%" and "150%" both become 0.99.
            retValue = (decimal)0.99;
          }
        }
        else
        { // A Value?
          // First get rid of stupid % sign
          workingStr = workingStr.Replace("%", string.Empty);
          // Secondly, get rid of the stupid $ sign
          workingStr = workingStr.Replace("$", string.Empty);

          // Parse it out, and get the value
          decimal parsedVal;
          if (decimal.TryParse(workingStr, out parsedVal))
          {
            // Floors to whole cents: "$12.345" becomes 1234.5, then 1234, then 12.34. Floor rounds
            // downward, so "-1.235" becomes -1.24. Only the upper bound is clamped, and negative
            // results are left for IsCellBad and ValidateRecord to flag.
            retValue = Math.Floor(parsedVal * 100) / 100;
          }
          else
          {
            retValue = (decimal)0.0;
          }

          // Go ahead and limit a CoPay to 99,999.99
          if (retValue > 99999.99m)
          {
            retValue = 99999.99m;
          }
        }
      }

      // Return a value
      return retValue;
    }

    #endregion CoPayFromString

  }
}
