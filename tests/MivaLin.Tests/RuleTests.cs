using com.mivalin.ext.WelviTec.core;
using Shared;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;
using Xunit;

namespace MivaLin.Tests
{
    // Rules the scan and order jobs rest on, through the app's own classes.
    public class RuleTests
    {
        [Theory]
        [InlineData("2000012345678", true)]   // 13 digits starting with 2: weighed
        [InlineData("7290000000001", false)]  // 13 digits, another prefix
        [InlineData("200001234567", false)]   // 12 digits starting with 2
        public void WelviTecWeightedBarcodeRule(string barcode, bool weighted)
        {
            Assert.Equal(weighted, new WelviTecItemBarcoderUtil().isWeightedItem(barcode));
        }

        [Fact]
        public void OfflineItemsLeaveTheAppAsUnitItems()
        {
            var converter = new ScannedItemTypeConverter();
            Assert.Equal(ScannedItemTypeContract.UNIT, converter.Convert(ScannedItemType.OFFLINE));
            Assert.Equal(ScannedItemType.WEIGHTED, converter.Convert(ScannedItemTypeContract.WEIGHTED));
            Assert.Equal(ScannedItemType.OFFLINE, converter.Convert((ScannedItemTypeContract)99));
        }
    }
}
