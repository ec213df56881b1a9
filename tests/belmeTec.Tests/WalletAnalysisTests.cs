using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace belmeTec.Tests
{
    /// <summary>
    /// The wallet analysis window driven through its own handlers, against the chain stand-in.
    /// The shipped sample holds, in order: a BTC address (AUTO), a bech32 address (BTC), an ETH
    /// address (AUTO), a TRON address (USDT-TRC20) and one address no chain accepts.
    /// </summary>
    public class WalletAnalysisTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "belmeTec-tests-" + Guid.NewGuid().ToString("N"));
        private readonly frmBtcAnalysis form;

        public WalletAnalysisTests()
        {
            Directory.CreateDirectory(folder);
            FormDriver.UseFormsContext();
            BtcAnalysisSettingsStore.Save(new BtcAnalysisUserSettings { PreferredAssetMode = "AUTO", ResumeSuccessfulRows = true, FastScan = true });
            form = new frmBtcAnalysis();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(folder, true);
        }

        private T Control<T>(string name)
        {
            return FormDriver.Get<T>(form, name);
        }

        private DataTable Results
        {
            get { return FormDriver.Get<DataTable>(form, "resultTable"); }
        }

        private string OutputPath
        {
            get { return Path.Combine(folder, "wallets_多链查询结果.xlsx"); }
        }

        /// <summary>
        /// Imports a copy of the shipped sample, with the given rows (序号, 钱包地址, 资产类型, 备注) added.
        /// </summary>
        private void ImportSample(params string[][] addedRows)
        {
            string sample = Path.Combine(folder, "wallets.xlsx");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "样例数据", "虚拟币地址_样例.xlsx"), sample);
            if (addedRows.Length > 0)
            {
                DataTable sheet = ExcelHelper.ImportExcelToDataTable(sample, true);
                foreach (string[] row in addedRows)
                {
                    sheet.Rows.Add(row);
                }
                ExcelHelper.ExportWalletAnalysisToExcel(sample, sheet, null, false, "Sheet1");
            }
            FormDriver.Call(form, "LoadExcelFile", sample);
        }

        /// <summary>
        /// Presses 开始查询 and pumps until the run is over; returns the message boxes shown.
        /// </summary>
        private List<string> Start(bool fastScan, int maxPages = 0, bool resume = true, Action whileRunning = null)
        {
            Control<RadioButton>(fastScan ? "radioButtonFastScan" : "radioButtonFullScan").Checked = true;
            Control<ComboBox>("comboBoxMaxPages").SelectedValue = maxPages;
            Control<CheckBox>("checkBoxResume").Checked = resume;
            return FormDriver.AnswerMessageBoxes(() =>
            {
                FormDriver.Call(form, "buttonStart_Click");
                if (whileRunning != null)
                {
                    whileRunning();
                }
                FormDriver.PumpUntil(() => !FormDriver.Get<bool>(form, "isRunning"));
            });
        }

        private static string Cell(DataRow row, string column)
        {
            return Convert.ToString(row[column], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A full scan's outcome for the row's first asset: status, totals and transaction count.
        /// </summary>
        private static void AssertScanned(DataRow row, string receive, string spend, string count)
        {
            Assert.Equal("成功", Cell(row, "查询状态"));
            Assert.Equal(receive, Cell(row, "钱包总转入额(原币)1"));
            Assert.Equal(spend, Cell(row, "钱包总转出额(原币)1"));
            Assert.Equal(count, Cell(row, "交易数1"));
        }

        private static string Usdt(decimal amount, decimal rate)
        {
            return (amount * rate).ToString("0.########", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ImportXlsxAndXlsChoosesColumnsByHeaderAndProposesOutput()
        {
            var sheet = new DataTable();
            sheet.Columns.Add("序号");
            sheet.Columns.Add("Wallet_Address");
            sheet.Columns.Add("币种");
            sheet.Rows.Add("1", "0x52908400098527886E0F7030069857D2E4169EE7", "ETH");
            sheet.Rows.Add("2", "TLa2f6VPqDgRE67v1736s7bJ8Ray5wYjU7", "TRX");
            foreach (string extension in new[] { ".xlsx", ".xls" })
            {
                string path = Path.Combine(folder, "清单" + extension);
                ExcelHelper.ExportWalletAnalysisToExcel(path, sheet, null, false, "Sheet1");

                FormDriver.Call(form, "LoadExcelFile", path);

                Assert.Equal(2, Control<DataGridView>("dataGridView1").Rows.Count);
                Assert.Equal("Wallet_Address", Control<ComboBox>("comboBoxAddressColumn").SelectedItem);
                Assert.Equal("币种", Control<ComboBox>("comboBoxAssetColumn").SelectedItem);
                Assert.Equal(Path.Combine(folder, "清单_多链查询结果" + extension), Control<TextBox>("textBoxOutputPath").Text);
                Assert.Equal("TRX", Results.Rows[1]["币种"]);
                Assert.True(Results.Columns.Contains("数据完整性"));
                Assert.True(Control<Button>("buttonStart").Enabled);
            }
        }

        [Fact]
        public void ImportSampleLoadsShippedWorkbook()
        {
            FormDriver.Call(form, "导入样例数据ToolStripMenuItem_Click");

            Assert.Equal(5, Results.Rows.Count);
            Assert.Equal("钱包地址", Control<ComboBox>("comboBoxAddressColumn").SelectedItem);
            Assert.Equal("资产类型", Control<ComboBox>("comboBoxAssetColumn").SelectedItem);
            Assert.EndsWith("虚拟币地址_样例_多链查询结果.xlsx", Control<TextBox>("textBoxOutputPath").Text);
        }

        [Fact]
        public void FastScanFillsBalancesAndFailsOnlyTheBadRow()
        {
            ImportSample();
            List<string> messages = Start(fastScan: true);

            DataRow btc = Results.Rows[0];
            Assert.Equal("成功（快速扫描，仅余额）", Cell(btc, "查询状态"));
            Assert.Equal("BTC", Cell(btc, "地址类型1"));
            Assert.Equal("6.12018885", Cell(btc, "钱包当前余额(原币)1"));
            Assert.Equal("17.85070163", Cell(btc, "钱包总转入额(原币)1"));
            Assert.Equal("60", Cell(btc, "交易数1"));
            Assert.Equal(Usdt(6.12018885m, 65000.5m), Cell(btc, "钱包当前余额(USDT)1"));
            Assert.Equal(string.Empty, Cell(btc, "首次链上活动时间1"));

            DataRow eth = Results.Rows[2];
            Assert.Equal(new[] { "ETH", "USDT" }, new[] { Cell(eth, "原币种1"), Cell(eth, "原币种2") });
            Assert.Equal("2.04833925", Cell(eth, "钱包当前余额(原币)1"));
            Assert.Equal(string.Empty, Cell(eth, "钱包总转入额(原币)1"));
            Assert.Equal("1300.5", Cell(eth, "钱包当前余额(USDT)2"));
            Assert.Equal(Usdt(2.04833925m * 3500.25m + 1300.5m, 1m), Cell(eth, "钱包当前余额USDT（所有地址汇总）"));

            DataRow tron = Results.Rows[3];
            Assert.Equal("USDT-TRC20", Cell(tron, "地址类型1"));
            Assert.Equal("1749.25", Cell(tron, "钱包当前余额(原币)1"));
            Assert.Equal(string.Empty, Cell(tron, "地址类型2"));

            DataRow junk = Results.Rows[4];
            Assert.StartsWith("失败：", Cell(junk, "查询状态"));
            Assert.Equal("无法识别的地址格式", Cell(junk, "地址类型1"));

            string summary = messages.Single(text => text.Contains("地址总数"));
            Assert.Contains("地址总数：5", summary);
            Assert.Contains("成功查询地址数：4", summary);
            Assert.Contains("失败地址数：1", summary);
            DataTable saved = ExcelHelper.ImportExcelToDataTable(OutputPath, true);
            Assert.Equal(5, saved.Rows.Count);
            Assert.Equal("6.12018885", saved.Rows[0]["钱包当前余额(原币)1"]);
            Assert.StartsWith("失败：", Convert.ToString(saved.Rows[4]["查询状态"]));
            Assert.False(File.Exists(Path.Combine(folder, "wallets_多链查询结果_交易明细.csv")));
        }

        [Fact]
        public void FullScanRespectsPageLimitAndExportsDetails()
        {
            // Added: an ETH address with 51 transactions, two Blockscout pages, and the TRON address's
            // TRX, whose transaction list holds an internal transaction unless it is left out.
            ImportSample(new[] { "6", "0x8a240c4bb4d5df9af6fe0219573794ce0732e6fc", "", "" },
                new[] { "7", "TLa2f6VPqDgRE67v1736s7bJ8Ray5wYjU7", "TRX", "" });
            Start(fastScan: false, maxPages: 1);

            DataRow btc = Results.Rows[0];
            Assert.Equal("部分成功：至少一个资产或汇率查询不完整", Cell(btc, "查询状态"));
            Assert.Contains("已达到历史分页上限（1 页", Cell(btc, "备注1"));
            Assert.Contains(Control<ListBox>("listBoxLog").Items.Cast<string>(), line => line.Contains("已达到分页上限"));

            DataRow eth = Results.Rows[2];
            AssertScanned(eth, "3.25", "1.2", "4");
            Assert.Equal("1500.5", Cell(eth, "钱包总转入额(原币)2"));
            Assert.Equal("2022-03-14 09:12:44 UTC", Cell(eth, "钱包首次链上活动时间"));
            Assert.Equal(Usdt(3.25m * 3500.25m + 1500.5m, 1m), Cell(eth, "钱包总转入额USDT（所有地址汇总）"));

            // USDT-TRC20: the list also holds an unlimited approval, which moves nothing.
            DataRow tron = Results.Rows[3];
            AssertScanned(tron, "3000", "1250.75", "2");

            DataTable details = ExcelHelper.ImportCsvToDataTable(Path.Combine(folder, "wallets_多链查询结果_交易明细.csv"), true);
            Assert.Equal(5, details.Rows.Cast<DataRow>().Count(row => Cell(row, "源数据行号") == "4"));
            Assert.Equal(38, details.Rows.Cast<DataRow>().Count(row => Cell(row, "源数据行号") == "2"));
            Assert.Equal(0, details.Rows.Cast<DataRow>().Count(row => Cell(row, "源数据行号") == "6"));

            Start(fastScan: false, resume: false);
            // Received 0.01 ETH x k for k = 1..40 (8.2); paid 11 x 0.25 ETH, with 11 x 0.0021 ETH fees.
            DataRow busy = Results.Rows[5];
            AssertScanned(busy, "8.2", "2.75", "51");
            Assert.Equal("5.4269", Cell(busy, "钱包当前余额(原币)1"));
            Assert.Equal("2023-09-04 01:05:17 UTC", Cell(busy, "钱包首次链上活动时间"));
            // TRX: 1500 + 250.5 in and 800 out by transfer; the internal 42 TRX is in the balance only;
            // 5 transactions: 3 transfers and the USDT transfer and approve calls.
            DataRow trx = Results.Rows[6];
            AssertScanned(trx, "1750.5", "800", "5");
            Assert.Equal("992.5", Cell(trx, "钱包当前余额(原币)1"));
        }

        [Fact]
        public void TokenviewModeQueriesThroughPaidApiAndNeedsAKey()
        {
            ImportSample();
            Control<RadioButton>("radioButtonPaidApi").Checked = true;
            Assert.Contains("已选择 Tokenview 聚合接口，请填写 Tokenview API Key。", Start(fastScan: true));
            Assert.False(File.Exists(OutputPath));

            Control<TextBox>("textBoxTokenviewKey").Text = "tv-demo-key-0001";
            Start(fastScan: true);
            DataRow bech = Results.Rows[1];
            Assert.Equal("0.0783842", Cell(bech, "钱包当前余额(原币)1"));
            Assert.Equal("0.2468842", Cell(bech, "钱包总转入额(原币)1"));
            Assert.Equal(string.Empty, Cell(bech, "地址类型2"));
            Assert.Equal(new[] { "BTC", "USDT-OMNI" }, new[] { Cell(Results.Rows[0], "地址类型1"), Cell(Results.Rows[0], "地址类型2") });
            Assert.Equal("1749.25", Cell(Results.Rows[3], "钱包当前余额(原币)1"));
            Assert.DoesNotContain("tv-demo-key-0001", Cell(Results.Rows[2], "查询入口1"));

            Start(fastScan: false, resume: false);
            Assert.Equal("成功", Cell(Results.Rows[2], "查询状态"));
            Assert.Equal("2022-03-14 09:12:44 UTC", Cell(Results.Rows[2], "钱包首次链上活动时间"));

            Control<TextBox>("textBoxTokenviewKey").Text = "wrong-key";
            Start(fastScan: true, resume: false);
            Assert.Contains("apikey 无效", Cell(Results.Rows[2], "查询状态"));
            Assert.StartsWith("失败：", Cell(Results.Rows[2], "查询状态"));
        }

        [Fact]
        public void ResumeSkipsRowsDoneInTheSameModeAndReadsBackDetails()
        {
            ImportSample();
            Start(fastScan: true);
            string summary = Start(fastScan: true).Single(text => text.Contains("地址总数"));
            Assert.Contains("断点跳过：4", summary);
            Assert.Contains("失败地址数：1", summary);

            // A full scan queries the fast-scan rows again, then a second full scan skips them.
            Assert.Contains("断点跳过：0", Start(fastScan: false).Single(text => text.Contains("地址总数")));
            string detailPath = Path.Combine(folder, "wallets_多链查询结果_交易明细.csv");
            int detailRows = ExcelHelper.ImportCsvToDataTable(detailPath, true).Rows.Count;
            Assert.Contains("断点跳过：4", Start(fastScan: false).Single(text => text.Contains("地址总数")));
            Assert.Equal(detailRows, ExcelHelper.ImportCsvToDataTable(detailPath, true).Rows.Count);
            Assert.Equal("成功", Cell(Results.Rows[0], "查询状态"));
        }

        [Fact]
        public void StopDuringRunSavesCheckpoint()
        {
            ImportSample();
            List<string> messages = Start(fastScan: false, whileRunning: () =>
            {
                FormDriver.PumpUntil(() => FormDriver.Get<int>(form, "runCompletedRows") >= 1);
                FormDriver.Call(form, "buttonCancel_Click");
            });

            Assert.DoesNotContain(messages, text => text.Contains("地址总数"));
            Assert.StartsWith("已停止；当前断点已保存", Control<Label>("labelStatus").Text);
            DataTable saved = ExcelHelper.ImportExcelToDataTable(OutputPath, true);
            Assert.Equal("成功", saved.Rows[0]["查询状态"]);
            Assert.Equal(string.Empty, saved.Rows[4]["查询状态"]);
            Assert.True(Control<Button>("buttonStart").Enabled);
        }

        [Fact]
        public void SaveAsWritesSummaryAndDetailsButNeverTheImportedFile()
        {
            ImportSample();
            Start(fastScan: false);
            string target = Path.Combine(folder, "另存.xls");
            TextBox output = Control<TextBox>("textBoxOutputPath");
            output.Text = Path.Combine(folder, "wallets.xlsx");
            Assert.Contains("为保护原始数据，不能覆盖当前导入文件。请使用其他文件名。",
                FormDriver.AnswerMessageBoxes(() => FormDriver.Call(form, "另存为ToolStripMenuItem_Click")));

            FormDriver.AnswerMessageBoxes(() => FormDriver.Call(form, "另存为ToolStripMenuItem_Click"), fileName: "另存.xls");

            Assert.Equal(5, ExcelHelper.ImportExcelToDataTable(target, true).Rows.Count);
            Assert.True(File.Exists(Path.Combine(folder, "另存_交易明细.csv")));
            Assert.Equal(target, output.Text);
            Assert.Equal(4, ExcelHelper.ImportExcelToDataTable(Path.Combine(folder, "wallets.xlsx"), true).Columns.Count);
        }

        [Fact]
        public void SavedSettingsAreRestoredWhenTheWindowOpens()
        {
            BtcAnalysisSettingsStore.Save(new BtcAnalysisUserSettings
            {
                UsePaidApi = true,
                TokenviewApiKey = "tv-key",
                TronGridApiKey = "tg-key",
                PreferredAssetMode = "USDT-ERC20",
                MaxHistoryPages = 30,
                ResumeSuccessfulRows = false,
                FastScan = false
            });
            using (var reopened = new frmBtcAnalysis())
            {
                Assert.True(FormDriver.Get<RadioButton>(reopened, "radioButtonPaidApi").Checked);
                Assert.Equal("tv-key", FormDriver.Get<TextBox>(reopened, "textBoxTokenviewKey").Text);
                Assert.Equal("tg-key", FormDriver.Get<TextBox>(reopened, "textBoxTronGridKey").Text);
                Assert.Equal(WalletAssetMode.UsdtErc20, ((WalletAssetModeItem)FormDriver.Get<ComboBox>(reopened, "comboBoxAssetMode").SelectedItem).Value);
                Assert.Equal(30, FormDriver.Get<ComboBox>(reopened, "comboBoxMaxPages").SelectedValue);
                Assert.False(FormDriver.Get<CheckBox>(reopened, "checkBoxResume").Checked);
                Assert.True(FormDriver.Get<RadioButton>(reopened, "radioButtonFullScan").Checked);
                Assert.True(FormDriver.Get<ComboBox>(reopened, "comboBoxMaxPages").Enabled);
            }
        }

        [Fact]
        public void SaveButtonStoresSettingsWithKeysEncrypted()
        {
            Control<RadioButton>("radioButtonPaidApi").Checked = true;
            Control<TextBox>("textBoxTokenviewKey").Text = " secret-tokenview-key ";
            Control<TextBox>("textBoxTronGridKey").Text = "secret-trongrid-key";
            Control<ComboBox>("comboBoxAssetMode").SelectedIndex = 2;
            Control<RadioButton>("radioButtonFullScan").Checked = true;
            Control<ComboBox>("comboBoxMaxPages").SelectedValue = 5;
            Control<CheckBox>("checkBoxResume").Checked = false;

            Assert.Contains("接口与查询设置已保存。API Key 已按当前 Windows 用户加密。",
                FormDriver.AnswerMessageBoxes(() => FormDriver.Call(form, "buttonSaveAK_Click")));

            string stored = File.ReadAllText(Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "belmeTec")).Single());
            Assert.DoesNotContain("secret-", stored);
            BtcAnalysisUserSettings loaded = BtcAnalysisSettingsStore.Load();
            Assert.Equal("secret-tokenview-key", loaded.TokenviewApiKey);
            Assert.Equal("secret-trongrid-key", loaded.TronGridApiKey);
            Assert.Equal("ETH", loaded.PreferredAssetMode);
            Assert.Equal(5, loaded.MaxHistoryPages);
            Assert.True(loaded.UsePaidApi && !loaded.ResumeSuccessfulRows && !loaded.FastScan);
        }

        [Fact]
        public void GridRightClickCopiesCellRowAndRowWithHeader()
        {
            ImportSample();
            form.Show();
            DataGridView grid = Control<DataGridView>("dataGridView1");
            int addressColumn = grid.Columns["钱包地址"].Index;
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(addressColumn, 2, false);
            FormDriver.Call(form, "dataGridView1_MouseDown", grid, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));

            FormDriver.Call(form, "copyGridCellToolStripMenuItem_Click");
            Assert.Equal("0x52908400098527886E0F7030069857D2E4169EE7", Clipboard.GetText());
            FormDriver.Call(form, "copyGridRowToolStripMenuItem_Click");
            Assert.StartsWith("3\t0x52908400098527886E0F7030069857D2E4169EE7", Clipboard.GetText().TrimStart('\t'));
            FormDriver.Call(form, "copyGridRowWithHeaderToolStripMenuItem_Click");
            Assert.Contains("钱包地址", Clipboard.GetText());
            Assert.Contains("0x52908400098527886E0F7030069857D2E4169EE7", Clipboard.GetText());
        }
    }
}
