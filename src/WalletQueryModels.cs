using System;
using System.Collections.Generic;

namespace belmeTec
{
    internal sealed class WalletQueryOptions
    {
        public bool FastScan { get; set; }
        public bool UseTokenview { get; set; }
        public string TokenviewApiKey { get; set; }
        public string TronGridApiKey { get; set; }
        /// <summary>
        /// 0 means all history pages.
        /// </summary>
        public int MaxHistoryPages { get; set; }
        public Action<string> DetailLog { get; set; }
        public Action<WalletPageProgress> PageProgress { get; set; }
    }

    internal sealed class WalletPageProgress
    {
        public string Provider { get; set; }
        public string Operation { get; set; }
        public int PageNumber { get; set; }
        public int? TotalPages { get; set; }
        public int ItemsOnPage { get; set; }
        public int ProcessedItems { get; set; }
        public bool Completed { get; set; }
        public bool ReachedLimit { get; set; }
    }

    internal sealed class WalletBatchResult
    {
        public WalletBatchResult(bool fastScan)
        {
            FastScan = fastScan;
            Results = new List<WalletAssetResult>();
            Errors = new List<string>();
        }

        public bool FastScan { get; private set; }
        public List<WalletAssetResult> Results { get; private set; }
        public List<string> Errors { get; private set; }
        /// <summary>
        /// False once any asset or rate came back incomplete or failed.
        /// </summary>
        public bool IsComplete { get; set; }
    }

    internal sealed class WalletAssetResult
    {
        public WalletAssetResult()
        {
            Sources = new List<string>();
            Transactions = new List<WalletTransactionDetail>();
        }

        public string AssetType { get; set; }
        public string Network { get; set; }
        public string Symbol { get; set; }
        public decimal Balance { get; set; }
        public bool HasTransferTotals { get; set; }
        public decimal Receive { get; set; }
        public decimal Spend { get; set; }
        public DateTime? FirstActivityUtc { get; set; }
        public int? TransactionCount { get; set; }
        public decimal? UsdtRate { get; set; }
        public string RateSource { get; set; }
        public DateTime? RateCapturedUtc { get; set; }
        public decimal? BalanceUsdt { get; set; }
        public decimal? ReceiveUsdt { get; set; }
        public decimal? SpendUsdt { get; set; }
        public List<string> Sources { get; private set; }
        public string Note { get; set; }
        public List<WalletTransactionDetail> Transactions { get; private set; }
    }

    internal sealed class WalletTransactionDetail
    {
        public string Address { get; set; }
        public string Network { get; set; }
        public string Symbol { get; set; }
        public string TransactionId { get; set; }
        public long? BlockHeight { get; set; }
        public DateTime? TimeUtc { get; set; }
        /// <summary>
        /// 转入 or 转出, seen from the queried address.
        /// </summary>
        public string Direction { get; set; }
        public decimal Amount { get; set; }
        public string Counterparty { get; set; }
    }
}
