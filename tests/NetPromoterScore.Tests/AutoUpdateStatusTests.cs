using System;
using NetPromoterScore;
using Rallato.Persist.Core;
using Xunit;

namespace NetPromoterScore.Tests
{
    /// <summary>
    /// The daily auto-update settings check against the practice database stand-in (db/setup.sh): its
    /// date is kept in admin.options, section AutoUpdateStatus.
    /// </summary>
    public class AutoUpdateStatusTests
    {
        private static void ClearCheckDate()
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("delete from admin.options where optionsection = 'AutoUpdateStatus' and optionkey = 'StatusDateTime'");
        }

        [Fact]
        public void DailyCheckRecordsTodayAsItsDate()
        {
            ClearCheckDate();
            try
            {
                var useCase = new AutoUpdateStatusUseCase();
                Assert.Equal(DateTime.MinValue, useCase.GetAutoUpdateStatusCheckDate());

                useCase.Execute();

                Assert.Equal(DateTime.Today, useCase.GetAutoUpdateStatusCheckDate());
            }
            finally
            {
                ClearCheckDate();
            }
        }
    }
}
