using System;
using Xunit;

namespace RptThirdPartyPrint.Tests
{
    public class FlagTests
    {
        [Fact]
        public void FlagGroupsCombineIntoOneWatchMaskWithoutOverlap()
        {
            Type[] groups = { typeof(Printer_Change_Notification_Port_Flags), typeof(Printer_Change_Notification_Printer_Flags),
                              typeof(Printer_Change_Notification_Job_Flags), typeof(Printer_Change_Notification_Processor_Flags) };
            int mask = 0;
            foreach (Type g in groups)
                foreach (int flag in Enum.GetValues(g))
                {
                    Assert.Equal(0, mask & flag);
                    mask |= flag;
                }
            Assert.Equal(0x05700F0F, mask);
        }
    }
}
