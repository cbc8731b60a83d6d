using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using WordAddIn1;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

public class LetterMergePaneTests : IDisposable
{
    private const string GeneralKey = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "lmf-" + Guid.NewGuid().ToString("N"));
    private readonly object _oldExePath;

    public LetterMergePaneTests()
    {
        Directory.CreateDirectory(_dir);
        File.WriteAllText(Path.Combine(_dir, "LMF.xml"),
            "<letterMerge><category displayName=\"Patient\">" +
            "<mergeField type=\"simple\" displayName=\"First Name\" mergeFieldName=\"PatFirst\" />" +
            "<mergeField type=\"complex\" displayName=\"Address\">" +
            "<combinedText value=\"[mergeFieldName]:PatStreet\" /><combinedText value=\"[newLine]\" />" +
            "<condition><if mergeFieldValueExists=\"PatApt\"><combinedText value=\"Apt \" />" +
            "<combinedText value=\"[mergeFieldName]:PatApt\" /></if><else><combinedText value=\"-\" /></else></condition>" +
            "</mergeField></category></letterMerge>");
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(GeneralKey))
        {
            _oldExePath = k.GetValue("EXEPATH");
            k.SetValue("EXEPATH", _dir + Path.DirectorySeparatorChar);
        }
    }

    public void Dispose()
    {
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(GeneralKey))
        {
            if (_oldExePath == null) k.DeleteValue("EXEPATH", false); else k.SetValue("EXEPATH", _oldExePath);
        }
        Directory.Delete(_dir, true);
    }

    [Fact]
    public void RibbonToggleShowsPaneAndInsertPutsMergeAndConditionalFieldsIntoDocument()
    {
        Word.Application word = new Word.Application();
        ThisAddIn addIn = new ThisAddIn(word);
        addIn.Startup();
        Ribbon1 ribbon = new Ribbon1();
        ((RibbonToggleButton)ribbon.Tabs[0].Groups[0].Items[0]).PerformClick();
        Assert.True(addIn.TaskPane.Visible);

        TreeView tree = (TreeView)addIn.TaskPane.Control.Controls.Find("treeView1", true)[0];
        ToolStrip bar = (ToolStrip)addIn.TaskPane.Control.Controls.Find("toolStrip1", true)[0];
        Assert.Equal(new[] { "First Name", "Address" }, new[] { tree.Nodes[0].Nodes[0].Text, tree.Nodes[0].Nodes[1].Text });

        tree.SelectedNode = tree.Nodes[0].Nodes[1];
        bar.Items["InsertTSB"].PerformClick();
        addIn.TaskPane.Visible = false;

        Assert.Equal("{ MERGEFIELD PatStreet }\n{ IF { MERGEFIELD PatApt } <> \"\" \"Apt { MERGEFIELD PatApt }\" \"-\" }",
            word.ActiveDocument.TextWithFieldCodes);
    }
}
