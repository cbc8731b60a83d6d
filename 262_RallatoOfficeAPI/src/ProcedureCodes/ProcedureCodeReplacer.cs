/*
 * Tracks, per procedure code, which code should take its place, and applies those choices to a
 * multi-code. Recommendations are looked up once and cached, and chosen replacements default to
 * them unless a caller sets or removes one. The multi-code subclass accepts choices only for its
 * own codes and, in Update, swaps each code for its choice and saves the multi-code in one
 * session, rolling back on any failure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;

namespace Rallato.Office.API.ProcedureCodes
{
  public abstract class ProcedureCodeReplacer
  {
    protected ProcedureCodeReplacer() : this (new ProcedureCodesUnitOfWork()) { }

    protected ProcedureCodeReplacer(IProcedureCodesUnitOfWork unitOfWork)
    {
      Replacements = new Dictionary<ProcedureCode, ProcedureCode>();
      RecommendedReplacements = new Dictionary<ProcedureCode, ProcedureCode>();
      UnitOfWork = unitOfWork;
    }

    protected virtual IProcedureCodesUnitOfWork UnitOfWork { get; private set; }

    protected virtual Dictionary<ProcedureCode, ProcedureCode> Replacements { get; private set; }

    protected virtual Dictionary<ProcedureCode, ProcedureCode> RecommendedReplacements { get; private set; }

    /// <summary>
    /// Tries the listed replacement codes in order and returns the first one the store loads, e.g.
    /// for A and B where only B loads, B; null if the list is empty or nothing loads.
    /// </summary>
    public static ProcedureCode GetReplacementFor(ProcedureCode code, IProcedureCodesUnitOfWork unitOfWork)
    {
      ProcedureCode replacement = null;
      foreach (var replacementCode in code.ReplacementCodes)
      {
        replacement = unitOfWork.ProcedureCodes.LoadByADACode(replacementCode);
        if (replacement != null)
          break;
      }
      return replacement;
    }

    public virtual ProcedureCode GetReplacementFor(ProcedureCode code)
    {
      // An explicit choice wins; otherwise the recommendation is copied in, so after
      // RemoveReplacementFor the next call restores it. Because SetReplacementFor is virtual, the
      // subclass membership check applies here too.
      if (!Replacements.ContainsKey(code))
      {
        if (RecommendedReplacements.ContainsKey(code))
          SetReplacementFor(code, RecommendedReplacements[code]);
        else
        {
          SetReplacementFor(code, GetRecommendedReplacementFor(code));
        }
      }
      return Replacements[code];
    }

    public virtual ProcedureCode GetRecommendedReplacementFor(ProcedureCode code)
    {
      if (!RecommendedReplacements.ContainsKey(code))
      {
        // A null result is cached as well, so a code with no loadable replacement is not looked up
        // again.
        RecommendedReplacements[code] = GetReplacementFor(code, UnitOfWork);
      }
      return RecommendedReplacements[code];
    }

    public virtual void SetReplacementFor(ProcedureCode code, ProcedureCode replacement)
    {
      if (Replacements.ContainsKey(code))
        Replacements[code] = replacement;
      else
        Replacements.Add(code, replacement);
    }

    public virtual void RemoveReplacementFor(ProcedureCode code)
    {
      if (Replacements.ContainsKey(code))
      {
        Replacements.Remove(code);
      }
    }
  }

  public class MultiCodeProcedureCodeReplacer : ProcedureCodeReplacer
  {
    public MultiCodeProcedureCodeReplacer(MultiCode multiCode) : this(multiCode, new ProcedureCodesUnitOfWork()) { }

    public MultiCodeProcedureCodeReplacer(MultiCode multiCode, IProcedureCodesUnitOfWork unitOfWork) : base(unitOfWork)
    {
      MultiCode = multiCode;
    }

    public MultiCode MultiCode { get; private set; }

    public override void SetReplacementFor(ProcedureCode code, ProcedureCode replacement)
    {
      if (!MultiCode.Any(c => c == code))
        throw new System.ArgumentOutOfRangeException(nameof(code), @"The code should be a part of the multi-code.");
      base.SetReplacementFor(code, replacement);
    }

    public async Task<bool> UpdateAsync()
    {
      // Update runs on the thread pool, and ConfigureAwait(true) resumes on the caller's context.
      return await Task.Run(() => Update()).ConfigureAwait(true);
    }

    public bool Update()
    {
      using (UnitOfWork.StartSession(true))
      {
        try
        {
          // Codes are swapped in memory index by index, and the multi-code is written only after
          // every code passes the staleness check.
          for (var index = 0; index < MultiCode.Count(); index++)
          {
            var code = MultiCode[index];
            var replacement = GetReplacementFor(code);
            // If the code or its chosen replacement changed in storage since loading, the
            // exception sends control to the rollback below.
            if (UnitOfWork.ProcedureCodes.CheckIsDataStale(code) || replacement != null && UnitOfWork.ProcedureCodes.CheckIsDataStale(replacement))
              throw new System.Exception();
            // A null replacement keeps the original code.
            if (replacement != null)
              MultiCode[index] = replacement;
          }
          if (!UnitOfWork.MultiCodes.Update(MultiCode))
            throw new System.Exception();
          return true;
        }
        catch
        {
          UnitOfWork.Rollback();
          return false;
        }
      }
    }
  }
}
