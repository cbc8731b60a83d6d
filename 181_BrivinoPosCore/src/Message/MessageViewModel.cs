/*
 * Holds the text, icon, buttons and title of one message box, and records which button closed it.
 * Each button handler sets Result to its BrivinoDialogResult and then closes the IClosable view
 * passed to it. CloseTerminalError closes the view without touching Result. DisplayMessage joins
 * ErrorMessage and ActionStep for display.
 */
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using System.Windows.Input;

namespace Brivino.Pos.Core.Message
{
    public class MessageViewModel : BaseViewModel
    {
        private ICommand noCommand;
        private ICommand yesCommand;

        public string ErrorMessage { get; set; }
        public string ActionStep { get; set; }
        public BrivinoMessageBoxIcon MessageBoxIcon { get; set; }
        public BrivinoMessageBoxButtons MessageBoxButtons { get; set; }
        public BrivinoDialogResult Result { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// Joins the non-empty parts with a blank line between them: "A" and "B" give "A\r\n\r\nB",
        /// "A" with a null ActionStep gives "A", and two empty parts give an empty string.
        /// </summary>
        public string DisplayMessage
        {
            get
            {
                var message = string.Empty;
                message = Append(message, ErrorMessage);
                message = Append(message, ActionStep);
                return message;
            }
        }

        public ICommand NoCommand
        {
            get
            {
                // The command is created on first read and cached, so later reads return the same
                // instance.
                return noCommand ?? (noCommand = CommandFactory.Make<IClosable>(No));
            }
        }

        private void No(IClosable view)
        {
            Result = BrivinoDialogResult.No;
            view.CloseView();
        }

        public ICommand YesCommand
        {
            get
            {
                return yesCommand ?? (yesCommand = CommandFactory.Make<IClosable>(Yes));
            }
        }

        private void Yes(IClosable view)
        {
            Result = BrivinoDialogResult.Yes;
            view.CloseView();
        }

        /// <summary>
        /// Null or empty text is skipped entirely, so it adds no separator.
        /// </summary>
        private string Append(string message, string appendText)
        {
            if (!string.IsNullOrEmpty(appendText))
            {
                message = AppendSeperator(message);
                message += appendText;
            }

            return message;
        }

        private string AppendSeperator(string message)
        {
            // A separator is added only between parts, never before the first one.
            if (message.Length > 0)
            {
                message += "\r\n\r\n";
            }

            return message;
        }

        public MessageViewModel(IInvoker view) : base(view)
        {
        }

        /// <summary>
        /// Result keeps whatever value it already had.
        /// </summary>
        public void CloseTerminalError(IClosable view)
        {
            view.CloseView();
        }

        public void Ok(IClosable view)
        {
            Result = BrivinoDialogResult.Ok;
            view.CloseView();
        }

        public void Cancel(IClosable view)
        {
            Result = BrivinoDialogResult.Cancel;
            view.CloseView();
        }
    }
}
