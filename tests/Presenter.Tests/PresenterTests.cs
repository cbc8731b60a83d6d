using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinExplorerBar;
using Rallato.Controls.Presenter;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Shared.Nondb;
using Xunit;

/// <summary>
/// The Presenter (Presenter.exe) on a patient of its own with a default case "Crown case" (a crown
/// planned on tooth 3), started as the program starts it with a patient education topic
/// (PresenterMainForm.LaunchPresenterWindowWithTopicSelected: the window is shown and the topic played).
/// </summary>
public class PresenterTests : IDisposable
{
    private const int PatId = 918711, CaseId = 918711, Code = 918711, TopicId = 918711;
    private const short CategoryId = 200; // above a signed byte's range
    private static readonly string PatEd = RegFuncs.GetDatabasePath() + "pated/";
    private readonly string _topicImage;

    public PresenterTests()
    {
        Cleanup();
        Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, mi, status) VALUES (?, ?, ?, ?, ?, ?)", PatId, PatId, "Presenter", "Paula", "Q", (short)1);
        Sql("INSERT INTO admin.v_patient (patient_id, status, primdentalinsuredid, secdentalinsuredid) VALUES (?, ?, ?, ?)", PatId, (short)1, 0, 0);
        Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (?, ?, ?)", Code, "D2750", "Crown - porcelain fused to metal");
        Sql("INSERT INTO admin.txcase (txcaseid, patid, descript, isdefault, status, priority, createdate) VALUES (?, ?, ?, ?, ?, ?, ?)", CaseId, PatId, "Crown case", true, (short)1, (short)0, DateTime.Today);
        Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, proccodeid, procdate, createdate, txcaseid, txcaseindex, chartstatus, amt, toothrangestart, authstatus, authstatus2) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            PatId, PatId, PatId, Code, DateTime.Today, DateTime.Today, CaseId, (short)1, (short)'i', 900m, 3, (short)0, (short)0);
        Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (?, ?, ?)", (short)35, CategoryId, "Crowns");
        Sql("INSERT INTO admin.petopic (topicid, categoryid, title, multimediafilename) VALUES (?, ?, ?, ?)", TopicId, CategoryId, "What is a crown", "crown918711.png");
        Sql("INSERT INTO admin.petopic (topicid, categoryid, title, multimediafilename) VALUES (?, ?, ?, ?)", TopicId + 1, CategoryId, "Crown care", "crown918711.png");
        RallatoSysCache.Refresh();
        Directory.CreateDirectory(PatEd);
        _topicImage = PatEd + "crown918711.png";
        using (Bitmap picture = new Bitmap(40, 30))
        {
            picture.Save(_topicImage);
            // The topic list joins folder and file with a backslash; libgdiplus (Image.FromFile) opens
            // that name as it is, which MONO_IOMAP does not map: the picture stands under that name too.
            picture.Save(RegFuncs.GetDatabasePath() + "pated\\crown918711.png");
        }
    }

    public void Dispose()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            form.Dispose();
        File.Delete(_topicImage);
        Cleanup();
    }

    private static void Cleanup()
    {
        Sql("DELETE FROM admin.fullnotes WHERE noteid = ? AND notetype = 59", CaseId);
        Sql("DELETE FROM admin.fullproclog WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.txcase WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", Code);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
        Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.pelink WHERE topicid = ?", TopicId);
        Sql("DELETE FROM admin.petopic WHERE topicid IN (?, ?, ?)", TopicId, TopicId + 1, TopicId + 2);
        Sql("DELETE FROM admin.fulldef WHERE deftype = 35 AND (defid = ? OR descript LIKE 'Implants 918711%')", CategoryId);
    }

    private static void Sql(string sql, params object[] values)
    {
        using (Connection connection = Manager.GetNewConnection())
            connection.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
    }

    private static object Scalar(string sql, params object[] values)
    {
        using (Connection connection = Manager.GetNewConnection())
        {
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    var p = command.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = values[i];
                    command.Parameters.Add(p);
                }
                return command.ExecuteScalar();
            }
        }
    }

    private static T Get<T>(object owner, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
                return (T)field.GetValue(owner);
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null)
                return (T)property.GetValue(owner);
        }
        throw new MissingMemberException(owner.GetType().Name, name);
    }

    private static IEnumerable<Control> Descendants(Control parent)
    {
        return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }

    private static void Call(object owner, string name, params object[] args)
    {
        owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
    }

    private PresenterMainForm Launch()
    {
        PresenterMainForm.LaunchPresenterWindowWithTopicSelected(new pe_args { URL = _topicImage, Name = "What is a crown" }, "/ID" + PatId);
        Application.DoEvents();
        return Application.OpenForms.OfType<PresenterMainForm>().Single();
    }

    /// <summary>Runs the call while a timer hands each dialog that opens to onDialog (then closes it); gives the dialogs' titles.</summary>
    private static List<string> WithDialogs(Action call, Action<Form> onDialog = null)
    {
        var seen = new List<string>();
        var before = Application.OpenForms.Cast<Form>().ToList();
        using (var timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).Where(f => !(f is PresenterMainForm)).ToArray())
                {
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen.Add(form.Text + " | " + (message != null ? message.GetValue(form) : string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text))));
                    onDialog?.Invoke(form);
                    if (!form.IsDisposed)
                        form.Close();
                }
            };
            timer.Start();
            call();
        }
        return seen;
    }

    [Fact]
    public void Viewer_HasTheMiddleOfTheWindow_InTheFreshLayout()
    {
        PresenterMainForm form = Launch();
        Control viewer = Get<Control>(form, "guru");
        Assert.True(viewer.Width > form.ClientSize.Width / 2 && form.ClientRectangle.Contains(viewer.Bounds), viewer.Bounds + " in " + form.ClientSize);
    }

    [Fact]
    public void CaseOutline_IsTheDefaultOutlineKeptWithTheCase_AndPresentsTheCaseDetail()
    {
        PresenterMainForm form = Launch();
        CaseOutlineControl outline = form.GetCaseOutlineControl();

        Assert.Equal("Crown case", form.CurrentCase.Description);
        Assert.Equal(new[] { EPlayerItemType.Charting, EPlayerItemType.CaseDetail, EPlayerItemType.InformedConsent },
            outline.PlayerItems.Cast<PlayerItem>().Select(i => i.PlayerItemType).ToArray());
        string stored = (string)Scalar("SELECT notetext FROM admin.fullnotes WHERE noteid = ? AND notetype = 59", CaseId);
        Assert.Contains("ChartViewPresenterItem", stored);
        Assert.Contains("InformedConsentFormPresenterItem", stored);

        UltraExplorerBarGroup detail = outline.CaseOutlineExplorerBar.Groups["Case Detail"];
        outline.CaseOutLineGroupClick(outline.CaseOutlineExplorerBar, new GroupEventArgs(detail));

        string page = Get<string>(Get<object>(form, "webBrowser1"), "CaseDetailHtml");
        Assert.Contains("Crown case", page);
        Assert.Contains("D2750", page);
        Assert.Same(detail, outline.CaseOutlineExplorerBar.ActiveGroup);
    }

    [Fact]
    public void PatientEducation_ListsTheTopicsByCategory_AndPlaysTheOneDoubleClicked()
    {
        PresenterMainForm form = Launch();
        Image played = Get<Image>(Get<object>(form, "guru"), "currentMedia");
        Assert.Equal(new Size(40, 30), played.Size);

        // The pane is flown out from its tab, as the user opens it on a fresh layout.
        Descendants(form).OfType<Button>().Single(b => b.Text == "Patient Education").PerformClick();
        Application.DoEvents();
        patientedu topics = Get<patientedu>(form, "patientedu3");
        UltraExplorerBar bar = Get<UltraExplorerBar>(topics, "patEduExplore");
        UltraExplorerBarItem item = bar.Groups[CategoryId.ToString()].Items[TopicId.ToString()];
        Assert.Equal("What is a crown", item.Text);
        Assert.Equal("Crowns", bar.Groups[CategoryId.ToString()].Text);

        Get<object>(form, "guru").GetType().GetField("currentMedia", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Get<object>(form, "guru"), null);
        // Both topics are listed in the bar, in room enough to show them, and the categories after theirs
        // (Uncategorized comes last); a double click on one plays it.
        ListBox listed = Get<ListBox>(bar, "_itemList");
        Assert.Equal(2, listed.Items.Count);
        Assert.True(listed.ClientSize.Height >= 2 * listed.ItemHeight, listed.Size.ToString());
        Assert.NotNull(bar.Groups["100"]);
        Assert.Same(bar.ActiveItem, listed.SelectedItem);
        listed.SelectedItem = item;
        Call(listed, "OnDoubleClick", EventArgs.Empty);
        Assert.Equal(new Size(40, 30), Get<Image>(Get<object>(form, "guru"), "currentMedia").Size);
    }

    [Fact]
    public void PatientEducation_TopicWithoutMedia_SaysSo()
    {
        List<string> dialogs = WithDialogs(() => PresenterMainForm.LaunchPresenterWindowWithTopicSelected(new pe_args { URL = "" }, "/ID" + PatId));
        Assert.Contains(dialogs, d => d.Contains("This topic has no media content to play."));
    }

    [Fact]
    public void PatientEducation_TopicWithoutMediaFile_IsListedInItsCategory()
    {
        Sql("INSERT INTO admin.petopic (topicid, categoryid, title) VALUES (?, ?, ?)", TopicId + 2, CategoryId, "Crown history");
        using (var topics = new patientedu())
        {
            Call(topics, "buildPresentationList", string.Empty);
            UltraExplorerBar bar = Get<UltraExplorerBar>(topics, "patEduExplore");
            Assert.Equal("Crown history", bar.Groups[CategoryId.ToString()].Items[(TopicId + 2).ToString()].Text);
        }
    }

    [Fact]
    public void TopicSetup_SavingAStoredTopicAgain_KeepsOneLinkPerCode()
    {
        Sql("INSERT INTO admin.pelink (procid, topicid) VALUES (?, ?)", Code, TopicId);
        using (var setup = new PatEdTopicSetupForm(TopicId))
        {
            setup.Show();
            Assert.Empty(WithDialogs(() => Call(setup, "OkButton_Click", setup, EventArgs.Empty)));
        }
        Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT count(*) FROM admin.pelink WHERE topicid = ?", TopicId)));
    }

    [Fact]
    public void Snapshots_TheCameraSavesTheShownFrame_AndItIsViewed()
    {
        PresenterMainForm form = Launch();
        Snapshots pane = Get<Snapshots>(form, "SnapshotsPanel");
        Control camera = Get<Control>(Get<object>(form, "guru"), "snapshotButton");
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(camera, new object[] { EventArgs.Empty });

        Control panel = Get<Control>(pane, "SnapshotsPanel");
        Snapshot snapshot = panel.Controls.OfType<Snapshot>().Single();
        Assert.EndsWith("Snapshot001.Png", snapshot.Path);
        using (Bitmap saved = new Bitmap(snapshot.Path))   // written by libgdiplus under the code's backslash path
            Assert.True(saved.Width > 0);
        List<string> views = WithDialogs(snapshot.Display, dialog => Assert.IsType<ViewSnapshot>(dialog));
        Assert.Single(views);
    }

    [Fact]
    public void Categories_NewCategoryIsStored_UncategorizedIsRefused()
    {
        using (var setup = new CategorySetupForm())
        {
            setup.Show();
            Get<TextBox>(setup, "StatusTextBox").Text = "Implants 918711";
            Call(setup, "NewButton_Click", setup, EventArgs.Empty);
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT count(*) FROM admin.fulldef WHERE deftype = 35 AND descript = ?", "Implants 918711")));

            Get<TextBox>(setup, "StatusTextBox").Text = "Uncategorized";
            List<string> refused = WithDialogs(() => Call(setup, "NewButton_Click", setup, EventArgs.Empty));
            Assert.Contains(refused, d => d.Contains("reserved"));
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT count(*) FROM admin.fulldef WHERE deftype = 35 AND descript = ?", "Uncategorized")));
        }
    }

    [Fact]
    public void WelcomePage_SetupWritesWelcomeXml()
    {
        string file = PatEd + "Welcome.xml";
        File.Delete(file);
        WithDialogs(() => WelcomePageSetup.LaunchForm(), dialog =>
        {
            Get<CheckBox>(dialog, "welcomePageShowCheck").Checked = true;
            Get<Control>(dialog, "welcomePageImageFile").Text = _topicImage;
            Get<Control>(dialog, "practiceName").Text = "Smile Dental 918711";
            Call(dialog, "OKButtonClick", dialog, EventArgs.Empty);
        });
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        Assert.Equal("Smile Dental 918711", doc.SelectSingleNode("/Root/welcome/practiceName").InnerText);
        Assert.Equal("true", doc.SelectSingleNode("/Root/enableWelcomePage").InnerText);
        File.Delete(file);
    }

    [Fact]
    public void InformedConsent_OutlineItemShowsTheCasesConsents()
    {
        PresenterMainForm form = Launch();
        CaseOutlineControl outline = form.GetCaseOutlineControl();
        UltraExplorerBarGroup consent = outline.CaseOutlineExplorerBar.Groups["Informed Consent Form(s)"];
        object list = null;
        List<string> dialogs = WithDialogs(() => outline.CaseOutLineGroupClick(outline.CaseOutlineExplorerBar, new GroupEventArgs(consent)),
            dialog => list = Get<object>(Get<object>(dialog, "eSelectConsentUserControl1"), "EConsentList"));
        Assert.Single(dialogs);
        Assert.Same(form.CurrentCase.ElectronicConsents, list);
    }
}
