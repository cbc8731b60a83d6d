using System;
using Brivino.Core;
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsManager.Core;
using ClaimsManager.DataAccess;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

/// <summary>
/// One sent dental claim in the practice database stand-in (patient, carrier, subscriber, provider, two procedures,
/// two attachments sent on one day, two status notes, its claim control and payer reference numbers, a remittance),
/// and the claims manager's loader wired as 077's ClaimsManagerLoaderControllerFactory binds it.
/// </summary>
public class ClaimsManagerFixture : IDisposable
{
    public readonly int ClaimId = new Random().Next(600000, 699999);
    public readonly DateTime Sent = DateTime.Today.AddDays(-3);

    public ClaimsManagerFixture()
    {
        int c = ClaimId;
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, mi, birthdate) VALUES (?, 'Ortega', 'Maria', 'L', '1980-04-02')", c);
        Sql("INSERT INTO admin.inscarrier (insid, insconame, payerid, phone) VALUES (?, 'Delta Dental', 'DD1', '5035550100')", c);
        Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, idnum) VALUES (?, ?, ?, 'MO998877')", c, c, c);
        Sql("INSERT INTO admin.provider_view (uniquerscid, provid, provtype, firstname, lastname, nationalinsplanid, adaregistrationid) VALUES (?, 'T073', 1, 'Alan', 'Reyes', '1234567893', '93-1234567')", c);
        Sql("INSERT INTO admin.claim (claimid, claimtype, instype, inscreatedfirst, status, patid, inspartyid, insid, insuredid, provid, renderprovid, payrscid, datesent, dateofclaim, totalbilled, partialpaidflag, primclaimid, protherinsid) " +
            "VALUES (?, 2, 0, 1, 1, ?, ?, ?, ?, 'T073', 'T073', 'T073', ?, ?, 240, false, 0, 0)", c, c, c, c, c, Sent, Sent);
        Sql("INSERT INTO admin.claimproceduresx_view (procid, proccodeid, adacode, amt, amtpriminspaid, provid, patid, procdate, toothrangestart, theclaimsclaimid, proclogorder) VALUES (?, 1, 'D0120', 95, 76, 'T073', ?, ?, 0, ?, 1), (?, 2, 'D2150', 145, 0, 'T073', ?, ?, 3, ?, 2)", c, c, Sent, c, c + 1, c, Sent, c);
        Sql("INSERT INTO admin.eattach (eattachid, targetid, targettype, createdate, x12id) VALUES (?, ?, 1, ?, 16), (?, ?, 1, ?, 10)", c, c, Sent.AddHours(9), c + 1, c, Sent.AddHours(9));
        Sql("INSERT INTO admin.largenote (noteid, note) VALUES (?, 'Sent electronically'), (?, 'Accepted by payer'), (?, 'CCN-4711'), (?, 'PRN-0815')", c, c + 1, c + 2, c + 3);
        Sql("INSERT INTO admin.claimstatusnotelink (linkid, claimid, notestatus, noteid, type, statusdatetime) VALUES (?, ?, 3, ?, 1, ?), (?, ?, 8, ?, 1, ?), (?, ?, 8, ?, 4, ?), (?, ?, 8, ?, 3, ?)",
            c, c, c, Sent.AddHours(10), c + 1, c, c + 1, Sent.AddDays(1), c + 2, c, c + 2, Sent.AddDays(1), c + 3, c, c + 3, Sent.AddDays(1));
        Sql("INSERT INTO admin.eobclaim (eobclaimid, dtxclaimid) VALUES (?, ?)", c, c);
        ClaimsManagerLoaderController.Factory = new Factory<IClaimsManagerLoaderController>(MakeLoader);
        // WPF registers the pack: URI scheme when it loads (the view model's button images name it); Mono has no WPF.
        if (!UriParser.IsKnownScheme("pack"))
            UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
    }

    /// <summary>077's binding: the loader use case over 073's DAOs, 266's claim status and provider DAOs and 240's connection.</summary>
    public static IClaimsManagerLoaderController MakeLoader()
    {
        return new ClaimsManagerLoaderController(new ClaimsManagerLoaderUseCase(new DataClaimManagerDao(), new ClaimNotesDAO(),
            new ClaimStatusDao(), new ProviderDao(), new ConnectionDao()));
    }

    public static void Sql(string sql, params object[] values)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            var parameters = new SPParamTuple[values.Length];
            for (int i = 0; i < values.Length; i++)
                parameters[i] = new SPParamTuple("@p" + i, values[i]);
            con.ExecuteSQLNonQuery(sql, parameters);
        }
    }

    public void Dispose()
    {
        int c = ClaimId;
        Sql("DELETE FROM admin.largenote WHERE noteid BETWEEN ? AND ?", c, c + 3);
        Sql("DELETE FROM admin.claimproceduresx_view WHERE theclaimsclaimid = ?", c);
        foreach (var (table, key) in new[] { ("claimstatusnotelink", "claimid"), ("eattach", "targetid"), ("eobclaim", "dtxclaimid"), ("claim", "claimid"),
            ("provider_view", "uniquerscid"), ("insured", "insuredid"), ("inscarrier", "insid"), ("patient", "patid") })
            Sql($"DELETE FROM admin.{table} WHERE {key} = ?", c);
    }

    private class Factory<T> : IFactory<T>
    {
        private readonly Func<T> make;
        public Factory(Func<T> make) { this.make = make; }
        public T Make() => make();
    }
}
