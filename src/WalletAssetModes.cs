using System;
using System.Collections.Generic;
using System.Linq;

namespace belmeTec
{
    internal enum WalletAssetMode
    {
        Auto,
        Btc,
        Eth,
        Trx,
        UsdtErc20,
        UsdtTrc20,
        UsdtOmni
    }

    internal sealed class WalletAssetModeItem
    {
        public WalletAssetModeItem(WalletAssetMode value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }

        public WalletAssetMode Value { get; private set; }
        public string DisplayName { get; private set; }
    }

    internal static class WalletAssetModes
    {
        private static readonly Dictionary<WalletAssetMode, string> Codes = new Dictionary<WalletAssetMode, string>
        {
            { WalletAssetMode.Auto, "AUTO" },
            { WalletAssetMode.Btc, "BTC" },
            { WalletAssetMode.Eth, "ETH" },
            { WalletAssetMode.Trx, "TRX" },
            { WalletAssetMode.UsdtErc20, "USDT-ERC20" },
            { WalletAssetMode.UsdtTrc20, "USDT-TRC20" },
            { WalletAssetMode.UsdtOmni, "USDT-OMNI" }
        };

        public static readonly IList<WalletAssetModeItem> SelectableItems = new List<WalletAssetModeItem>
        {
            new WalletAssetModeItem(WalletAssetMode.Auto, "AUTO（按地址格式自动识别）"),
            new WalletAssetModeItem(WalletAssetMode.Btc, "BTC（比特币）"),
            new WalletAssetModeItem(WalletAssetMode.Eth, "ETH（以太坊）"),
            new WalletAssetModeItem(WalletAssetMode.Trx, "TRX（波场）"),
            new WalletAssetModeItem(WalletAssetMode.UsdtErc20, "USDT-ERC20（以太坊 USDT）"),
            new WalletAssetModeItem(WalletAssetMode.UsdtTrc20, "USDT-TRC20（波场 USDT）"),
            new WalletAssetModeItem(WalletAssetMode.UsdtOmni, "USDT-OMNI（比特币 Omni USDT，需 Tokenview）")
        }.AsReadOnly();

        public static string GetCode(WalletAssetMode mode)
        {
            return Codes[mode];
        }

        /// <summary>
        /// Takes a code or a display name, trimmed and in any case. Blank or unknown text throws
        /// WalletQueryException.
        /// </summary>
        public static WalletAssetMode Parse(string text)
        {
            string trimmed = (text ?? string.Empty).Trim();
            if (trimmed.Length == 0)
            {
                throw new WalletQueryException("链/资产类型为空。");
            }
            foreach (WalletAssetModeItem item in SelectableItems)
            {
                if (string.Equals(trimmed, GetCode(item.Value), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(trimmed, item.DisplayName, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Value;
                }
            }
            throw new WalletQueryException("无法识别的链/资产类型：" + trimmed + "。可用：" + string.Join("、", Codes.Values));
        }
    }
}
