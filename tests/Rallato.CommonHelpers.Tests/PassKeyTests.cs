using Rallato.CommonHelpers.Helpers;
using Rallato.CommonHelpers.LegacyCode;
using Xunit;

namespace Rallato.CommonHelpers.Tests
{
    public class PassKeyTests
    {
        private readonly PassKeyValidationHelper helper = new PassKeyValidationHelper();

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TodaysKeyOpensOnlyItsOwnOperation(bool isEzd)
        {
            string create = helper.GeneratePasskey(DSFtype.CREATE, isEzd);
            string restore = helper.GeneratePasskey(DSFtype.RESTORE, isEzd);
            string delete = helper.GeneratePasskey(DSFtype.DELETE, isEzd);

            Assert.True(helper.CanCreate(create, isEzd));
            Assert.True(helper.CanRestore(restore, isEzd));
            Assert.True(helper.CanDelete(delete, isEzd));
            Assert.False(helper.CanDelete(create, isEzd));
            Assert.False(helper.CanCreate(restore, isEzd));
            Assert.False(helper.CanRestore(delete, isEzd));
        }

        [Fact]
        public void WrongOrOtherProductKeyIsRefused()
        {
            Assert.False(helper.CanCreate("ABCDEFGH"));
            Assert.False(helper.CanCreate(null));
            Assert.False(helper.CanRestore(helper.GeneratePasskey(DSFtype.RESTORE, true), false));
        }
    }
}
