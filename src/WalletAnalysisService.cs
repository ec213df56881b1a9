using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace belmeTec
{
    /// <summary>
    /// Queries wallet balances and histories: BTC from Blockstream, ETH and USDT-ERC20 from
    /// Blockscout, TRX and USDT-TRC20 from TronGrid, or every asset from Tokenview when the paid API
    /// is chosen. Rates come from the ticker-price API. Base addresses are read from appSettings.
    /// </summary>
    internal sealed class WalletAnalysisService : IDisposable
    {
        private const string UsdtErc20Contract = "0xdAC17F958D2ee523a2206206994597C13D831ec7";
        private const string UsdtTrc20Contract = "TR7NHqjeKQxGTCi8q8ZY4pL8otSzgjLj6t";
        /// <summary>
        /// Blockstream answers 25 confirmed transactions a page; the others take a page size.
        /// </summary>
        private const int BlockstreamPageSize = 25;
        private const int PageSize = 50;

        private readonly WalletQueryOptions options;
        private readonly HttpClient http;
        private readonly string blockstreamBase;
        private readonly string blockscoutBase;
        private readonly string tronGridBase;
        private readonly string tokenviewBase;
        private readonly string ratesBase;
        private readonly Dictionary<string, Tuple<decimal, DateTime>> rates = new Dictionary<string, Tuple<decimal, DateTime>>();

        public WalletAnalysisService(WalletQueryOptions options)
        {
            this.options = options;
            // Read from the .config file itself, as frmLogin does, so an edited file takes effect
            // at the next run.
            AppSettingsSection app = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings;
            blockstreamBase = Setting(app, "wallet_api_blockstream").TrimEnd('/');
            blockscoutBase = Setting(app, "wallet_api_blockscout").TrimEnd('/');
            tronGridBase = Setting(app, "wallet_api_trongrid").TrimEnd('/');
            tokenviewBase = Setting(app, "wallet_api_tokenview").TrimEnd('/');
            ratesBase = Setting(app, "wallet_api_rates").TrimEnd('/');
            int timeoutSeconds;
            if (!int.TryParse(Setting(app, "wallet_api_timeout_seconds"), out timeoutSeconds) || timeoutSeconds <= 0)
            {
                timeoutSeconds = 30;
            }
            http = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds) };
        }

        private static string Setting(AppSettingsSection app, string key)
        {
            KeyValueConfigurationElement setting = app.Settings[key];
            return setting == null ? string.Empty : setting.Value;
        }

        /// <summary>
        /// AUTO queries the native coin and the chain's USDT; an explicit mode must fit the
        /// address's chain. One asset failing adds to Errors and the others still come back. Only
        /// the caller's token raises OperationCanceledException.
        /// </summary>
        public async Task<WalletBatchResult> QueryAsync(string address, WalletAssetMode mode, CancellationToken cancellationToken)
        {
            WalletAddress identified = WalletAddressIdentifier.Identify(address);
            var batch = new WalletBatchResult(options.FastScan) { IsComplete = true };
            foreach (WalletAssetMode asset in PlanAssets(identified, mode))
            {
                cancellationToken.ThrowIfCancellationRequested();
                string code = WalletAssetModes.GetCode(asset);
                var result = new WalletAssetResult
                {
                    AssetType = code,
                    Network = NetworkOf(asset),
                    Symbol = asset == WalletAssetMode.Btc || asset == WalletAssetMode.Eth || asset == WalletAssetMode.Trx ? code : "USDT"
                };
                try
                {
                    Log("查询 " + code + "：" + identified.Address + "（" + (options.UseTokenview ? "Tokenview" : "免费接口") + "）");
                    bool complete = await QueryAssetAsync(identified.Address, asset, result, cancellationToken);
                    complete &= await ApplyRateAsync(result, cancellationToken);
                    batch.Results.Add(result);
                    batch.IsComplete &= complete;
                }
                catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    batch.Errors.Add(code + " 查询失败：" + ex.Message);
                    batch.IsComplete = false;
                    Log(code + " 查询失败：" + ex.Message);
                }
            }
            return batch;
        }

        private IEnumerable<WalletAssetMode> PlanAssets(WalletAddress address, WalletAssetMode mode)
        {
            if (mode == WalletAssetMode.Auto)
            {
                switch (address.Chain)
                {
                    case WalletChain.Bitcoin:
                        return options.UseTokenview
                            ? new[] { WalletAssetMode.Btc, WalletAssetMode.UsdtOmni }
                            : new[] { WalletAssetMode.Btc };
                    case WalletChain.Ethereum:
                        return new[] { WalletAssetMode.Eth, WalletAssetMode.UsdtErc20 };
                    case WalletChain.Tron:
                        return new[] { WalletAssetMode.Trx, WalletAssetMode.UsdtTrc20 };
                    default:
                        throw new WalletQueryException("无法识别地址格式，AUTO 无法判断链：" + address.Address);
                }
            }
            if (ChainOf(mode) != address.Chain)
            {
                throw new WalletQueryException("地址（" + address.Description + "）与所选链/资产 " + WalletAssetModes.GetCode(mode) + " 不符。");
            }
            if (mode == WalletAssetMode.UsdtOmni && !options.UseTokenview)
            {
                throw new WalletQueryException("USDT-OMNI 仅能通过 Tokenview 查询，请选择付费 Tokenview API 并填写 Key。");
            }
            return new[] { mode };
        }

        private static WalletChain ChainOf(WalletAssetMode mode)
        {
            switch (mode)
            {
                case WalletAssetMode.Btc:
                case WalletAssetMode.UsdtOmni:
                    return WalletChain.Bitcoin;
                case WalletAssetMode.Eth:
                case WalletAssetMode.UsdtErc20:
                    return WalletChain.Ethereum;
                case WalletAssetMode.Trx:
                case WalletAssetMode.UsdtTrc20:
                    return WalletChain.Tron;
                default:
                    return WalletChain.Unknown;
            }
        }

        private static string NetworkOf(WalletAssetMode mode)
        {
            switch (ChainOf(mode))
            {
                case WalletChain.Bitcoin:
                    return mode == WalletAssetMode.UsdtOmni ? "Bitcoin（Omni）" : "Bitcoin";
                case WalletChain.Ethereum:
                    return "Ethereum";
                default:
                    return "TRON";
            }
        }

        /// <summary>
        /// Returns false when the history stopped at the page limit.
        /// </summary>
        private Task<bool> QueryAssetAsync(string address, WalletAssetMode mode, WalletAssetResult result, CancellationToken token)
        {
            switch (mode)
            {
                case WalletAssetMode.Btc:
                    return options.UseTokenview ? QueryTokenviewCoinAsync("btc", address, result, token) : QueryBlockstreamAsync(address, result, token);
                case WalletAssetMode.UsdtOmni:
                    return QueryTokenviewCoinAsync("usdt", address, result, token);
                case WalletAssetMode.Eth:
                    return options.UseTokenview ? QueryTokenviewCoinAsync("eth", address, result, token) : QueryBlockscoutEthAsync(address, result, token);
                case WalletAssetMode.UsdtErc20:
                    return options.UseTokenview ? QueryTokenviewTokenAsync("eth", UsdtErc20Contract, address, result, token) : QueryBlockscoutUsdtAsync(address, result, token);
                case WalletAssetMode.Trx:
                    return options.UseTokenview ? QueryTokenviewCoinAsync("trx", address, result, token) : QueryTronGridAsync(address, false, result, token);
                default:
                    return options.UseTokenview ? QueryTokenviewTokenAsync("trx", UsdtTrc20Contract, address, result, token) : QueryTronGridAsync(address, true, result, token);
            }
        }

        #region Blockstream

        private async Task<bool> QueryBlockstreamAsync(string address, WalletAssetResult result, CancellationToken token)
        {
            string addressUrl = blockstreamBase + "/address/" + Uri.EscapeDataString(address);
            JToken stats = (await GetJsonAsync(addressUrl, result, false, token))["chain_stats"];
            decimal funded = Scale((string)stats["funded_txo_sum"], 8);
            decimal spent = Scale((string)stats["spent_txo_sum"], 8);
            int txCount = (int)stats["tx_count"];
            result.Balance = funded - spent;
            result.HasTransferTotals = true;
            result.Receive = funded;
            result.Spend = spent;
            result.TransactionCount = txCount;
            if (options.FastScan)
            {
                return true;
            }

            // Totals and the count come from chain_stats; the pages give the details and the
            // earliest activity.
            bool complete = await ScanHistoryAsync(result, "Blockstream", "BTC 交易", (txCount + BlockstreamPageSize - 1) / BlockstreamPageSize,
                async cursor =>
                {
                    string url = addressUrl + "/txs/chain" + (cursor == null ? string.Empty : "/" + cursor);
                    var items = (await GetJsonAsync(url, cursor == null ? result : null, false, token)).ToList();
                    string next = items.Count >= BlockstreamPageSize ? (string)items[items.Count - 1]["txid"] : null;
                    return Tuple.Create(items, next);
                },
                tx =>
                {
                    string txid = (string)tx["txid"];
                    long? height = (long?)tx["status"]["block_height"];
                    DateTime? time = FromUnixSeconds((long?)tx["status"]["block_time"]);
                    decimal received = tx["vout"].Where(output => SameAddress((string)output["scriptpubkey_address"], address))
                        .Sum(output => Scale((string)output["value"], 8));
                    decimal sent = tx["vin"].Where(input => input["prevout"] != null && input["prevout"].Type == JTokenType.Object
                            && SameAddress((string)input["prevout"]["scriptpubkey_address"], address))
                        .Sum(input => Scale((string)input["prevout"]["value"], 8));
                    string senders = JoinAddresses(tx["vin"].Select(input => input["prevout"] == null || input["prevout"].Type != JTokenType.Object ? null : (string)input["prevout"]["scriptpubkey_address"]), address);
                    string receivers = JoinAddresses(tx["vout"].Select(output => (string)output["scriptpubkey_address"]), address);
                    AddUtxoTransfer(result, address, txid, height, time, received, sent, senders, receivers);
                }, token);
            RestoreTotals(result, funded, spent, txCount);
            return complete;
        }

        #endregion

        #region Blockscout

        private async Task<bool> QueryBlockscoutEthAsync(string address, WalletAssetResult result, CancellationToken token)
        {
            string addressUrl = blockscoutBase + "/addresses/" + Uri.EscapeDataString(address);
            // Blockscout answers 404 for an address it has never seen: its balance is zero.
            JToken account = await GetJsonAsync(addressUrl, result, true, token);
            result.Balance = account == null ? 0m : Scale((string)account["coin_balance"], 18);
            if (options.FastScan)
            {
                return true;
            }

            // Only direct external transactions count; a failed one moved no value.
            return await ScanBlockscoutAsync(result, address, addressUrl + "/transactions", "ETH 外部交易", token,
                tx => AddTransfer(result, address, (string)tx["hash"], (long?)tx["block_number"], ParseTimestamp((string)tx["timestamp"]),
                    AddressHash(tx["from"]), AddressHash(tx["to"]),
                    string.Equals((string)tx["status"], "error", StringComparison.OrdinalIgnoreCase) ? 0m : Scale((string)tx["value"], 18)));
        }

        private async Task<bool> QueryBlockscoutUsdtAsync(string address, WalletAssetResult result, CancellationToken token)
        {
            string addressUrl = blockscoutBase + "/addresses/" + Uri.EscapeDataString(address);
            JToken balances = await GetJsonAsync(addressUrl + "/token-balances", result, true, token);
            JToken usdt = balances == null ? null : balances.FirstOrDefault(item => SameAddress(
                (string)item["token"]["address_hash"] ?? (string)item["token"]["address"], UsdtErc20Contract));
            result.Balance = usdt == null ? 0m : Scale((string)usdt["value"], (int)usdt["token"]["decimals"]);
            if (options.FastScan)
            {
                return true;
            }

            return await ScanBlockscoutAsync(result, address, addressUrl + "/token-transfers?type=ERC-20&token=" + UsdtErc20Contract, "USDT-ERC20 转账", token,
                transfer => AddTransfer(result, address, (string)transfer["transaction_hash"] ?? (string)transfer["tx_hash"],
                    (long?)transfer["block_number"], ParseTimestamp((string)transfer["timestamp"]),
                    AddressHash(transfer["from"]), AddressHash(transfer["to"]),
                    Scale((string)transfer["total"]["value"], (int)transfer["total"]["decimals"])));
        }

        /// <summary>
        /// Blockscout pages by next_page_params: every key goes back as a query parameter.
        /// </summary>
        private Task<bool> ScanBlockscoutAsync(WalletAssetResult result, string address, string firstUrl, string operation,
            CancellationToken token, Action<JToken> addItem)
        {
            return ScanHistoryAsync(result, "Blockscout", operation, null,
                async cursor =>
                {
                    string url = cursor == null ? firstUrl : firstUrl + (firstUrl.Contains("?") ? "&" : "?") + cursor;
                    JToken page = await GetJsonAsync(url, cursor == null ? result : null, true, token);
                    if (page == null)
                    {
                        return Tuple.Create(new List<JToken>(), (string)null);
                    }
                    JObject next = page["next_page_params"] as JObject;
                    string nextCursor = next == null ? null : string.Join("&", next.Properties().Select(property =>
                        Uri.EscapeDataString(property.Name) + "=" + Uri.EscapeDataString(Convert.ToString(((JValue)property.Value).Value, CultureInfo.InvariantCulture))));
                    return Tuple.Create(page["items"].ToList(), nextCursor);
                }, addItem, token);
        }

        private static string AddressHash(JToken party)
        {
            return party == null || party.Type != JTokenType.Object ? null : (string)party["hash"];
        }

        #endregion

        #region TronGrid

        private async Task<bool> QueryTronGridAsync(string address, bool usdt, WalletAssetResult result, CancellationToken token)
        {
            string accountUrl = tronGridBase + "/v1/accounts/" + Uri.EscapeDataString(address);
            JToken account = (await GetJsonAsync(accountUrl + "?visible=true", result, false, token))["data"].FirstOrDefault();
            if (usdt)
            {
                JToken holding = account == null || account["trc20"] == null ? null
                    : account["trc20"].Select(item => item[UsdtTrc20Contract]).FirstOrDefault(value => value != null);
                result.Balance = holding == null ? 0m : Scale((string)holding, 6);
            }
            else
            {
                result.Balance = account == null ? 0m : Scale((string)account["balance"], 6);
            }
            if (options.FastScan)
            {
                return true;
            }

            string historyUrl = usdt
                ? accountUrl + "/transactions/trc20?visible=true&limit=" + PageSize + "&contract_address=" + UsdtTrc20Contract
                : accountUrl + "/transactions?visible=true&search_internal=false&limit=" + PageSize;
            return await ScanHistoryAsync(result, "TronGrid", usdt ? "USDT-TRC20 转账" : "TRX 交易", null,
                async cursor =>
                {
                    JToken page = await GetJsonAsync(historyUrl + (cursor == null ? string.Empty : "&fingerprint=" + Uri.EscapeDataString(cursor)),
                        cursor == null ? result : null, false, token);
                    // The TRC20 list also holds approvals, which move nothing: only transfers count.
                    return Tuple.Create(page["data"].Where(item => !usdt || (string)item["type"] == "Transfer").ToList(),
                        page["meta"] == null ? null : (string)page["meta"]["fingerprint"]);
                },
                tx =>
                {
                    if (usdt)
                    {
                        AddTransfer(result, address, (string)tx["transaction_id"], null, FromUnixMilliseconds((long?)tx["block_timestamp"]),
                            (string)tx["from"], (string)tx["to"], Scale((string)tx["value"], (int)tx["token_info"]["decimals"]));
                        return;
                    }
                    // Only a successful TransferContract moves TRX; other transactions still count
                    // towards the number of transactions and the first activity.
                    JToken contract = tx["raw_data"]["contract"].FirstOrDefault();
                    JToken value = contract == null ? null : contract["parameter"]["value"];
                    bool transfer = contract != null && (string)contract["type"] == "TransferContract"
                        && (tx["ret"] == null || (string)tx["ret"][0]["contractRet"] == "SUCCESS");
                    AddTransfer(result, address, (string)tx["txID"], (long?)tx["blockNumber"], FromUnixMilliseconds((long?)tx["block_timestamp"]),
                        value == null ? null : (string)value["owner_address"], value == null ? null : (string)value["to_address"],
                        transfer ? Scale((string)value["amount"], 6) : 0m);
                }, token);
        }

        #endregion

        #region Tokenview

        /// <summary>
        /// Native coins and Omni USDT: the address detail carries balance, totals and count, so a
        /// fast scan needs no more; a full scan pages the transaction list for the details.
        /// </summary>
        private async Task<bool> QueryTokenviewCoinAsync(string coin, string address, WalletAssetResult result, CancellationToken token)
        {
            JToken detail = await GetTokenviewAsync(tokenviewBase + "/" + coin + "/address/" + Uri.EscapeDataString(address), result, token);
            int txCount = detail == null ? 0 : (int)detail["txCount"];
            result.Balance = detail == null ? 0m : ParseDecimal((string)detail["balance"]);
            result.HasTransferTotals = true;
            result.Receive = detail == null ? 0m : ParseDecimal((string)detail["receive"]);
            result.Spend = detail == null ? 0m : Math.Abs(ParseDecimal((string)detail["spend"]));
            result.TransactionCount = txCount;
            if (options.FastScan)
            {
                return true;
            }

            decimal receive = result.Receive;
            decimal spend = result.Spend;
            bool complete = await ScanTokenviewAsync(result, tokenviewBase + "/address/" + coin + "/" + Uri.EscapeDataString(address),
                coin.ToUpperInvariant() + " 交易", (txCount + PageSize - 1) / PageSize, token,
                data => data.SelectMany(entry => entry["txs"] ?? new JArray()),
                tx =>
                {
                    string txid = (string)tx["txid"];
                    long? height = (long?)tx["height"];
                    DateTime? time = FromUnixSeconds((long?)tx["time"]);
                    if (tx["inputs"] == null)
                    {
                        AddTransfer(result, address, txid, height, time, (string)tx["from"], (string)tx["to"], ParseDecimal((string)tx["value"]));
                        return;
                    }
                    decimal received = tx["outputs"].Where(output => SameAddress((string)output["address"], address)).Sum(output => ParseDecimal((string)output["value"]));
                    decimal sent = tx["inputs"].Where(input => SameAddress((string)input["address"], address)).Sum(input => ParseDecimal((string)input["value"]));
                    AddUtxoTransfer(result, address, txid, height, time, received, sent,
                        JoinAddresses(tx["inputs"].Select(input => (string)input["address"]), address),
                        JoinAddresses(tx["outputs"].Select(output => (string)output["address"]), address));
                });
            RestoreTotals(result, receive, spend, txCount);
            return complete;
        }

        private async Task<bool> QueryTokenviewTokenAsync(string coin, string contract, string address, WalletAssetResult result, CancellationToken token)
        {
            string addressPart = Uri.EscapeDataString(address) + "/" + contract;
            JToken balances = await GetTokenviewAsync(tokenviewBase + "/" + coin + "/address/tokenbalance/" + addressPart, result, token);
            JToken holding = balances == null ? null : balances.FirstOrDefault(item => SameAddress((string)item["tokenInfo"]["h"], contract));
            result.Balance = holding == null ? 0m : Scale((string)holding["balance"], (int)holding["tokenInfo"]["d"]);
            if (options.FastScan)
            {
                return true;
            }

            return await ScanTokenviewAsync(result, tokenviewBase + "/" + coin + "/address/tokentrans/" + addressPart, "USDT 转账", null, token,
                data => data,
                transfer => AddTransfer(result, address, (string)transfer["txid"], (long?)transfer["height"], FromUnixSeconds((long?)transfer["time"]),
                    (string)transfer["from"], (string)transfer["to"], Scale((string)transfer["value"], (int)transfer["tokenInfo"]["d"])));
        }

        /// <summary>
        /// Tokenview pages are numbered from 1; a short page or its "no data" answer ends the list.
        /// </summary>
        private Task<bool> ScanTokenviewAsync(WalletAssetResult result, string baseUrl, string operation, int? totalPages, CancellationToken token,
            Func<JToken, IEnumerable<JToken>> itemsOf, Action<JToken> addItem)
        {
            return ScanHistoryAsync(result, "Tokenview", operation, totalPages,
                async cursor =>
                {
                    int page = cursor == null ? 1 : int.Parse(cursor, CultureInfo.InvariantCulture);
                    JToken data = await GetTokenviewAsync(baseUrl + "/" + page + "/" + PageSize, page == 1 ? result : null, token);
                    List<JToken> items = data == null ? new List<JToken>() : itemsOf(data).ToList();
                    return Tuple.Create(items, items.Count >= PageSize ? (page + 1).ToString(CultureInfo.InvariantCulture) : null);
                }, addItem, token);
        }

        /// <summary>
        /// Tokenview answers HTTP 200 with its own code: 1 is success, 404 means no data (null
        /// here), anything else is an error whose message is passed on.
        /// </summary>
        private async Task<JToken> GetTokenviewAsync(string url, WalletAssetResult result, CancellationToken token)
        {
            string separator = url.Contains("?") ? "&" : "?";
            JToken answer = await GetJsonAsync(url + separator + "apikey=" + Uri.EscapeDataString(options.TokenviewApiKey ?? string.Empty), result, false, token);
            int code = (int?)answer["code"] ?? 0;
            if (code == 404)
            {
                return null;
            }
            if (code != 1)
            {
                throw new WalletQueryException("Tokenview 返回错误 " + code + "：" + (string)answer["msg"]);
            }
            return answer["data"];
        }

        #endregion

        #region History pages and transfers

        /// <summary>
        /// Fetches pages until the provider has no next cursor or MaxHistoryPages is reached (0 means
        /// all), reporting each page. Returns false when the limit cut the history short.
        /// </summary>
        private async Task<bool> ScanHistoryAsync(WalletAssetResult result, string provider, string operation, int? totalPages,
            Func<string, Task<Tuple<List<JToken>, string>>> fetchPage, Action<JToken> addItem, CancellationToken token)
        {
            result.HasTransferTotals = true;
            string cursor = null;
            int pageNumber = 0;
            int processed = 0;
            while (true)
            {
                token.ThrowIfCancellationRequested();
                Tuple<List<JToken>, string> page = await fetchPage(cursor);
                pageNumber++;
                foreach (JToken item in page.Item1)
                {
                    addItem(item);
                }
                processed += page.Item1.Count;
                bool completed = page.Item2 == null;
                bool reachedLimit = !completed && options.MaxHistoryPages > 0 && pageNumber >= options.MaxHistoryPages;
                if (options.PageProgress != null)
                {
                    options.PageProgress(new WalletPageProgress
                    {
                        Provider = provider,
                        Operation = operation,
                        PageNumber = pageNumber,
                        TotalPages = totalPages,
                        ItemsOnPage = page.Item1.Count,
                        ProcessedItems = processed,
                        Completed = completed,
                        ReachedLimit = reachedLimit
                    });
                }
                result.TransactionCount = processed;
                if (completed)
                {
                    return true;
                }
                if (reachedLimit)
                {
                    result.Note = JoinNote(result.Note, string.Format(CultureInfo.CurrentCulture,
                        "已达到历史分页上限（{0} 页，已处理 {1} 条），仅统计已扫描的分页", pageNumber, processed));
                    return false;
                }
                cursor = page.Item2;
            }
        }

        /// <summary>
        /// Where the balance answer carries the totals and the count, they cover the whole history
        /// and replace what the scanned pages added up, also when the pages stopped early.
        /// </summary>
        private static void RestoreTotals(WalletAssetResult result, decimal receive, decimal spend, int transactionCount)
        {
            result.Receive = receive;
            result.Spend = spend;
            result.TransactionCount = transactionCount;
        }

        /// <summary>
        /// Adds one transfer seen from the queried address: into the receive or spend total (both
        /// for a transfer to itself), the earliest activity, and one detail row per direction.
        /// </summary>
        private static void AddTransfer(WalletAssetResult result, string address, string txid, long? height, DateTime? time,
            string from, string to, decimal amount)
        {
            decimal received = SameAddress(to, address) ? amount : 0m;
            decimal sent = SameAddress(from, address) ? amount : 0m;
            AddUtxoTransfer(result, address, txid, height, time, received, sent, from, to);
        }

        private static void AddUtxoTransfer(WalletAssetResult result, string address, string txid, long? height, DateTime? time,
            decimal received, decimal sent, string senders, string receivers)
        {
            if (time.HasValue && (!result.FirstActivityUtc.HasValue || time.Value < result.FirstActivityUtc.Value))
            {
                result.FirstActivityUtc = time;
            }
            if (received > 0m)
            {
                result.Receive += received;
                result.Transactions.Add(NewDetail(result, address, txid, height, time, "转入", received, senders));
            }
            if (sent > 0m)
            {
                result.Spend += sent;
                result.Transactions.Add(NewDetail(result, address, txid, height, time, "转出", sent, receivers));
            }
        }

        private static WalletTransactionDetail NewDetail(WalletAssetResult result, string address, string txid, long? height, DateTime? time,
            string direction, decimal amount, string counterparty)
        {
            return new WalletTransactionDetail
            {
                Address = address,
                Network = result.Network,
                Symbol = result.Symbol,
                TransactionId = txid,
                BlockHeight = height,
                TimeUtc = time,
                Direction = direction,
                Amount = amount,
                Counterparty = counterparty
            };
        }

        private static string JoinAddresses(IEnumerable<string> addresses, string own)
        {
            return string.Join(";", addresses.Where(item => !string.IsNullOrEmpty(item) && !SameAddress(item, own)).Distinct());
        }

        private static bool SameAddress(string first, string second)
        {
            return !string.IsNullOrEmpty(first) && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Rates

        /// <summary>
        /// USDT counts 1:1. Other assets take the spot price, fetched once per symbol for this
        /// service. A failed rate leaves the USDT values empty and returns false.
        /// </summary>
        private async Task<bool> ApplyRateAsync(WalletAssetResult result, CancellationToken token)
        {
            decimal rate = 1m;
            if (result.Symbol == "USDT")
            {
                result.RateSource = "USDT 按 1:1 计";
            }
            else
            {
                string symbol = result.Symbol + "USDT";
                Tuple<decimal, DateTime> quote;
                if (!rates.TryGetValue(symbol, out quote))
                {
                    try
                    {
                        JToken answer = await GetJsonAsync(ratesBase + "/ticker/price?symbol=" + symbol, null, false, token);
                        quote = Tuple.Create(ParseDecimal((string)answer["price"]), DateTime.UtcNow);
                        rates[symbol] = quote;
                    }
                    catch (WalletQueryException ex)
                    {
                        result.Note = JoinNote(result.Note, "汇率获取失败，USDT 金额留空：" + ex.Message);
                        Log(symbol + " 汇率获取失败：" + ex.Message);
                        return false;
                    }
                }
                rate = quote.Item1;
                result.RateSource = "Binance " + symbol;
                result.RateCapturedUtc = quote.Item2;
            }
            result.UsdtRate = rate;
            result.BalanceUsdt = result.Balance * rate;
            result.ReceiveUsdt = result.HasTransferTotals ? result.Receive * rate : (decimal?)null;
            result.SpendUsdt = result.HasTransferTotals ? result.Spend * rate : (decimal?)null;
            return true;
        }

        #endregion

        #region HTTP and parsing

        /// <summary>
        /// HTTP errors, time-outs and unreadable answers become WalletQueryException; only the
        /// caller's token raises OperationCanceledException. With allowNotFound a 404 gives null.
        /// The address, without any API key, is added to the result's Sources.
        /// </summary>
        private async Task<JToken> GetJsonAsync(string url, WalletAssetResult result, bool allowNotFound, CancellationToken token)
        {
            string shownUrl = Regex.Replace(url, "([?&])apikey=[^&]*&?", "$1").TrimEnd('?', '&');
            if (result != null && !result.Sources.Contains(shownUrl))
            {
                result.Sources.Add(shownUrl);
            }
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                if (url.StartsWith(tronGridBase, StringComparison.Ordinal) && !string.IsNullOrWhiteSpace(options.TronGridApiKey))
                {
                    request.Headers.Add("TRON-PRO-API-KEY", options.TronGridApiKey);
                }
                HttpResponseMessage response;
                string body;
                try
                {
                    response = await http.SendAsync(request, token);
                    body = await response.Content.ReadAsStringAsync();
                }
                catch (OperationCanceledException ex) when (!token.IsCancellationRequested)
                {
                    throw new WalletQueryException("请求超时：" + shownUrl, ex);
                }
                catch (HttpRequestException ex)
                {
                    throw new WalletQueryException("网络请求失败：" + shownUrl + "：" + ex.Message, ex);
                }
                using (response)
                {
                    if (allowNotFound && (int)response.StatusCode == 404)
                    {
                        return null;
                    }
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new WalletQueryException(string.Format(CultureInfo.InvariantCulture, "接口返回 HTTP {0}：{1}：{2}",
                            (int)response.StatusCode, shownUrl, body.Length > 200 ? body.Substring(0, 200) : body));
                    }
                    try
                    {
                        // Date-like texts stay text: Blockscout's paging cursor must go back as it came.
                        using (var reader = new JsonTextReader(new StringReader(body)) { DateParseHandling = DateParseHandling.None })
                        {
                            return JToken.ReadFrom(reader);
                        }
                    }
                    catch (JsonException ex)
                    {
                        throw new WalletQueryException("接口返回的内容无法解析：" + shownUrl, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Turns an integer amount in the smallest unit into whole coins: ("150000000", 8) is 1.5.
        /// </summary>
        private static decimal Scale(string raw, int decimals)
        {
            decimal value = ParseDecimal(raw);
            for (int i = 0; i < decimals; i++)
            {
                value /= 10m;
            }
            return value;
        }

        private static decimal ParseDecimal(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? 0m : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static DateTime? ParseTimestamp(string text)
        {
            DateTime value;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out value)
                ? value : (DateTime?)null;
        }

        private static DateTime? FromUnixSeconds(long? seconds)
        {
            return seconds.HasValue ? DateTimeOffset.FromUnixTimeSeconds(seconds.Value).UtcDateTime : (DateTime?)null;
        }

        private static DateTime? FromUnixMilliseconds(long? milliseconds)
        {
            return milliseconds.HasValue ? DateTimeOffset.FromUnixTimeMilliseconds(milliseconds.Value).UtcDateTime : (DateTime?)null;
        }

        private static string JoinNote(string first, string second)
        {
            return string.IsNullOrEmpty(first) ? second : first + "；" + second;
        }

        private void Log(string message)
        {
            if (options.DetailLog != null)
            {
                options.DetailLog(message);
            }
        }

        #endregion

        public void Dispose()
        {
            http.Dispose();
        }
    }
}
