using System;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.Message;
using Xunit;

namespace Brivino.Pos.Core.Tests
{
    public class MessagePresenterTests
    {
        class AnsweringView : IMessageView
        {
            public MessageViewModel Shown;
            public BrivinoDialogResult Answer;
            public void View(MessageViewModel vm) { Shown = vm; vm.Result = Answer; }
            public void ViewModeless(MessageViewModel vm) => throw new NotSupportedException();
            public void CloseView() { }
            public void ExecuteOrInvoke(Action method) => method();
        }

        [Fact]
        public void WarningShowsOkCancelAndReturnsTheUsersChoice()
        {
            var view = new AnsweringView { Answer = BrivinoDialogResult.Cancel };
            var result = new MessagePresenter(view).DisplayWarnMessage(new MessageDetails { Message = "Card declined", Title = "Payment" });
            Assert.Equal(BrivinoDialogResult.Cancel, result);
            Assert.Equal(BrivinoMessageBoxButtons.OKCancel, view.Shown.MessageBoxButtons);
            Assert.Equal(BrivinoMessageBoxIcon.Warning, view.Shown.MessageBoxIcon);
        }

        [Fact]
        public void ErrorShowsOkWithTheErrorIcon()
        {
            var view = new AnsweringView();
            new MessagePresenter(view).DisplayErrorMessage(new MessageDetails { Message = "No terminal" });
            Assert.Equal(BrivinoMessageBoxButtons.OK, view.Shown.MessageBoxButtons);
            Assert.Equal(BrivinoMessageBoxIcon.Error, view.Shown.MessageBoxIcon);
        }
    }
}
