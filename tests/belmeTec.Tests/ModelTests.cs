using System.Data;
using System.Linq;
using Xunit;

namespace belmeTec.Tests
{
    public class ModelTests
    {
        [Fact]
        public void AssetModesParseCodesAndNamesAndRefuseUnknownText()
        {
            foreach (WalletAssetModeItem item in WalletAssetModes.SelectableItems)
            {
                string code = WalletAssetModes.GetCode(item.Value);
                Assert.Equal(item.Value, WalletAssetModes.Parse("  " + code.ToLowerInvariant() + " "));
                Assert.Equal(item.Value, WalletAssetModes.Parse(item.DisplayName));
            }
            Assert.Equal(7, WalletAssetModes.SelectableItems.Count);
            Assert.Throws<WalletQueryException>(() => WalletAssetModes.Parse(null));
            Assert.Throws<WalletQueryException>(() => WalletAssetModes.Parse("DOGE"));
        }

        [Theory]
        [InlineData("1BvBMSEYstWetqTFn5Au4m4GFg7xJaNVN2", "Bitcoin", "BTC 地址（P2PKH，1 开头）")]
        [InlineData(" bc1qar0srrr7xfkvy5l643lydnw9re59gtzzwf5mdq ", "Bitcoin", "BTC 地址（Bech32，bc1 开头）")]
        [InlineData("0x52908400098527886E0F7030069857D2E4169EE7", "Ethereum", "ETH 地址（0x 开头）")]
        [InlineData("TLa2f6VPqDgRE67v1736s7bJ8Ray5wYjU7", "Tron", "TRON 地址（T 开头）")]
        [InlineData("not-a-wallet-address", "Unknown", "无法识别的地址格式")]
        [InlineData("0x5290840009852788", "Unknown", "无法识别的地址格式")]
        [InlineData("1BvBMSEYstWetqTFn5Au4m4GFg7xJaNVN0", "Unknown", "无法识别的地址格式")]
        [InlineData("bc1qAr0srrr7xfkvy5l643lydnw9re59gtzzwf5mdq", "Unknown", "无法识别的地址格式")]
        [InlineData(null, "Unknown", "无法识别的地址格式")]
        public void IdentifyTellsChainsApartAndNeverThrows(string address, string chain, string description)
        {
            WalletAddress identified = WalletAddressIdentifier.Identify(address);
            Assert.Equal(chain, identified.Chain.ToString());
            Assert.Equal(description, identified.Description);
        }

        [Fact]
        public void EnsureColumnsAddsMissingResultColumnsAndKeepsExistingOnes()
        {
            var table = new DataTable();
            table.Columns.Add("钱包地址", typeof(string));
            table.Columns.Add("查询状态", typeof(string));
            table.Rows.Add("0x52908400098527886E0F7030069857D2E4169EE7", "成功");

            WalletAnalysisSchema.EnsureColumns(table);
            WalletAnalysisSchema.EnsureColumns(table);

            string[] names = WalletAnalysisSchema.ResultColumnNames().ToArray();
            Assert.Equal(39, names.Length);
            Assert.Contains("钱包总转出额(USDT)2", names);
            Assert.Equal(names.Length + 1, table.Columns.Count);
            Assert.Equal("钱包地址", table.Columns[0].ColumnName);
            Assert.Equal("成功", table.Rows[0]["查询状态"]);
            Assert.All(names, name => Assert.True(table.Columns.Contains(name)));
        }
    }
}
