using System;
using System.Windows.Forms;
using Brivino.Core.UI;
using Xunit;

namespace Brivino.Core.Tests
{
    public class MessageBoxEnumTests
    {
        // The UI layers convert by plain casts, so every Brivino member must keep the Windows number.
        [Fact]
        public void EnumsKeepTheWindowsNumbers()
        {
            foreach (BrivinoMessageBoxButtons b in Enum.GetValues(typeof(BrivinoMessageBoxButtons)))
                Assert.Equal(b.ToString(), ((MessageBoxButtons)b).ToString());
            Assert.Equal((int)MessageBoxIcon.Warning, (int)BrivinoMessageBoxIcon.Warning);
            Assert.Equal((int)MessageBoxIcon.Error, (int)BrivinoMessageBoxIcon.Error);
            Assert.Equal((int)MessageBoxIcon.Question, (int)BrivinoMessageBoxIcon.Question);
            Assert.Equal((int)MessageBoxIcon.Information, (int)BrivinoMessageBoxIcon.Information);
            Assert.Equal((int)DialogResult.OK, (int)BrivinoDialogResult.Ok);
            Assert.Equal((int)DialogResult.Cancel, (int)BrivinoDialogResult.CANCEL);
            Assert.Equal((int)DialogResult.Yes, (int)BrivinoDialogResult.YES);
            Assert.Equal((int)DialogResult.No, (int)BrivinoDialogResult.No);
        }
    }
}
