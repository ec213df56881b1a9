using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace belmeTec.Tests
{
    /// <summary>
    /// The rules the batch query rests on, against the chain stand-in (see test.sh).
    /// </summary>
    public class ServiceTests
    {
        private const string BtcAddress = "1BvBMSEYstWetqTFn5Au4m4GFg7xJaNVN2";
        private const string BechAddress = "bc1qar0srrr7xfkvy5l643lydnw9re59gtzzwf5mdq";
        private const string EthAddress = "0x52908400098527886E0F7030069857D2E4169EE7";
        private const string TronAddress = "TLa2f6VPqDgRE67v1736s7bJ8Ray5wYjU7";

        private static WalletBatchResult Query(string address, WalletAssetMode mode, bool fastScan = true,
            CancellationToken token = default(CancellationToken))
        {
            var options = new WalletQueryOptions { FastScan = fastScan };
            using (var service = new WalletAnalysisService(options))
            {
                return service.QueryAsync(address, mode, token).GetAwaiter().GetResult();
            }
        }

        [Fact]
        public void ExplicitModesMustFitTheAddressAndOmniNeedsTokenview()
        {
            Assert.Throws<WalletQueryException>(() => Query(EthAddress, WalletAssetMode.Btc));
            Assert.Contains("Tokenview", Assert.Throws<WalletQueryException>(() => Query(BechAddress, WalletAssetMode.UsdtOmni)).Message);
        }

        [Fact]
        public void AFailedRateLeavesUsdtValuesEmpty()
        {
            WalletBatchResult batch;
            using (new AppSettingsOverride("wallet_api_rates", "http://127.0.0.1:18645/no-such-rates"))
            {
                batch = Query(BtcAddress, WalletAssetMode.Btc);
            }
            WalletAssetResult btc = Assert.Single(batch.Results);
            Assert.False(batch.IsComplete);
            Assert.Empty(batch.Errors);
            Assert.True(btc.Balance > 0m);
            Assert.Null(btc.UsdtRate);
            Assert.Null(btc.BalanceUsdt);
            Assert.Contains("汇率", btc.Note);
        }

        [Fact]
        public void OneAssetFailingKeepsTheOtherAndTimeOutsDifferFromCancellation()
        {
            // A TronGrid whose TRC-20 history answers 500, and whose answers under /slow come after 3 s.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18646/");
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    string path = context.Request.Url.AbsolutePath;
                    if (path.EndsWith("/trc20", StringComparison.Ordinal))
                    {
                        context.Response.StatusCode = 500;
                    }
                    else if (path.StartsWith("/slow", StringComparison.Ordinal))
                    {
                        Thread.Sleep(3000);
                    }
                    byte[] body = Encoding.UTF8.GetBytes(path.EndsWith("/transactions", StringComparison.Ordinal)
                        ? "{\"data\":[],\"meta\":{}}" : "{\"data\":[{\"balance\":2500000,\"trc20\":[]}]}");
                    try
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            try
            {
                WalletBatchResult batch;
                using (new AppSettingsOverride("wallet_api_trongrid", "http://127.0.0.1:18646"))
                {
                    batch = Query(TronAddress, WalletAssetMode.Auto, fastScan: false);
                }
                WalletAssetResult trx = Assert.Single(batch.Results);
                Assert.Equal(2.5m, trx.Balance);
                Assert.Contains("USDT-TRC20", Assert.Single(batch.Errors));
                Assert.Contains("500", batch.Errors[0]);
                Assert.False(batch.IsComplete);

                using (new AppSettingsOverride("wallet_api_trongrid", "http://127.0.0.1:18646/slow", "wallet_api_timeout_seconds", "1"))
                {
                    batch = Query(TronAddress, WalletAssetMode.Trx);
                    Assert.Contains("超时", Assert.Single(batch.Errors));
                    using (var cancellation = new CancellationTokenSource(300))
                    {
                        Assert.ThrowsAny<OperationCanceledException>(() => Query(TronAddress, WalletAssetMode.Trx, token: cancellation.Token));
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
