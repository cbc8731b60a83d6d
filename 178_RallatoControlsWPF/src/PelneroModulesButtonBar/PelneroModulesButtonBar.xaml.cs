/*
 * Lays out a list of module button view models in the GridPelneroModules grid when the control is
 * built. Horizontal buttons stack two to a column, while each vertical button gets a column of its
 * own that spans both rows and takes its width from the view model. Each ButtonBarButton gets its
 * view model as DataContext, binds Command to it, and shows the tooltip, or the name when there is
 * none. While the control is narrower than MinLabelVisibilityWidth, every button hides its text.
 */
using Rallato.Common;
using Rallato.Controls.WPF.Custom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Rallato.Controls.WPF.PelneroModulesButtonBar
{
    public partial class PelneroModulesButtonBar : UserControl
    {
        /// <summary>
        /// rowCurrentCount is the number of buttons already in the last column, and
        /// shouldStartNewColumn tells the next button to open a new column.
        /// </summary>
        private int rowCurrentCount;
        private bool shouldStartNewColumn;

        #region Dependency property control methodology

        public bool ShowToolbarName
        {
            get { return (bool)GetValue(ShowToolbarNameProperty); }
            set { SetValue(ShowToolbarNameProperty, value); }
        }

        public static readonly DependencyProperty ShowToolbarNameProperty =
            DependencyProperty.Register("ShowToolbarName", typeof(bool),
              typeof(PelneroModulesButtonBar), new PropertyMetadata(true));

        public double MinLabelVisibilityWidth
        {
            get { return (double)GetValue(MinLabelVisibilityWidthProperty); }
            set { SetValue(MinLabelVisibilityWidthProperty, value); }
        }

        public static readonly DependencyProperty MinLabelVisibilityWidthProperty =
            DependencyProperty.Register("MinLabelVisibilityWidth", typeof(double),
              typeof(PelneroModulesButtonBar), new PropertyMetadata(880.0));

        #endregion

        /// <summary>
        /// Each column holds two rows, and a vertical button spans both of them.
        /// </summary>
        private const int RowMaxCount = 2;

        private readonly List<ButtonBarButtonViewModel> _buttonBarButtonViewModels;

        /// <summary>
        /// The buttons are created once, here; later changes to the list are not shown.
        /// </summary>
        public PelneroModulesButtonBar(List<ButtonBarButtonViewModel> buttonBarButtonViewModels)
        {
            InitializeComponent();
            _buttonBarButtonViewModels = buttonBarButtonViewModels;

            AddButtons();
        }

        private void AddButtons()
        {
            foreach (var button in _buttonBarButtonViewModels)
            {
                Button newButton;
                var rowSpan = 1;
                // A vertical button never shares a column: it opens a new one if the current
                // column already holds a button. Trace for horizontal, horizontal, vertical,
                // horizontal: rows 0 and 1 of the first column, then a new column spanning both
                // rows, then a new column again at row 0.
                if (shouldStartNewColumn ||
                    (button.Orientation != ButtonOrientation.Horizontal && rowCurrentCount > 0)) StartNewColumn();
                shouldStartNewColumn = false;
                rowCurrentCount++;
                if (button.Orientation == ButtonOrientation.Horizontal)
                {
                    newButton = CreateHorizontalButton(button);
                    // After the second horizontal button the column is full, so the next button
                    // opens a new column.
                    if (rowCurrentCount >= RowMaxCount) shouldStartNewColumn = true;
                }
                else
                {
                    newButton = CreateVerticalButton(button);
                    rowSpan = RowMaxCount;
                    // Only columns that hold a vertical button get a fixed width; columns added by
                    // StartNewColumn otherwise keep the default star width.
                    SetColumnWidthToLessWide(button.Width);
                    shouldStartNewColumn = true;
                }

                newButton.DataContext = button;

                var binding = new System.Windows.Data.Binding("Command");
                // The "Command" path resolves against the DataContext set just above, so the view
                // model must expose a Command property. ShowOnDisabled keeps the tooltip visible
                // when the command disables the button.
                newButton.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, binding);
                ToolTipService.SetShowOnDisabled(newButton, true);

                AddButtonToGrid(newButton, rowSpan);
            }

            CreateTinyGrayColumnToAddRightSidePadding();
        }

        private void CreateTinyGrayColumnToAddRightSidePadding()
        {
            // A fixed 5-unit column added after all the buttons gives right-side padding.
            var gridColumnContainingModuleButton = new ColumnDefinition {Width = new GridLength(5)};
            GridPelneroModules.ColumnDefinitions.Add(gridColumnContainingModuleButton);
        }

        private void AddButtonToGrid(Button buttonToAdd, int rowSpan)
        {
            GridPelneroModules.Children.Add(buttonToAdd);
            Grid.SetColumn(buttonToAdd, GridPelneroModules.ColumnDefinitions.Count - 1);
            // The row uses the count that AddButtons has already incremented, so that increment
            // must happen before this call.
            Grid.SetRow(buttonToAdd, rowCurrentCount - 1);
            Grid.SetRowSpan(buttonToAdd, rowSpan);
        }

        private void SetColumnWidthToLessWide(double width)
        {
            // Only the last column changes, which is the one just opened for the vertical button.
            GridPelneroModules.ColumnDefinitions[GridPelneroModules.ColumnDefinitions.Count - 1].Width =
                new GridLength(width);
        }


        private void StartNewColumn()
        {
            rowCurrentCount = 0;
            GridPelneroModules.ColumnDefinitions.Add(new ColumnDefinition());
        }

        private ButtonBarButton CreateVerticalButton(ButtonBarButtonViewModel button)
        {
            return CreateButton(button, Orientation.Vertical);
        }

        private ButtonBarButton CreateHorizontalButton(ButtonBarButtonViewModel button)
        {
            return CreateButton(button, Orientation.Horizontal);
        }

        private ButtonBarButton CreateButton(ButtonBarButtonViewModel buttonBarButtonViewModel, 
                                             Orientation orientation)
        {
            var buttonControl = new ButtonBarButton
                                {
                                    Orientation = orientation,
                                    Icon = GetBitmapFromUri(buttonBarButtonViewModel),
                                    AutomationId = GetAutomationId(buttonBarButtonViewModel.Name),
                                    Content = buttonBarButtonViewModel.Name,
                                    ToolTip = GetToolTip(buttonBarButtonViewModel)
                                };
            return buttonControl;
        }

        private static string GetAutomationId(string name)
        {
            //The built-in WPF UI Automation tool replaced the spaces with the string "x0020" so this method is 
            //only to remove the spaces for now.
            return RemoveSpaces(name);
        }

        private static string RemoveSpaces(string s)
        {
            return s.Replace(" ", "");
        }

        private static Image GetBitmapFromUri(ButtonBarButtonViewModel buttonBarButtonViewModel)
        {
            // Each call builds a new Image, so no two buttons share one icon element.
            var image = new Image
                        {
                            Source = new BitmapImage(buttonBarButtonViewModel.Image)
                        };
            return image;
        }

        private static string GetToolTip(ButtonBarButtonViewModel buttonBarButtonViewModel)
        {
            // A tooltip that is empty or only whitespace falls back to the button's name.
            if (!string.IsNullOrWhiteSpace(buttonBarButtonViewModel.Tooltip))
                return buttonBarButtonViewModel.Tooltip;

            return buttonBarButtonViewModel.Name;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //if we are to show all the buttons with their names, then we need to hide names if we are too 
            //narrow and then show them if we are wide enough again
            if (ActualWidth < MinLabelVisibilityWidth)
            {
                HideModuleNameForAllButtons();
                return;
            }

            ShowModuleNameForAllButtons();
        }

        private void HideModuleNameForAllButtons()
        {
            foreach (var buttonBarButton in GridPelneroModules.Children.OfType<ButtonBarButton>())
                buttonBarButton.ShowText = false;
        }

        private void ShowModuleNameForAllButtons()
        {
            foreach (var buttonBarButton in GridPelneroModules.Children.OfType<ButtonBarButton>())
                buttonBarButton.ShowText = true;
        }
    }
}
