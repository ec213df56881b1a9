using System.Linq;

namespace belmeTec
{
    internal enum WalletChain
    {
        Unknown,
        Bitcoin,
        Ethereum,
        Tron
    }

    internal sealed class WalletAddress
    {
        public WalletAddress(string address, WalletChain chain, string description)
        {
            Address = address;
            Chain = chain;
            Description = description;
        }

        public string Address { get; private set; }
        public WalletChain Chain { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// Tells address formats apart by prefix, length and alphabet. It never throws.
    /// </summary>
    internal static class WalletAddressIdentifier
    {
        private const string Base58Alphabet = "123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz";
        private const string Bech32Alphabet = "qpzry9x8gf2tvdw0s3jn54khce6mua7l";
        private const string HexAlphabet = "0123456789abcdefABCDEF";

        public static WalletAddress Identify(string address)
        {
            string text = (address ?? string.Empty).Trim();
            if ((text.StartsWith("1") || text.StartsWith("3")) && text.Length >= 26 && text.Length <= 35 && AllIn(text, Base58Alphabet))
            {
                return new WalletAddress(text, WalletChain.Bitcoin,
                    text.StartsWith("1") ? "BTC 地址（P2PKH，1 开头）" : "BTC 地址（P2SH，3 开头）");
            }
            string lower = text.ToLowerInvariant();
            // Bech32 is all one case: mixed case is not a valid address.
            if (lower.StartsWith("bc1") && (text == lower || text == text.ToUpperInvariant())
                && text.Length >= 14 && text.Length <= 74 && AllIn(lower.Substring(3), Bech32Alphabet))
            {
                return new WalletAddress(lower, WalletChain.Bitcoin, "BTC 地址（Bech32，bc1 开头）");
            }
            if (text.Length == 42 && lower.StartsWith("0x") && AllIn(text.Substring(2), HexAlphabet))
            {
                return new WalletAddress(text, WalletChain.Ethereum, "ETH 地址（0x 开头）");
            }
            if (text.Length == 34 && text.StartsWith("T") && AllIn(text, Base58Alphabet))
            {
                return new WalletAddress(text, WalletChain.Tron, "TRON 地址（T 开头）");
            }
            return new WalletAddress(text, WalletChain.Unknown, "无法识别的地址格式");
        }

        private static bool AllIn(string text, string alphabet)
        {
            return text.All(character => alphabet.IndexOf(character) >= 0);
        }
    }
}
