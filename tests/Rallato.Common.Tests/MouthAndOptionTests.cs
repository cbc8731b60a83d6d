using System;
using System.Linq;
using Rallato.Common.Attributes;
using Rallato.Common.Insurance;
using Rallato.Common.Migration;
using Rallato.Common.Mouth;
using Xunit;

namespace Rallato.Common.Tests
{
    public class MouthAndOptionTests
    {
        [Fact]
        public void ToothNumbersConvertBetweenUsAndInternational()
        {
            Assert.Equal("18", ERallatoToothNumber.Position1.StringValue(EToothNumberingSystem.International));
            Assert.Equal("31", "24".ParseToothNumberString(EToothNumberingSystem.US).StringValue(EToothNumberingSystem.International));
            Assert.Equal(ERallatoToothNumber.PrimaryA, "55".ParseToothNumberString(EToothNumberingSystem.International));
            Assert.Equal("A", ERallatoToothNumber.PrimaryA.StringValue(EToothNumberingSystem.US));
            Assert.Equal("CS", "cs".ParseToothNumberString(EToothNumberingSystem.US).StringValue(EToothNumberingSystem.US));
            Assert.Equal("51", "51".ParseToothNumberString(EToothNumberingSystem.US).StringValue(EToothNumberingSystem.US));
            // a mistyped tooth falls back to the whole mouth
            Assert.Equal(ERallatoToothNumber.Mouth, "Z".ParseToothNumberString(EToothNumberingSystem.US));
            Assert.Equal(ERallatoToothNumber.Mouth, "33".ParseToothNumberString(EToothNumberingSystem.US));
        }

        [Fact]
        public void ToothPositionsGiveQuadrantArchAndKind()
        {
            var k = ERallatoToothNumber.PrimaryK;
            Assert.Equal(EDentitionState.Primary, k.DentitionState());
            Assert.Equal(EToothPosition.Position20, k.ToothPosition());
            Assert.Equal(EMouthQuadrant.LowerLeft, k.ToothPosition().Quadrant());
            Assert.Equal(EMouthArch.Mandibullary, k.ToothPosition().Arch());
            Assert.Equal(EMouthPosition.Anterior, EToothPosition.Position8.MouthPosition());
            Assert.True(((ERallatoToothNumber)30).IsMolar());
            Assert.True((ERallatoToothNumber.SuperNumeraryPMQ1Pos1 + 3).IsBicuspid());
            Assert.Equal(EMouthQuadrant.Invalid, EToothPosition.Invalid.Quadrant());
            Assert.Equal(ERallatoToothNumber.Mouth, EToothPosition.Position1.RallatoToothNumber(EDentitionState.Primary));
        }

        [Fact]
        public void InsurancePositionsListEachCarrierOnce()
        {
            Assert.Equal(new[] { EInsurancePosition.Primary, EInsurancePosition.Secondary }, InsPositionExtensions.ValidInsPositions().ToArray());
            Assert.Equal("Secondary", EInsurancePosition.Secondary.CamelFmt());
            Assert.Equal("Prim", EInsurancePosition.Primary.AbrvFmt());
        }

        [Fact]
        public void OptionKeysReadSectionKeyAndMigration()
        {
            Assert.Equal("DefaultClaimPayToProviderToUse", OptionKey.DefaultClaimPayToProviderNameToUse.GetKeyName());
            Assert.Equal("General", OptionKey.DefaultClaimPayToProviderNameToUse.GetSectionName());
            Assert.Equal(Environment.MachineName, OptionKey.ProviderCreditBalancesManagerFilter.GetSectionName());
            var migration = OptionKey.DisplayCreditAmount.GetOptionKeyAttribute<OptionMigrationAttribute>() as IOptionKeyMigrationInfo;
            Assert.Equal(("LEDGER", "ML_DisplayCreditAmount", "PELNERO", typeof(int)),
                (migration.OldSectionName, migration.OldKeyName, migration.OldGroupName, migration.KeyType));
            Assert.Throws<ArgumentNullException>(() => ((OptionKey)99999).GetSectionName());
        }
    }
}
