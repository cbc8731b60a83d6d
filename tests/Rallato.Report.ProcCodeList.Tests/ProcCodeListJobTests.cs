using System;
using System.Linq;
using System.Text;
using Rallato.Common.Reports;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Report.ProcCodeList;
using Xunit;

/// <summary>
/// 135's jobs as the Report Manager (174) joins them, from just behind the partner components' signature check:
/// the settings' view model and the template's generation from the settings it saved. Three procedure codes of
/// their own range, one with a diagnosis and an AMA CPT cross-code, on the practice database stand-in.
/// </summary>
public class ProcCodeListJobTests : IDisposable
{
    private readonly string p = "Q" + new Random().Next(1000, 9999);

    public ProcCodeListJobTests()
    {
        Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, abbrevdescript, category, minlen, followup, diagcode, donotbillinsflag, treatmentarea, appttype, paintid) VALUES " +
            "(?, ?, 'Periodic oral evaluation', 'PerEval', 1, 30, 0, 0, 0, 2, 0, 0), (?, ?, 'Amalgam two surfaces', 'Amal2', 2, 60, 1, 0, 1, 0, 0, 0), (?, ?, 'Sealant', 'Seal', 2, 15, 0, 0, 0, 1, 0, 0)",
            Id(1), p + "1", Id(2), p + "2", Id(3), p + "3");
        Sql("INSERT INTO admin.diagx (codeid, adacode, diagcode, diagxflag, diagxcodesource) VALUES (?, ?, ?, true, 0)", Id(1), p + "2", "K" + p);
        Sql("INSERT INTO admin.medcode (medcode, medcodetype, descript) VALUES (?, 3, 'Dental caries on smooth surface'), (?, 1, 'Restoration CPT')", "K" + p, "C" + p);
        Sql("INSERT INTO admin.medxcode (medcode1, medcode2) VALUES (?, ?)", p + "2", "C" + p);
    }

    private int Id(int n) => 800000 + int.Parse(p.Substring(1)) * 10 + n;

    public void Dispose()
    {
        Sql("DELETE FROM admin.medxcode WHERE medcode1 = ?", p + "2");
        Sql("DELETE FROM admin.medcode WHERE medcode IN (?, ?)", "K" + p, "C" + p);
        Sql("DELETE FROM admin.diagx WHERE adacode = ?", p + "2");
        Sql("DELETE FROM admin.proccode WHERE adacode LIKE ?", p + "%");
    }

    private static void Sql(string sql, params object[] values)
    {
        var parameters = new SPParamTuple[values.Length];
        for (int i = 0; i < values.Length; i++)
            parameters[i] = new SPParamTuple("@p" + i, values[i]);
        using (Connection con = Manager.GetNewConnection())
            con.ExecuteSQLNonQuery(sql, parameters);
    }

    [Fact]
    public void Settings_list_the_codes_under_ALL_and_put_a_reversed_range_in_order()
    {
        var model = new SettingsViewModel();
        Assert.Equal("<ALL>", model.FromProcCodeList[0].AdaCode);
        Assert.Contains(model.ToProcCodeList, c => c.AdaCode == p + "2" && c.CodeDescription == "Amalgam two surfaces");
        model.SelectedComFrom = model.FromProcCodeList.First(c => c.AdaCode == p + "3");
        model.SelectedComTo = model.ToProcCodeList.First(c => c.AdaCode == p + "1");
        model.ValidateToAndFromProcedures();
        Assert.Equal(p + "1", model.Settings.FromCode);
        Assert.Equal(p + "3", model.Settings.ToCode);
    }

    [Fact]
    public void Generates_the_html_list_of_the_range_with_its_cross_codes()
    {
        var settings = new ProcCodeListSettings(new DateTime(2026, 12, 1)) { FromCode = p + "2", ToCode = p + "3", ListDiagnostic = true, ListAMA = true };
        Assert.True(new ProcedureCodeList().GenerateReportFromSettings(Encoding.ASCII.GetBytes(settings.Serialize()), out var type, out var data));
        string html = (string)data;
        Assert.Equal(ERegisteredReportDataType.HTMLStream, type);
        Assert.Contains("Codes " + p + "2 - " + p + "3", html);
        Assert.DoesNotContain("Periodic oral evaluation", html);
        Assert.Contains("<td>Amalgam two surfaces</td><td>Amal2</td>", html);
        Assert.Contains("<td>Surface *</td><td>No</td>", html);
        Assert.Contains("Dental caries on smooth surface", html);
        Assert.Contains("Restoration CPT", html);
        Assert.Contains("<td>Sealant</td>", html);
    }
}
