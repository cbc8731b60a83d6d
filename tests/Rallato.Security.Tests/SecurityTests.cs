using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivino.Gui.Mvvm;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Security.Management;
using Rallato.Security.Management.UI;
using Rallato.Security.Management.ViewModel;
using Rallato.Security.UI;
using Rallato.ThemeEngine;
using Xunit;

namespace Rallato.Security.Tests
{
    /// <summary>
    /// The security part's jobs over the stand-in database (db/setup.sh must have run): the rights
    /// catalogue (admin.sp_getsecurityrights), two staff users, the Active Directory mapping behind
    /// the support passphrase (FddUtils.dll is not here, so that check refuses and the mapping is tried
    /// from just behind it), permission templates as themes, and the captcha prompt. No domain is
    /// reachable, which is the harmless mistake the mapping checks for.
    /// </summary>
    public class SecurityTests : IDisposable
    {
        const string Key = "ZzPermTemplates";
        static readonly EPermission[] Rights = { EPermission.Administrator, EPermission.Administrator3, EPermission.EditSpecificWebsites, EPermission.ViewSpecificWebsites };
        bool _addedPractice;

        class Invoker : IInvoker
        {
            public void ExecuteOrInvoke(Action method) { method(); }
        }

        class NoCaptcha : ICaptchaPresenter
        {
            public DialogResult ShowCaptchaDialog(Size? defaultSize, string dialogTitle, string legalText, string agreeDisagreeAssertion, string captchaInstruction) => DialogResult.Cancel;
        }

        static void Sql(string sql, params SPParamTuple[] args)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, args);
        }

        static string Perm(params EPermission[] granted)
        {
            var bytes = new byte[128];
            foreach (var p in granted)
                bytes[(int)p / 8] |= (byte)(1 << ((int)p % 8));
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        public SecurityTests()
        {
            Clean();
            foreach (var r in Rights)
                Sql("INSERT INTO admin.securityright (id, name, description, category) VALUES (?, ?, ?, 'Zz Security')",
                    new SPParamTuple("@i", (int)r), new SPParamTuple("@n", r.ToString()), new SPParamTuple("@d", "Zz " + r));
            using (Connection con = Manager.GetNewConnection())
                _addedPractice = Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.rsc WHERE rscid = '-PR-'")) == 0;
            if (_addedPractice)
                Sql("INSERT INTO admin.rsc (rscid, rsctype, practicename) VALUES ('-PR-', 0, 'Zz Security Dental')");
            // ZS1 is an administrator mapped to "jdoe" (an Active Directory GUID that no domain here
            // knows), ZS2 a staff user also named "jdoe".
            Sql("INSERT INTO admin.provider_view (provid, provtype, firstname, lastname, inactive, perm, externalid) VALUES ('ZS1', 1, 'Ada', 'Zeller', false, decode(?, 'hex'), '{\"ID\":\"0f8fad5b-d9cb-469f-a165-70867728950e\",\"Name\":\"jdoe\"}')",
                new SPParamTuple("@perm", Perm(EPermission.Administrator, EPermission.Administrator3)));
            Sql("INSERT INTO admin.provider_view (provid, provtype, firstname, lastname, inactive, perm, externalid) VALUES ('ZS2', 2, 'Bo', 'Zeller', false, decode(?, 'hex'), '{\"Name\":\"jdoe\"}')",
                new SPParamTuple("@perm", Perm()));
        }

        void Clean()
        {
            Sql("DELETE FROM admin.provider_view WHERE provid IN ('ZS1', 'ZS2')");
            Sql("DELETE FROM admin.securityright WHERE category = 'Zz Security'");
            Sql("DELETE FROM admin.theme WHERE themekey = ?", new SPParamTuple("@k", Key));
        }

        public void Dispose()
        {
            Clean();
            if (_addedPractice)
                Sql("DELETE FROM admin.rsc WHERE rscid = '-PR-' AND practicename = 'Zz Security Dental'");
        }

        [Fact]
        public void ActiveDirectoryMappingStaysShutWithoutAReachableDomain()
        {
            // The support passphrase (native FddUtils) refuses here, so ActiveDirectoryController.Manage stops there.
            Assert.False(new PassPhrasePresenter().ExecutePrompt("authorize"));

            var vm = new ActiveDirectoryManageViewModel(new Invoker(), new ActiveDirectoryDao(new ConnectionDao()), new NoCaptcha(), new ActiveDirectoryParser(), new ActiveDirectoryFeatureFlipper());
            var ada = vm.UserList.Single(u => u.ProviderId == "ZS1");
            var bo = vm.UserList.Single(u => u.ProviderId == "ZS2");
            Assert.True(ada.IsAdmin);
            // The stored GUID cannot be resolved, so the name stays and is marked not valid; a name
            // without a GUID counts as not set up.
            Assert.Equal(string.Empty, ada.ExternalId);
            Assert.Equal(EActiveDirectoryErrorState.NotValid, ada.ErrorState);
            Assert.Equal(EActiveDirectoryErrorState.Undefined, bo.ErrorState);
            Assert.False(vm.DomainValid);
            // The users come back in the table's row order (the select has no ORDER BY).
            Assert.Matches(@"(ZS1/ZS2|ZS2/ZS1) cannot have the same UserId\(jdoe\)", vm.ErrorProviderMessage);
            Assert.Contains("At least one Administrator must have a mapped UserId", vm.ErrorProviderMessage);
            Assert.False(vm.OkEnabled);

            // Clearing a user's mapping takes it out of the duplicate.
            vm.Selected = new List<object> { bo };
            vm.ClearSelected();
            Assert.Equal(string.Empty, bo.ExternalName);
            Assert.DoesNotContain("cannot have the same UserId", vm.ErrorProviderMessage);
        }

        [Fact]
        public void EscapeInTheDirectoryUserCellKeepsTheName()
        {
            var vm = new ActiveDirectoryManageViewModel(new Invoker(), new ActiveDirectoryDao(new ConnectionDao()), new NoCaptcha(), new ActiveDirectoryParser(), new ActiveDirectoryFeatureFlipper());
            var bo = vm.UserList.Single(u => u.ProviderId == "ZS2");
            using (var form = new Form())
            {
                var control = new ActiveDirectoryManageControl { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                control.Bind(vm);
                form.Show();
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var list = (Rallato.Controls.Welvavel.WelvavelControl)typeof(ActiveDirectoryManageControl).GetField("welvavelControlUsers", flags).GetValue(control);
                var column = (Rallato.Controls.Welvavel.OLVColumn)typeof(ActiveDirectoryManageControl).GetField("columnExternal", flags).GetValue(control);
                list.SelectedObject = bo;
                list.EditSubItem(list.SelectedItems[0], list.Columns.IndexOf(column));
                list.Controls.OfType<TextBox>().Single().Text = "someone";
                list.FinishCellEdit(true);
                Assert.Equal("jdoe", bo.ExternalName);
                Assert.False(vm.IsChanged);
            }
        }

        [Fact]
        public void PermissionTemplateIsTickedSavedAndReloaded()
        {
            var manager = new ThemeManager(new ThemeDataAccess(), Key);
            var vm = new ManageTemplatesViewModel(new ActiveDirectoryDao(), manager);
            Assert.Equal(Rights.OrderBy(r => r).ToArray(), vm.AllPermissions.Where(r => r.Category == "Zz Security").Select(r => r.Permission).OrderBy(r => r).ToArray());

            using (var form = new PermissionTemplatesForm(manager, vm))
            {
                form.ApplyThemeToDialog(new PermissionTemplate { PermissionIds = new List<EPermission> { EPermission.ViewSpecificWebsites, EPermission.Administrator } });
                var template = (PermissionTemplate)form.GetThemeFromDialog();
                Assert.Equal(new[] { EPermission.Administrator, EPermission.ViewSpecificWebsites }, template.PermissionIds.OrderBy(p => p).ToArray());

                template.ThemeName = "Front desk";
                template.DisplayName = "Front desk";
                template.ThemeType = Rallato.Common.Interfaces.Settings.EThemeType.StandardTheme;
                manager.SaveTheme(template, false, false);
                form.ReloadThemeManager();
                var saved = (PermissionTemplate)manager.AvailableThemes.Single(t => t.ThemeName == "Front desk");
                Assert.Equal(template.PermissionIds.OrderBy(p => p), saved.PermissionIds.OrderBy(p => p));
            }
        }

        [Fact]
        public void CaptchaAnswersOkOnlyAfterTheAssertionIsTyped()
        {
            using (var form = new CaptchaPresenterForm())
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var typed = (TextBox)typeof(CaptchaPresenterForm).GetField("_validationTextBox", flags).GetValue(form);
                var ok = (Button)typeof(CaptchaPresenterForm).GetField("_okayButton", flags).GetValue(form);
                var states = new List<bool>();
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    typed.Text = "I understand";
                    states.Add(ok.Enabled);
                    typed.Text = "  i understand THIS  ";
                    states.Add(ok.Enabled);
                    ok.PerformClick();
                    if (form.DialogResult != DialogResult.OK) form.DialogResult = DialogResult.Abort;
                };
                timer.Start();
                var result = form.ShowCaptchaDialog(null, "Enable", "legal text", "I understand this", "Type the text");
                Assert.Equal(new[] { false, true }, states);
                Assert.Equal(DialogResult.OK, result);
            }
        }
    }
}
