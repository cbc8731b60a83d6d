using System.Threading;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Xunit;

namespace Brivino.Gui.Mvvm.WinForms.Tests
{
    public class BaseViewTests
    {
        public class PayeeModel
        {
            public string Name { get; set; }
            public decimal Amount { get; set; }
        }

        private class PayeeView : BaseView<PayeeModel>
        {
            public readonly TextBox NameBox = new TextBox();
            public readonly Label AmountLabel = new Label();

            public PayeeView()
            {
                Controls.Add(NameBox);
                Controls.Add(AmountLabel);
            }

            protected override void Bind()
            {
                BindingHelper.CreateBinding(NameBox.DataBindings, "Text", ViewModel, "Name");
                BindingHelper.CreateBinding(NameBox.DataBindings, "Text", ViewModel, "Name", true, DataSourceUpdateMode.OnPropertyChanged);
                BindingHelper.CreateBinding(AmountLabel.DataBindings, "Text", ViewModel, "Amount", (s, e) => e.Value = ((decimal)e.Value).ToString("0.00"));
            }
        }

        [Fact]
        public void ModelessViewBindsOnceAndClosesFromAnotherThread()
        {
            var model = new PayeeModel { Name = "Jane", Amount = 12.5m };
            var view = new PayeeView();
            view.ViewModeless(model);
            Application.DoEvents();

            Assert.True(view.Visible);
            Assert.Single(view.NameBox.DataBindings);
            Assert.Equal("Jane", view.NameBox.Text);
            Assert.Equal("12.50", view.AmountLabel.Text);
            view.NameBox.Text = "John";
            Assert.Equal("John", model.Name);

            var worker = new Thread(view.CloseView);
            worker.Start();
            worker.Join();
            Application.DoEvents();
            Assert.True(view.IsDisposed);
        }

        [Fact]
        public void ModalViewReturnsWhenClosed()
        {
            var view = new PayeeView();
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) => { timer.Stop(); shown = view.NameBox.Text; view.CloseView(); };
            timer.Start();

            view.View(new PayeeModel { Name = "Modal" });

            Assert.Equal("Modal", shown);
        }
    }
}
