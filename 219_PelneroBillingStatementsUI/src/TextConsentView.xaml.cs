/*
 * A WPF window that serves as the text-consent view: it takes a view model as its binding context,
 * runs actions on its UI thread, and shows itself as a modal dialog whose result is read and set
 * through the interface.
 */
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using System;
using System.Windows;

namespace Pelnero.BillingStatements.UI
{
  /// <summary>
  /// Interaction logic for TextConsentView.xaml
  /// </summary>
  public partial class TextConsentView : Window, ITextConsentView
  {
    public TextConsentView()
    {
      InitializeComponent();
    }
    public void SetDataContext(object viewModel)
    {
      this.DataContext = viewModel;
    }

    public void ExecuteOrInvoke(Action method)
    {
      // From a non-UI thread, Dispatcher.Invoke runs the action synchronously on the window's
      // thread and blocks the caller until it finishes.
      if (!this.Dispatcher.CheckAccess())
      {
        this.Dispatcher.Invoke(method);
        return;
      }

      method.Invoke();
    }

    public void View(ITextConsentViewModel vm)
    {
      throw new NotImplementedException();
    }

    public void ViewModeless(ITextConsentViewModel vm)
    {
      throw new NotImplementedException();
    }

    public void CloseView()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Explicit interface members forward to Window's own ShowDialog and DialogResult.
    /// </summary>
    bool? ITextConsentView.ShowDialog()
    {
      return this.ShowDialog();
    }

    bool? ITextConsentView.DialogResult
    {
      get { return this.DialogResult; }
      set { this.DialogResult = value; }
    }
  }
}
