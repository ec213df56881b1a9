using System;
using System.Threading;
using System.Threading.Tasks;

namespace belmeTec
{
    internal sealed class WalletAnalysisService : IDisposable
    {
        private readonly WalletQueryOptions options;

        public WalletAnalysisService(WalletQueryOptions options)
        {
            this.options = options;
        }

        public Task<WalletBatchResult> QueryAsync(string address, WalletAssetMode mode, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }
    }
}
