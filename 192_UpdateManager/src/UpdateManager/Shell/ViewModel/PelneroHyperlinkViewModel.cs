/*
 * Holds a hyperlink's address, label, command and visibility for binding. Every setter raises
 * PropertyChanged, even when the value is unchanged.
 */
using System.Windows;
using System.Windows.Input;
using UpdateManager.Shell.ViewModel.BaseClasses;

namespace UpdateManager.Shell.ViewModel
{
    public class PelneroHyperlinkViewModel : BaseViewModel
    {
        private ICommand command;

        private string url;

        private string urlLabel;

        /// <summary>
        /// Starts at the enum default, Visibility.Visible, so the link shows unless it is set
        /// otherwise.
        /// </summary>
        private Visibility _visibility;

        public string Url
        {
            get { return url; }
            set
            {
                url = value;
                RaisePropertyChanged("Url");
            }
        }

        public string UrlLabel
        {
            get
            {
                return urlLabel;
            }

            set
            {
                urlLabel = value;
                RaisePropertyChanged("UrlLabel");
            }
        }

        /// <summary>
        /// Nothing is created here, so Command stays null until a caller assigns it.
        /// </summary>
        public ICommand Command
        {
            get { return command; }
            set
            {
                command = value;
                RaisePropertyChanged("Command");
            }
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                RaisePropertyChanged("Visibility");
            }
        }
    }
}
