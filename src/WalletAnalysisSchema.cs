using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace belmeTec
{
    /// <summary>
    /// The result columns the analysis form writes into the imported sheet. All are text, so a
    /// sheet read back from the output workbook has the same column types.
    /// </summary>
    internal static class WalletAnalysisSchema
    {
        private static readonly string[] SlotColumns =
        {
            "地址类型", "网络", "原币种", "钱包当前余额(原币)", "钱包总转入额(原币)", "钱包总转出额(原币)",
            "首次链上活动时间", "当日汇率(资产/USDT)", "汇率来源", "钱包当前余额(USDT)", "钱包总转入额(USDT)",
            "钱包总转出额(USDT)", "交易数", "查询入口", "备注"
        };

        private static readonly string[] SummaryColumns =
        {
            "钱包当前余额USDT（所有地址汇总）", "钱包总转入额USDT（所有地址汇总）", "钱包总转出额USDT（所有地址汇总）",
            "钱包首次链上活动时间", "统计日期", "扫描模式", "查询版本", "查询状态", "数据完整性"
        };

        public static IEnumerable<string> ResultColumnNames()
        {
            for (int slot = 1; slot <= 2; slot++)
            {
                foreach (string column in SlotColumns)
                {
                    yield return column + slot.ToString(CultureInfo.InvariantCulture);
                }
            }
            foreach (string column in SummaryColumns)
            {
                yield return column;
            }
        }

        /// <summary>
        /// Adds the result columns the table lacks, after its own columns; existing ones are kept.
        /// </summary>
        public static void EnsureColumns(DataTable table)
        {
            foreach (string column in ResultColumnNames())
            {
                if (!table.Columns.Contains(column))
                {
                    table.Columns.Add(column, typeof(string));
                }
            }
        }
    }

    /// <summary>
    /// The full-scan transaction detail table, one row per transfer, keyed to the source sheet by
    /// 源数据行号.
    /// </summary>
    internal static class WalletTransactionDetailSchema
    {
        public static DataTable CreateTable()
        {
            var table = new DataTable("交易明细");
            table.Columns.Add("源数据行号", typeof(int));
            table.Columns.Add("钱包地址", typeof(string));
            table.Columns.Add("网络", typeof(string));
            table.Columns.Add("币种", typeof(string));
            table.Columns.Add("交易哈希", typeof(string));
            table.Columns.Add("区块高度", typeof(long));
            table.Columns.Add("交易时间(UTC)", typeof(DateTime));
            table.Columns.Add("方向", typeof(string));
            table.Columns.Add("金额(原币)", typeof(decimal));
            table.Columns.Add("对方地址", typeof(string));
            return table;
        }

        public static void Add(DataTable table, int sourceRowNumber, WalletTransactionDetail detail)
        {
            table.Rows.Add(
                sourceRowNumber,
                detail.Address,
                detail.Network,
                detail.Symbol,
                detail.TransactionId,
                detail.BlockHeight.HasValue ? (object)detail.BlockHeight.Value : DBNull.Value,
                detail.TimeUtc.HasValue ? (object)detail.TimeUtc.Value : DBNull.Value,
                detail.Direction,
                detail.Amount,
                detail.Counterparty);
        }
    }
}
