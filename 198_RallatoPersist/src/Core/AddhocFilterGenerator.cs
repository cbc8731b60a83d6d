using System;
using Rallato.Persist.Common;
using System.Collections;
using System.Collections.Generic;

namespace Rallato.Persist.Core
{
  /// <summary>
  /// A where-clause fragment using "?" placeholders, with parallel lists of parameter names and
  /// values in placeholder order.
  /// </summary>
  public class AddhocFilterItems
  {
    public string AddHocFilter = String.Empty;
    public List<string> ParameterNames = new List<string>();
    public ArrayList ParameterValues = new ArrayList();

    public void Append(AddhocFilterItems appendMe, string concat)
    {
      // An empty fragment adds nothing, including its parameters. Both sides are wrapped, for
      // example "(A) AND (B)", so precedence is kept.
      if (appendMe.AddHocFilter.Length > 0)
      {
        if (AddHocFilter.Length > 0)
        {
          AddHocFilter = string.Format("({0}) {1} ({2})", AddHocFilter, concat, appendMe.AddHocFilter);
        }
        else
        {
          AddHocFilter = appendMe.AddHocFilter;
        }

        ParameterNames.AddRange(appendMe.ParameterNames);
        ParameterValues.AddRange(appendMe.ParameterValues);
      }
    }
  }

  public sealed class AdhocFilterGenerator
  {
    private AdhocFilterGenerator()
    {
    }

    /// <summary>
    /// Uses the first primary table column whose mapping attribute names this range. If there is
    /// none, an empty filter is returned. Every column is expected to carry a
    /// ColumnMappingAttribute.
    /// </summary>
    public static AddhocFilterItems CreateFilter(Type type, object minValue, EAdhocRangeColumn eAdhocRange, object maxvalue)
    {
      AddhocFilterItems returnValue = new AddhocFilterItems();
      EntityInfoStruct entityInfo = EntityFactory.GenerateInfoStruct(type);
      string colName = null;
      foreach (ColumnTuple colItem in entityInfo._primaryTableColumns)
      {
        ColumnMappingAttribute mexAttribute = (ColumnMappingAttribute)(((ColumnMappingAttribute[])colItem.MemberInfo.GetCustomAttributes(typeof(ColumnMappingAttribute), true))[0]);
        if (mexAttribute.AdhocRange == eAdhocRange)
        {
          colName = mexAttribute.Name;
          break;
        }
      }


      if (colName != null)
      {
        // We have a non empty min value, build extra if we have a min &| max 
        if ((null != minValue) && ((string)minValue != "<ALL>"))
        {
          // The bracket opened here is closed at the end. For column NAME with min "SM" and max
          // "SN" the result is "NAME LIKE ? OR ( NAME > ? AND NAME <= ?)" with values "SM%", "SM",
          // "SN". Together these mean values that start with min or sort after it.
          returnValue.AddHocFilter = string.Format("{0} LIKE ? OR ( {0} > ?", colName);
          returnValue.ParameterNames.Add(string.Format("@{0}RB", colName));
          returnValue.ParameterNames.Add(string.Format("@{0}RB", colName));
          returnValue.ParameterValues.Add(minValue.ToString() + "%");
          returnValue.ParameterValues.Add(minValue);
        }
        if ((null != maxvalue) && ((string)maxvalue != "<ALL>") && (((string)maxvalue).Length > 0))
        {
          if (returnValue.AddHocFilter != null && returnValue.AddHocFilter.Length > 0)
          {
            returnValue.AddHocFilter += " AND ";
          }

          returnValue.AddHocFilter += string.Format("{0} <= ?", colName);
          returnValue.ParameterNames.Add(string.Format("@{0}RE", colName));
          returnValue.ParameterValues.Add(maxvalue);
        }

        // Only the min branch adds "(", so this closes exactly that bracket, after the max
        // condition has been added inside it.
        if (returnValue.AddHocFilter.LastIndexOf('(') >= 0)
        {
          returnValue.AddHocFilter += String.Format(")");
        }

        // The whole range is one condition, so a caller that appends " AND ..." narrows all of it.
        if (returnValue.AddHocFilter.Length > 0)
        {
          returnValue.AddHocFilter = "(" + returnValue.AddHocFilter + ")";
        }

      }
      return returnValue;
    }

    /// <summary>
    /// This methods builds a where clause on the complete name column
    /// </summary>
    /// <param name="type">The entity type</param>
    /// <param name="minValueSearch">The lower search value</param>
    /// <param name="maxValueSearch">The upper search value</param>
    /// <returns>The filter and its parameters</returns>
    public static AddhocFilterItems GenerateAdhocFilter_CompleteName(Type type, string minValueSearch, string maxValueSearch)
    {
      // Upper-casing happens before CreateFilter, so null arguments throw here.
      return CreateFilter(type, minValueSearch.ToUpper(), EAdhocRangeColumn.CompleteName, maxValueSearch.ToUpper());
    }

    /// <summary>
    /// This method will produce a proper where clause  and value parameters for this set used only in building 
    /// adhod statements such as in the where clause. You will need a data reader object that can return info via 
    /// the ColumnMappingAttirbute.Name
    /// minValueSearch - the minumum value, an inclusive bottom search range
    /// maxValueSearch - the maximum value, an inclusive top search range
    /// If a value is "&lt;ALL&gt;" or empty, then no filter is done for that end of the range.
    /// 
    /// The search values have the form last name, first name, middle; only the last name is used in the filter.
    /// </summary>
    /// <param name="type">The entity type</param>
    /// <param name="minValueSearch">The lower search value</param>
    /// <param name="maxValueSearch">The upper search value</param>
    /// <returns>The filter and its parameters</returns>
    public static AddhocFilterItems GenerateAdhocFilter_Name_LFM(Type type, string minValueSearch, string maxValueSearch)
    {
      string min_sLast = null;
      string min_sFirst = null;
      string min_sMiddle = null;
      // Only the last name feeds the filter. A null, blank or "<ALL>" value leaves last null,
      // which removes that end of the range.
      ParseLFMName(minValueSearch, out min_sLast, out min_sFirst, out min_sMiddle);

      string max_sLast = null;
      string max_sFirst = null;
      string max_sMiddle = null;
      ParseLFMName(maxValueSearch, out max_sLast, out max_sFirst, out max_sMiddle);

      return CreateFilter(type, min_sLast, EAdhocRangeColumn.NameLFM, max_sLast);
    }

    private static void ParseLFMName(string parseMe, out string last, out string first, out string middle)
    {
      last = null;
      first = null;
      middle = null;

      if (parseMe != null)
      {
        // Space, comma, tab and period split the parts. Only the first separator after each part
        // is consumed; leading and trailing spaces are removed by Trim.
        char[] seps = new char[] { ' ', ',', '\t', '.' };
        parseMe = parseMe.Trim();
        if ((parseMe.Length > 0) && (parseMe != "<ALL>"))
        {
          int nextSep = parseMe.IndexOfAny(seps);
          if (nextSep != -1)
          {
            // For "Smith, John A" the result is last "Smith". The remaining text ", John A" is
            // trimmed to ", John A" and parsed next.
            last = parseMe.Substring(0, nextSep);
            parseMe = parseMe.Substring(nextSep + 1).Trim();
          }
          else
          {
            if (parseMe.Length > 0)
            {
              last = parseMe;
            }
          }

          nextSep = parseMe.IndexOfAny(seps);
          if (nextSep != -1)
          {
            first = parseMe.Substring(0, nextSep);
            parseMe = parseMe.Substring(nextSep + 1).Trim();
          }
          else
          {
            if (parseMe.Length > 0)
            {
              first = parseMe;
            }
          }

          nextSep = parseMe.IndexOfAny(seps);
          if (nextSep != -1)
          {
            middle = parseMe.Substring(0, nextSep);
            parseMe = parseMe.Substring(nextSep + 1).Trim();
          }
          else
          {
            if (parseMe.Length > 0)
            {
              middle = parseMe;
            }
          }
        }
      }
    }

  }
}
