using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace belmeTec.Tests
{
    public class ExcelHelperTests
    {
        [Fact]
        public void DetailCsvRoundTripKeepsAwkwardText()
        {
            DataTable details = WalletTransactionDetailSchema.CreateTable();
            WalletTransactionDetailSchema.Add(details, 7, new WalletTransactionDetail
            {
                Address = "TLa2f6VPqDgRE67v1736s7bJ8Ray5wYjU7",
                Symbol = "USDT",
                TransactionId = "007",
                BlockHeight = 60012345,
                TimeUtc = new DateTime(2023, 1, 17, 3, 48, 27, DateTimeKind.Utc),
                Direction = "转入",
                Amount = 1500.5m,
                Counterparty = "a,b \"引号\"\r\n第二行 "
            });
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                ExcelHelper.ExportDataTableToCsv(path, details);
                byte[] bytes = File.ReadAllBytes(path);
                Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, new[] { bytes[0], bytes[1], bytes[2] });

                DataTable read = ExcelHelper.ImportCsvToDataTable(path, true);
                Assert.Equal(details.Columns.Count, read.Columns.Count);
                DataRow row = Assert.Single(read.Rows.Cast<DataRow>());
                Assert.Equal("7", row["源数据行号"]);
                Assert.Equal("007", row["交易哈希"]);
                Assert.Equal("60012345", row["区块高度"]);
                Assert.Equal("2023-01-17 03:48:27", row["交易时间(UTC)"]);
                Assert.Equal("1500.5", row["金额(原币)"]);
                Assert.Equal("a,b \"引号\"\r\n第二行 ", row["对方地址"]);
                Assert.Equal(string.Empty, row["网络"]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
