using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

// 021: Rallato's add/remove buttons menu element and toolbar customisation helper.
public class ToolbarCustomizationTests
{
    private static AddRemoveButtonsMenuItem OpenAddRemoveMenu(Form form, string toolbar, bool openItsMenu = true)
    {
        ToolStrip strip = form.Controls.OfType<ToolStripPanel>().SelectMany(p => p.Controls.OfType<ToolStrip>()).Single(s => s.Text == toolbar);
        var quick = (ToolStripDropDownButton)strip.Items["QuickCustomize"];
        quick.ShowDropDown();
        var addRemove = (AddRemoveButtonsMenuItem)quick.DropDownItems[0];
        if (openItsMenu)
            addRemove.ShowDropDown();
        Application.DoEvents();
        return addRemove;
    }

    // Job: the customised add/remove buttons menu: a click hides a tool; Reset Toolbar puts back
    // the order from before the customisation.
    [Fact]
    public void AddRemoveMenuHidesToolsAndResetsTheUncustomisedOrder()
    {
        using (var form = new ModuleForm())
        {
            form.Show();
            UltraToolbar standard = form.Standard;
            RallatoCustomizationHelper.StartCustomizingToolbar(standard);
            RallatoCustomizationHelper.ChangeIndexOf(standard.Tools, standard.Tools["Save"], 0);
            RallatoCustomizationHelper.EndCustomizingToolbar(standard);

            AddRemoveButtonsMenuItem menu = OpenAddRemoveMenu(form, "Standard");
            Assert.Equal(new[] { "Save", "New", "Open", "Print", "", "&Reset Toolbar" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            menu.DropDownItems["Print"].PerformClick();
            Assert.Equal(DefaultableBoolean.False, RallatoCustomizationHelper.GetCustomizedVisible(standard.Tools["Print"]));
            Assert.Equal("Save,New,Open", form.ToolOrder);

            OpenAddRemoveMenu(form, "Standard").DropDownItems["ResetToolbar"].PerformClick();
            Assert.Equal("New,Open,Save,Print", form.ToolOrder);
        }
    }

    // The entry's border: none until hovered or open (raised under Office 2000, solid otherwise);
    // under Office XP the side facing its open dropdown is left open; under Office 2003 no sides.
    [Fact]
    public void AddRemoveEntryBorderFollowsStyleHoverAndOpenMenu()
    {
        using (var form = new ModuleForm())
        {
            form.Show();
            UIElement element = OpenAddRemoveMenu(form, "Standard", false).UIElement;
            Assert.Equal(ToolbarStyle.Office2003, form.Toolbars.StyleResolved);
            Assert.Equal((Border3DSide)0, element.BorderSides);
            Assert.Equal(UIElementBorderStyle.None, element.BorderStyle);
            element.NotifyMouse(true);
            Assert.Equal(UIElementBorderStyle.Solid, element.BorderStyle);

            form.Toolbars.Style = ToolbarStyle.OfficeXP;
            element = OpenAddRemoveMenu(form, "Standard").UIElement;
            Assert.Equal(Border3DSide.Left | Border3DSide.Top | Border3DSide.Right, element.BorderSides);

            form.Toolbars.Style = ToolbarStyle.Office2000;
            element = OpenAddRemoveMenu(form, "Standard").UIElement;
            Assert.Equal(UIElementBorderStyle.Raised, element.BorderStyle);
            Assert.Equal(Border3DSide.All, element.BorderSides);
        }
    }
}
