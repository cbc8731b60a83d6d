/*
 * Displays a practice's name, address block and administrative details by data-binding three
 * controls to a PracticeInformationViewModel. Assigning ViewModel rebinds those controls. The edit
 * button passes the control's window handle to the view model, which runs the editor and raises
 * change notifications that refresh the bound text.
 */
using Rallato.Controls;
using Rallato.Office.API.PracticeSetup;
using Rallato.Office.API.PracticeSetup.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Office.API
{
  public partial class PracticeInformationControl : UserControl, Brivino.Gui.Mvvm.IInvoker
  {
    private PracticeInformationViewModel viewModel;
    public PracticeInformationViewModel ViewModel
    {
      get
      {
        return viewModel;
      }
      set
      {
        viewModel = value;
        // Rebinds on every assignment. A null value returns early and leaves any earlier bindings
        // in place.
        Bind();
      }
    }


    public int XLocationForEditButton
    {
      get
      {
        return _editPracticeInfoButton.Location.X;
      }
      set
      {
        // Moves the edit button horizontally only and keeps the Y position set in the designer.
        _editPracticeInfoButton.Location = new Point(value, _editPracticeInfoButton.Location.Y);
      }
    }

    public PracticeInformationControl()
    {
      InitializeComponent();
      
      _editPracticeInfoButton.Click += EditPracticeInfoButton_Click;
    }

    private void Bind()
    {
      if (viewModel == null) return;
      // Clearing first is needed because adding a second binding to the same Text property throws
      // an ArgumentException.
      ClearAnyPreviousDataBindings();
      HookUpCurrentDataBindings();
    }

    private void HookUpCurrentDataBindings()
    {
      _practiceName.DataBindings.Add(new Binding("Text", ViewModel, "PracticeName"));
      _practiceInfoColumn1.DataBindings.Add(new Binding("Text", ViewModel, "PracticeInfoColumn1"));
      _practiceInfoColumn2.DataBindings.Add(new Binding("Text", ViewModel, "PracticeInfoColumn2"));
    }

    private void ClearAnyPreviousDataBindings()
    {
      _practiceName.DataBindings.Clear();
      _practiceInfoColumn1.DataBindings.Clear();
      _practiceInfoColumn2.DataBindings.Clear();
    }

    private void EditPracticeInfoButton_Click(object sender, EventArgs e)
    {
      viewModel.LaunchEditPractice(this.Handle);
    }


    public void ExecuteOrInvoke(Action method)
    {
      // Copies the three current values from the view model straight into the controls.
      _practiceName.Text = viewModel.PracticeName.ToString();
      _practiceInfoColumn1.Text = viewModel.PracticeInfoColumn1;
      _practiceInfoColumn2.Text = viewModel.PracticeInfoColumn2;
    }
  }
}
