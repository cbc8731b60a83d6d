using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Controls.Core;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Core.List;
using Rallato.Controls.Core.Panels;
using Rallato.Controls.Core.Panels.Wizard;
using Rallato.Controls.Core.Range;
using Rallato.Controls.Core.Text;
using Rallato.Controls.Welvavel;
using Xunit;

namespace Rallato.Controls.Core.Tests
{
    public class Operatory
    {
        public string OpId { get; set; }
        public string Name { get; set; }
    }

    public class OperatoryProvider : ISimpleListDataProvider
    {
        public List<object> GetData()
        {
            return new List<object> { new Operatory { OpId = "1", Name = "Hygiene 1" }, new Operatory { OpId = "2", Name = "Hygiene 2" },
                new Operatory { OpId = "3", Name = "Surgery" } };
        }
        public string ColumnName { get { return "Operatory"; } }
        public string AspectName { get { return "Name"; } }
        public string IdentiferName { get { return "OpId"; } }
    }

    public class NavigationLog : WizardPageUserControl
    {
        public readonly List<string> Calls = new List<string>();
        public override void OnNavigatedFrom(IWizardPage page) { Calls.Add("from"); base.OnNavigatedFrom(page); }
    }

    public class TestTwoLists : TwoListControl
    {
        public void MoveRight() { MoveSelected(LeftList, RightList, false); }
    }

    /// <summary>
    /// The controls in a shown form, as their hosts hold them (needs a display: Xvfb).
    /// </summary>
    public class ControlsCoreTests : System.IDisposable
    {
        private readonly Form _form = new Form { Width = 900, Height = 600 };

        public ControlsCoreTests()
        {
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private T Add<T>(T control) where T : Control
        {
            _form.Controls.Add(control);
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void ListSelectionIsWrittenAndReadBackAsIdStrings()
        {
            var list = Add(new SimpleAllListControl());
            list.DataSourceProvider = new OperatoryProvider();
            list.SetSelectedItemsFromString("1,3");
            Application.RaiseIdle(new System.EventArgs());
            Assert.Equal("1,3", list.SelectedItemsAsString());

            list.AllChecked = true;
            Assert.Equal(SimpleAllListControl.ALL, list.SelectedItemsAsString());
            Assert.Equal(3, list.SelectedObjects.Count);

            list.AllChecked = false;
            list.SetSelectedItemsFromString(SimpleAllListControl.ALL);
            Assert.True(list.AllChecked);
        }

        [Fact]
        public void SelectedItemsMoveToTheOtherListUnlessTheHostRefuses()
        {
            var lists = Add(new TestTwoLists());
            var column = new OLVColumn { AspectName = "Name" };
            lists.LeftList.AllColumns.Add(column);
            lists.LeftList.Columns.Add(column);
            lists.LeftList.SetObjects(new OperatoryProvider().GetData());
            lists.CanMoveItem += (s, e) => { e.Handled = true; e.CanMove = ((Operatory)e.Item).Name != "Surgery"; };

            lists.LeftList.SelectAll();
            lists.MoveRight();

            Assert.Equal(new[] { "Surgery" }, lists.LeftList.Objects.Cast<Operatory>().Select(o => o.Name));
            Assert.Equal(new[] { "Hygiene 1", "Hygiene 2" }, lists.RightList.Objects.Cast<Operatory>().Select(o => o.Name).OrderBy(n => n));
        }

        [Fact]
        public void RelativeDateRangeIsSavedAsSettingsAndAppliedToAnotherControl()
        {
            var range = Add(new RelativeOrAbsoluteDateRangeControl());
            var other = Add(new RelativeOrAbsoluteDateRangeControl());
            range.FromDateOption = EDateOption.Ago;
            range.FromRelativeDateOffset = ERelativeDateOffset.Weeks;
            range.FromUnitValue = 3;
            range.ToDateOption = EDateOption.On;

            other.ApplySavedSettings(null, range.GetSaveSettings());

            Assert.Equal(EDateOption.Ago, other.FromDateOption);
            Assert.Equal(ERelativeDateOffset.Weeks, other.FromRelativeDateOffset);
            Assert.Equal(3, other.FromUnitValue);
            Assert.Equal(EDateOption.On, other.ToDateOption);
            Assert.False(other.UseAbsoluteRange);
        }

        [Fact]
        public void MoneyTypedOutsideItsRangeIsHeldToTheLimit()
        {
            var money = Add(new MoneyControl { LowerRange = 0m, UpperRange = 100m });
            var typed = new List<decimal>();
            money.OnMoneyValueChanged += (s, e) => typed.Add(money.Value);
            money.Controls[0].Text = "42.5";
            Assert.Equal(42.5m, money.Value);
            money.Controls[0].Text = "150";
            Assert.Equal(100m, money.Value);
            Assert.Equal(new[] { 42.5m, 100m }, typed);
        }

        [Fact]
        public void WizardPageAssignedAsCurrentKeepsItsContextAndThePageLeftIsTold()
        {
            var wizard = Add(new WizardControl());
            var first = new WizardPage { Title = "First", Content = new NavigationLog() };
            var second = new WizardPage { Title = "Second", Content = new NavigationLog() };
            wizard.Pages.Add(first);
            wizard.Pages.Add(second);
            wizard.CurrentPage = first;
            ((NavigationLog)first.Content).Calls.Clear();

            var context = new object();
            second.DataContext = context;
            wizard.CurrentPage = second;

            Assert.Same(context, second.DataContext);
            Assert.Equal(new[] { "from" }, ((NavigationLog)first.Content).Calls);
        }

        [Fact]
        public void AmountsTypedUnderACommaCultureKeepTheirDecimals()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var number = Add(new DecimalControl());
                number.Controls[0].Text = "1,5";
                Assert.Equal(1.5m, number.Value);

                var money = Add(new MoneyControl());
                money.Controls[0].Text = "42.5";
                Assert.Equal(42.5m, money.Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}

