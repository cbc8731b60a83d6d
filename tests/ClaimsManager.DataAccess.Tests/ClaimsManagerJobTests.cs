using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ClaimsManager.Core;
using ClaimsManager.Entities;
using Rallato.Common.Claims;
using Rallato.Common.Timer;
using Xunit;

/// <summary>The claims manager's jobs, from 258's loader and view model down to 073's DAOs and the database stand-in.</summary>
public class ClaimsManagerJobTests : IClassFixture<ClaimsManagerFixture>
{
    private readonly ClaimsManagerFixture fx;

    public ClaimsManagerJobTests(ClaimsManagerFixture fx)
    {
        this.fx = fx;
    }

    [Fact]
    public void ClaimsAreListedBySentDateRange()
    {
        var loader = ClaimsManagerFixture.MakeLoader();
        ClaimModel claim = loader.LoadClaimsFromDateRange(fx.Sent.AddDays(-1), fx.Sent.AddDays(1)).Single(c => c.ClaimId == fx.ClaimId);
        Assert.Equal("Ortega, Maria L.", claim.PatientName);
        Assert.Equal("Delta Dental", claim.CarrierName);
        Assert.Equal("MO998877", claim.SubscriberId);
        Assert.True(claim.EOBReceived);
        Assert.True(claim.HasAttachments);
        Assert.Equal(240m, claim.BilledAmount);
        Assert.Equal((int)EClaimSentStatus.eAccepted, claim.ClaimStatus);
        Assert.Equal(fx.ClaimId, claim.PrimaryInsuranceClaimId);
        // A range that ends before the claim was sent leaves it out.
        Assert.DoesNotContain(loader.LoadClaimsFromDateRange(fx.Sent.AddDays(-30), fx.Sent.AddDays(-1)), c => c.ClaimId == fx.ClaimId);
    }

    [Fact]
    public void AttachmentsAreGroupedBySentDate()
    {
        var attachments = ClaimsManagerFixture.MakeLoader().LoadClaimAttachments(fx.ClaimId);
        var day = Assert.Single(attachments);
        Assert.Equal(new[] { "Radiology Films", "Explanation of Benefits" }, day.Types.ToArray());
    }

    [Fact]
    public void ProceduresStatusNotesAndExtraIdsAreLoaded()
    {
        var loader = ClaimsManagerFixture.MakeLoader();
        var procedures = loader.LoadProcedureData(fx.ClaimId, EClaimInsType.PrimaryDentalClaim);
        Assert.Equal(new[] { "D0120", "D2150" }, procedures.Select(p => p.ProcedureCode).OrderBy(c => c).ToArray());
        Assert.Equal(76m, procedures.Single(p => p.ProcedureCode == "D0120").InsPaid);
        Assert.Equal("3", procedures.Single(p => p.ProcedureCode == "D2150").Tooth_Surface);

        var notes = loader.LoadNotesFromClaimId(fx.ClaimId);
        Assert.Equal(new[] { "Accepted by payer", "Sent electronically" }, notes.Select(n => n.Note).ToArray());
        Assert.Equal(EClaimSentStatus.eAccepted, notes[0].NoteStatus);

        var ids = loader.LoadClaimExtraIDs(fx.ClaimId);
        Assert.Equal("CCN-4711", ids.ClaimControlNumber);
        Assert.Equal("PRN-0815", ids.PayerReferenceId);
        // A claim that does not exist has no notes.
        Assert.Empty(loader.LoadNotesFromClaimId(-fx.ClaimId));
    }

    [Fact]
    public void SelectingAClaimLoadsItsDetailsOnTheTimersTick()
    {
        var timer = new ManualTimer();
        var vm = new ClaimsManagerViewModel(timer);
        ClaimModel claim = vm.ClaimModels.Single(c => c.ClaimId == fx.ClaimId);

        vm.SelectedClaim = claim;
        Assert.True(timer.Enabled);
        timer.Tick();

        Assert.Equal(2, vm.ClaimNotesPanelViewModel.Notes.Count);
        Assert.Equal(2, claim.Procedures.Count);
        Assert.Equal("1234567893", claim.NPI);
        Assert.Contains("Reyes", claim.BillingProviderIdAndName);
        Assert.Equal("CCN-4711", claim.ClaimControlNumber);
        Assert.Single(claim.AttachmentsTypes);

        // Clearing the selection clears the notes panel.
        vm.SelectedClaim = null;
        Assert.Empty(vm.ClaimNotesPanelViewModel.Notes);
    }

    [Fact]
    public void CopiedClaimsAndStartedModulesCarryTheSelectedClaim()
    {
        const string general = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        string suite = Path.Combine(Path.GetTempPath(), "claimsmanager" + Guid.NewGuid().ToString("N")) + "/";
        object oldExePath = Registry.CurrentUser.OpenSubKey(general)?.GetValue("ExePath");
        Directory.CreateDirectory(suite);
        foreach (string program in new[] { "Ledger.exe", "PatientInformation.exe" })
        {
            File.WriteAllText(suite + program, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + suite + program).WaitForExit();
        }
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(general))
            key.SetValue("ExePath", suite);
        try
        {
            var vm = new ClaimsManagerViewModel(new ManualTimer());
            vm.FromDate = fx.Sent;
            vm.EndDate = fx.Sent;
            // 119's Copy to Clipboard: one line per claim, the visible columns' values by their sort member paths.
            Assert.Contains("Ortega, Maria L.\teAccepted\t240.00\tYes\t\r\n", vm.GetDataAsString(new List<string> { "PatientName", "ClaimStatus", "BilledAmount", "EOBReceived" }));

            vm.SelectedClaim = vm.ClaimModels.Single(c => c.ClaimId == fx.ClaimId);
            vm.Ledger();
            Assert.Equal($"/ID{fx.ClaimId} /CLAIMID{fx.ClaimId}", Args(suite + "Ledger.exe"));
            vm.PersonalInformationButtons[0].Command.Execute(null);
            Assert.Equal($"/ID{fx.ClaimId}", Args(suite + "PatientInformation.exe"));
        }
        finally
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(general))
            {
                if (oldExePath == null) key.DeleteValue("ExePath", false); else key.SetValue("ExePath", oldExePath);
            }
            Directory.Delete(suite, true);
        }
    }

    private static string Args(string program)
    {
        for (int i = 0; i < 100 && !File.Exists(program + ".args"); i++)
            System.Threading.Thread.Sleep(50);
        return File.ReadAllText(program + ".args").Trim();
    }

    private class ManualTimer : ITimer
    {
        public event EventHandler TimerElapsed;
        public bool Enabled { get; private set; }
        public double Interval { get; set; }
        public void Start() => Enabled = true;
        public void Stop() => Enabled = false;
        public void Tick() => TimerElapsed?.Invoke(this, EventArgs.Empty);
    }
}
