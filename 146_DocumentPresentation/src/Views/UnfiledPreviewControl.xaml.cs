/*
 * Code-behind for the preview user control; once loaded it moves keyboard focus to the main
 * toolbar.
 */
using System.Windows.Controls;
using System.Windows;

namespace Document.Presentation.Views
{
    public partial class UnfiledPreviewControl : UserControl
    {
        public UnfiledPreviewControl()
        {
            InitializeComponent();

            Loaded += (s, e) =>
            {
                _mainToolbar.Focus();
            };
        }
    }
}
