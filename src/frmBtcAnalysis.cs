/*
 * Runs a batch wallet lookup over an imported spreadsheet and writes the results back into it. An
 * Excel sheet is loaded into sourceTable and copied into resultTable, which the grid shows; the
 * start button walks every row with a non-blank address, queries WalletAnalysisService with the
 * row's own chain/asset or the default one, and writes the outcome into result columns. A full
 * scan also gathers per-transaction rows in transactionDetailTable, keyed by source row number.
 * Progress is checkpointed to the output workbook, plus a sibling CSV for details, by writing a
 * temp file and swapping it in. A later run with resume checked reloads that output and skips rows
 * already marked successful for the same scan mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace belmeTec
{
    /// <summary>
    /// 虚拟币资产/钱包分析功能窗体。
    /// 免费 Blockstream/Blockscout + Tokenview 付费 API 可选，Tokenview 提供 AK 注册入口。
    /// </summary>
    public partial class frmBtcAnalysis : Form
    {
        /// <summary>
        /// Sentinel first item of the per-row asset column combo. It is compared ordinally against
        /// the selection and turned into an empty column name, so changing this text in one place
        /// only would make the sentinel read as a real column name.
        /// </summary>
        private const string NoAssetColumn = "（无，全部使用默认链/资产）";
        /// <summary>
        /// Cap on log entries. New entries go in at the top and the oldest are dropped from the
        /// bottom once the count passes this value.
        /// </summary>
        private const int MaximumLogEntries = 3000;
        /// <summary>
        /// In fast scan mode a checkpoint is written only after every tenth processed row, for
        /// example after rows 10, 20 and 30. A full scan saves after every row.
        /// </summary>
        private const int FastScanCheckpointInterval = 10;

        /// <summary>
        /// The table as imported. It is never written to and serves as the clean template whenever
        /// resultTable has to be rebuilt without resume data.
        /// </summary>
        private DataTable sourceTable;
        /// <summary>
        /// The grid's data source and the table written to the output file. A resumed run replaces
        /// it with the table read back from the existing output.
        /// </summary>
        private DataTable resultTable;
        /// <summary>
        /// Per-transaction rows from full scans. Each row carries 源数据行号, the result row it belongs
        /// to, so a requeried row can have its old details removed first.
        /// </summary>
        private DataTable transactionDetailTable;
        /// <summary>
        /// Set at the start of each run to true for a full scan. It decides whether checkpoints and
        /// Save As also write the detail CSV.
        /// </summary>
        private bool includeTransactionDetails;
        /// <summary>
        /// Full path of the imported file. It is compared case-insensitively against output paths
        /// so that results never overwrite the source.
        /// </summary>
        private string sourceFilePath = string.Empty;
        private bool isRunning;
        /// <summary>
        /// Set only when the user confirms closing during a run. It stops the still-unwinding run
        /// handler from showing dialogs or re-enabling controls.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Exists only while a run is active. The start handler's finally disposes it and sets it
        /// to null, and both the stop button and form closing check it for null before cancelling.
        /// </summary>
        private CancellationTokenSource runCancellation;
        private BtcAnalysisUserSettings userSettings;
        /// <summary>
        /// DateTime.MinValue means no run has started yet, and UpdateTimingLabel leaves the label
        /// untouched in that case.
        /// </summary>
        private DateTime runStartedUtc = DateTime.MinValue;
        private int runTotalRows;
        private int runCompletedRows;
        /// <summary>
        /// Row and column under the last right-click in the grid, or -1 when nothing applies. The
        /// context menu handlers read these instead of the current cell.
        /// </summary>
        private int gridContextRowIndex = -1;
        private int gridContextColumnIndex = -1;

        public frmBtcAnalysis()
        {
            // The designer setup must run first, because InitializeForm reads and configures the
            // controls it creates.
            InitializeComponent();
            InitializeForm();
        }

        private void InitializeForm()
        {
            // ORs TLS 1.2 onto the protocols already enabled process-wide rather than replacing
            // them.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            comboBoxAssetMode.DisplayMember = "DisplayName";
            comboBoxAssetMode.ValueMember = "Value";
            // The combo binds to the DisplayName and Value properties of each item;
            // GetSelectedAssetMode later casts SelectedItem back to WalletAssetModeItem.
            comboBoxAssetMode.DataSource = WalletAssetModes.SelectableItems.ToList();
            progressBar1.Minimum = 0;
            // Maximum starts at 1 so that Minimum is less than Maximum before any data is loaded.
            progressBar1.Maximum = 1;
            progressBar1.Value = 0;
            另存为ToolStripMenuItem.Enabled = false;
            // Starts with an empty detail table so that code paths which read it before any import
            // or run never find it null.
            transactionDetailTable = WalletTransactionDetailSchema.CreateTable();

            userSettings = BtcAnalysisSettingsStore.Load();
            radioButtonPaidApi.Checked = userSettings.UsePaidApi;
            radioButtonFreeApi.Checked = !userSettings.UsePaidApi;
            textBoxTokenviewKey.Text = userSettings.TokenviewApiKey ?? string.Empty;
            textBoxTronGridKey.Text = userSettings.TronGridApiKey ?? string.Empty;
            // A negative stored page count is clamped to 0, which the page combo shows as all
            // pages.
            InitializeHistoryPageOptions(Math.Max(0, userSettings.MaxHistoryPages));
            checkBoxResume.Checked = userSettings.ResumeSuccessfulRows;
            radioButtonFastScan.Checked = userSettings.FastScan;
            radioButtonFullScan.Checked = !userSettings.FastScan;
            // Called directly because assigning Checked the value it already has, such as fast
            // scan left at its designer default, raises no CheckedChanged event. Without this call
            // the page combo's enabled state would not match the loaded mode.
            ScanMode_CheckedChanged(null, EventArgs.Empty);
            SelectAssetMode(userSettings.PreferredAssetMode);
            // Same reason as the scan mode call: the key boxes' enabled state must be set even
            // when the API radio buttons did not change.
            UpdateApiControls();
            UpdateStartAvailability();
            SetStatus("请导入 Excel，并选择钱包地址列和默认链/资产。", false);
        }

        #region 菜单与 Excel

        private void 导入ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Importing during a run would replace resultTable while the loop is still writing
            // rows into it.
            if (isRunning) return;

            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                LoadExcelFile(openFileDialog1.FileName);
            }
        }

        private void 导入样例数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isRunning) return;

            // The sample workbook is looked up in a fixed subfolder beside the executable, not in
            // the working directory.
            string samplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "样例数据", "虚拟币地址_样例.xlsx");
            if (!File.Exists(samplePath))
            {
                MessageBox.Show("未找到样例文件：\r\n" + samplePath, "导入样例数据", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            LoadExcelFile(samplePath);
        }

        private void LoadExcelFile(string filePath)
        {
            try
            {
                // On any exception from here on the catch reports the failure and leaves the
                // previously loaded tables untouched, since they are only assigned after the
                // column check passes.
                DataTable imported = ExcelHelper.ImportExcelToDataTable(filePath, true);
                if (imported.Columns.Count == 0)
                {
                    MessageBox.Show("Excel 第一张工作表中没有可导入的列。", "导入 Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                sourceFilePath = Path.GetFullPath(filePath);
                sourceTable = imported;
                // The result table starts as a copy, so writing result values never changes
                // sourceTable.
                resultTable = imported.Copy();
                // A new import discards transaction details from any earlier file, because their
                // row numbers refer to the old table.
                transactionDetailTable = WalletTransactionDetailSchema.CreateTable();
                includeTransactionDetails = false;
                // Filled before EnsureColumns, so the selectors list only the imported columns and
                // not the added result columns.
                PopulateColumnSelectors(imported);
                WalletAnalysisSchema.EnsureColumns(resultTable);
                BindResultTable();

                string extension = Path.GetExtension(sourceFilePath);
                // Any extension other than .xls becomes .xlsx for the suggested output. For
                // example, list.xls gives list_多链查询结果.xls and list.xlsx gives list_多链查询结果.xlsx in
                // the same folder.
                if (!string.Equals(extension, ".xls", StringComparison.OrdinalIgnoreCase))
                {
                    extension = ".xlsx";
                }

                textBoxOutputPath.Text = Path.Combine(
                    Path.GetDirectoryName(sourceFilePath) ?? string.Empty,
                    Path.GetFileNameWithoutExtension(sourceFilePath) + "_多链查询结果" + extension);
                另存为ToolStripMenuItem.Enabled = true;
                progressBar1.Value = 0;
                SetStatus("已导入 " + imported.Rows.Count + " 行、" + imported.Columns.Count + " 列。请确认地址列、链/资产与输出路径。", false);
                UpdateStartAvailability();
            }
            catch (Exception ex)
            {
                SetStatus("导入失败：" + ex.Message, true);
                MessageBox.Show("导入失败，请确认 Excel 文件格式正确且未被占用。\r\n" + ex.Message,
                    "导入 Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void PopulateColumnSelectors(DataTable table)
        {
            // Captured before the items are cleared, so re-importing a file with the same header
            // keeps the user's earlier address column choice; it is tried first among the
            // candidates.
            string previousAddressColumn = Convert.ToString(comboBoxAddressColumn.SelectedItem);
            comboBoxAddressColumn.Items.Clear();
            comboBoxAssetColumn.Items.Clear();
            comboBoxAssetColumn.Items.Add(NoAssetColumn);
            foreach (DataColumn column in table.Columns)
            {
                comboBoxAddressColumn.Items.Add(column.ColumnName);
                comboBoxAssetColumn.Items.Add(column.ColumnName);
            }

            // Candidates are tried in list order and the first one matching any column wins, so
            // priority follows this list rather than the sheet's column order. The address search
            // falls back to column 0 when nothing matches.
            int addressIndex = FindPreferredColumnIndex(table.Columns, new[]
            {
                previousAddressColumn, "钱包地址", "虚拟币地址", "账户地址", "address", "wallet address", "wallet_address", "地址", "标识"
            }, true);
            if (addressIndex >= 0)
            {
                comboBoxAddressColumn.SelectedIndex = addressIndex;
            }

            int assetIndex = FindPreferredColumnIndex(table.Columns, new[]
            {
                "资产类型", "链/资产", "链类型", "默认链/资产", "币种", "网络", "链", "asset", "chain", "network", "currency", "coin"
            }, false);
            // The asset column never defaults to the same column as the address; in that case the
            // no-asset sentinel is selected instead.
            if (assetIndex == addressIndex)
            {
                assetIndex = -1;
            }

            // Asset combo items are offset by one because index 0 holds the sentinel. Table column
            // 3 therefore becomes combo index 4, and -1 becomes 0.
            comboBoxAssetColumn.SelectedIndex = assetIndex >= 0 ? assetIndex + 1 : 0;
        }

        private static int FindPreferredColumnIndex(DataColumnCollection columns, IEnumerable<string> candidates, bool fallbackToFirstColumn)
        {
            // Blank candidates are skipped, which covers an empty previous address selection on a
            // first import.
            foreach (string candidate in candidates.Where(x => !string.IsNullOrWhiteSpace(x)))
            {
                string normalized = NormalizeColumnName(candidate);
                for (int i = 0; i < columns.Count; i++)
                {
                    if (string.Equals(NormalizeColumnName(columns[i].ColumnName), normalized, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return fallbackToFirstColumn && columns.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Matching ignores case, surrounding spaces and every space, underscore and hyphen. For
        /// example, "Wallet_Address" and "wallet address" both reduce to "walletaddress".
        /// </summary>
        private static string NormalizeColumnName(string value)
        {
            return (value ?? string.Empty)
                .Trim()
                .Replace(" ", string.Empty)
                .Replace("_", string.Empty)
                .Replace("-", string.Empty)
                .ToLowerInvariant();
        }

        private void BindResultTable()
        {
            // Clearing the data source first forces the grid to regenerate its columns, so columns
            // added by EnsureColumns, or a replaced table, show up.
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = resultTable;
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                column.MinimumWidth = 70;
                // Long-text columns are matched by header substring and get wrapping and a fixed
                // 260 pixel width, so that AutoSizeColumnsMode does not stretch them across the
                // screen.
                if (column.HeaderText.Contains("备注") || column.HeaderText.Contains("查询入口"))
                {
                    column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    column.Width = 260;
                }
            }
        }

        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            // The stored indices are reset on every right-click, so a click outside any data row
            // leaves them at -1 and the Opening handler cancels the menu.
            gridContextRowIndex = -1;
            gridContextColumnIndex = -1;
            DataGridView.HitTestInfo hitTest = dataGridView1.HitTest(e.X, e.Y);
            // Covers clicks on the column header row (RowIndex -1) and on empty grid space below
            // the last row.
            if (hitTest.RowIndex < 0 || hitTest.RowIndex >= dataGridView1.Rows.Count)
            {
                return;
            }

            gridContextRowIndex = hitTest.RowIndex;
            gridContextColumnIndex = hitTest.ColumnIndex;
            // Selection is moved to the clicked row because MultiSelect is off and the row copy
            // relies on which row is selected.
            dataGridView1.ClearSelection();
            DataGridViewRow row = dataGridView1.Rows[hitTest.RowIndex];
            row.Selected = true;

            int columnIndex = hitTest.ColumnIndex;
            // A click on the row header has column index -1. The first visible column in display
            // order is then used just to set the current cell, while gridContextColumnIndex stays
            // -1, so copying a single cell remains disabled.
            if (columnIndex < 0)
            {
                DataGridViewColumn displayColumn = dataGridView1.Columns.Cast<DataGridViewColumn>()
                    .Where(column => column.Visible)
                    .OrderBy(column => column.DisplayIndex)
                    .FirstOrDefault();
                columnIndex = displayColumn == null ? -1 : displayColumn.Index;
            }

            if (columnIndex >= 0)
            {
                dataGridView1.CurrentCell = row.Cells[columnIndex];
            }
        }

        private void contextMenuStripGrid_Opening(object sender, CancelEventArgs e)
        {
            // Counts are checked again because the grid may have been rebound since the
            // right-click that set the indices.
            bool hasRow = gridContextRowIndex >= 0 && gridContextRowIndex < dataGridView1.Rows.Count;
            copyGridRowToolStripMenuItem.Enabled = hasRow;
            copyGridRowWithHeaderToolStripMenuItem.Enabled = hasRow;
            copyGridCellToolStripMenuItem.Enabled = hasRow && gridContextColumnIndex >= 0 && gridContextColumnIndex < dataGridView1.Columns.Count;
            // Cancelling suppresses the menu entirely when the click was not on a data row.
            e.Cancel = !hasRow;
        }

        private void copyGridCellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gridContextRowIndex < 0 || gridContextRowIndex >= dataGridView1.Rows.Count ||
                gridContextColumnIndex < 0 || gridContextColumnIndex >= dataGridView1.Columns.Count)
            {
                return;
            }

            DataGridViewCell cell = dataGridView1.Rows[gridContextRowIndex].Cells[gridContextColumnIndex];
            // FormattedValue copies the text as the grid displays it, not the raw stored value.
            CopyGridContentToClipboard(Convert.ToString(cell.FormattedValue, CultureInfo.CurrentCulture), "单元格");
        }

        private void copyGridRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyGridRowToClipboard(false);
        }

        private void copyGridRowWithHeaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyGridRowToClipboard(true);
        }

        private void CopyGridRowToClipboard(bool includeColumnHeaders)
        {
            if (gridContextRowIndex < 0 || gridContextRowIndex >= dataGridView1.Rows.Count)
            {
                return;
            }

            // GetClipboardContent copies the selected cells, so the selection is reset to exactly
            // the target row before copying.
            dataGridView1.ClearSelection();
            dataGridView1.Rows[gridContextRowIndex].Selected = true;
            DataGridViewClipboardCopyMode previousMode = dataGridView1.ClipboardCopyMode;
            try
            {
                // Chooses whether the header line is included; the grid's previous mode is
                // restored in finally even if copying fails.
                dataGridView1.ClipboardCopyMode = includeColumnHeaders
                    ? DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText
                    : DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                IDataObject content = dataGridView1.GetClipboardContent();
                if (content != null)
                {
                    CopyGridContentToClipboard(content, includeColumnHeaders ? "含表头整行" : "整行");
                }
            }
            finally
            {
                dataGridView1.ClipboardCopyMode = previousMode;
            }
        }

        private void CopyGridContentToClipboard(object content, string description)
        {
            try
            {
                // The second argument keeps the data on the clipboard after the application exits;
                // the last two make up to 5 attempts 100 ms apart when another process holds the
                // clipboard.
                Clipboard.SetDataObject(content ?? string.Empty, true, 5, 100);
            }
            catch (Exception ex)
            {
                AppendLog("复制" + description + "失败：" + ex.Message, "警告");
                MessageBox.Show("复制" + description + "失败：\r\n" + ex.Message,
                    "复制", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region 批量查询

        /// <summary>
        /// async void event handler, so every failure must be caught here; the outer catch and
        /// finally keep the form usable. The order is: validate, save settings, optionally load
        /// resume data, rebind, then loop over rows.
        /// </summary>
        private async void buttonStart_Click(object sender, EventArgs e)
        {
            if (isRunning || !ValidateBeforeRun())
            {
                return;
            }

            try
            {
                // Settings are saved before the run, so the chosen keys and modes survive even if
                // the run later fails.
                PersistSettings(false);
                bool fastScan = radioButtonFastScan.Checked;
                // Runs before the row list is built, because on resume it replaces resultTable
                // with the table read from the existing output.
                LoadResumeOutputIfAvailable(!fastScan);
                WalletAnalysisSchema.EnsureColumns(resultTable);
                BindResultTable();

                string addressColumn = Convert.ToString(comboBoxAddressColumn.SelectedItem);
                string assetColumn = Convert.ToString(comboBoxAssetColumn.SelectedItem);
                if (string.Equals(assetColumn, NoAssetColumn, StringComparison.Ordinal))
                {
                    assetColumn = string.Empty;
                }

                WalletAssetMode defaultMode = GetSelectedAssetMode();
                // Rows whose address cell is blank or whitespace are left out entirely; they are
                // neither counted, skipped nor written.
                var rows = resultTable.Rows.Cast<DataRow>()
                    .Where(row => !string.IsNullOrWhiteSpace(Convert.ToString(row[addressColumn])))
                    .ToList();
                progressBar1.Minimum = 0;
                // At least 1, so an empty row list still gives a valid range; the loop then does
                // nothing and the progress bar stays at 0.
                progressBar1.Maximum = Math.Max(1, rows.Count);
                progressBar1.Value = 0;
                runStartedUtc = DateTime.UtcNow;
                runTotalRows = rows.Count;
                runCompletedRows = 0;
                UpdateTimingLabel(false);
                elapsedTimer.Start();
                SetRunningState(true);
                // A new token source per run; the finally block disposes it and clears the field.
                runCancellation = new CancellationTokenSource();

                var options = new WalletQueryOptions
                {
                    FastScan = fastScan,
                    UseTokenview = radioButtonPaidApi.Checked,
                    TokenviewApiKey = textBoxTokenviewKey.Text.Trim(),
                    TronGridApiKey = textBoxTronGridKey.Text.Trim(),
                    MaxHistoryPages = GetSelectedMaxHistoryPages(),
                    DetailLog = message => AppendLog(message, "分析"),
                    PageProgress = LogPageProgress
                };

                int succeeded = 0;
                int partial = 0;
                int failed = 0;
                int skipped = 0;
                bool cancelled = false;

                AppendLog(string.Format(CultureInfo.CurrentCulture,
                    "开始批量查询：共 {0} 个地址，{1}，输出到 {2}",
                    rows.Count, fastScan ? "快速扫描（仅余额）" : "全面扫描", textBoxOutputPath.Text), "开始");
                // The service is disposed when the loop leaves, whether it finishes, is cancelled
                // or throws.
                using (var service = new WalletAnalysisService(options))
                {
                    try
                    {
                        for (int index = 0; index < rows.Count; index++)
                        {
                            DataRow row = rows[index];
                            // Cancellation is checked before each row, so a stop request that
                            // arrives between rows is seen here rather than as a failed query.
                            runCancellation.Token.ThrowIfCancellationRequested();
                            // Skipped rows keep their previous results and detail rows, and still
                            // move the progress bar and timing forward.
                            if (checkBoxResume.Checked && IsSuccessfulCurrentResult(row, fastScan))
                            {
                                skipped++;
                                AppendLog(string.Format(CultureInfo.CurrentCulture,
                                    "跳过 {0}/{1}：{2}（已有相同扫描模式的成功结果）",
                                    index + 1, rows.Count, Convert.ToString(row[addressColumn]).Trim()), "跳过");
                                progressBar1.Value = index + 1;
                                runCompletedRows = index + 1;
                                UpdateTimingLabel(false);
                                continue;
                            }

                            string address = Convert.ToString(row[addressColumn]).Trim();
                            // The row's zero-based position in resultTable plus 2, so the first
                            // data row is numbered 2. This number links detail rows to the summary
                            // row.
                            int sourceRowNumber = resultTable.Rows.IndexOf(row) + 2;
                            // Old details for this row are removed before querying, so a requeried
                            // row never keeps duplicate or stale transactions, even if the new
                            // query fails.
                            RemoveTransactionDetails(sourceRowNumber);
                            WalletAssetMode rowMode = defaultMode;
                            try
                            {
                                // Only a non-blank cell in the chosen asset column overrides the
                                // default mode. An unparseable value throws here and the row is
                                // marked failed by the general catch.
                                if (!string.IsNullOrWhiteSpace(assetColumn) && !string.IsNullOrWhiteSpace(Convert.ToString(row[assetColumn])))
                                {
                                    rowMode = WalletAssetModes.Parse(Convert.ToString(row[assetColumn]));
                                }

                                // Results are cleared before the query, so a row that was stopped
                                // midway shows no mix of old and new values.
                                ClearResultColumns(row);
                                string recognition = string.Empty;
                                // In AUTO mode the address type is identified only to show it in
                                // the status text; the service receives the AUTO mode itself.
                                if (rowMode == WalletAssetMode.Auto)
                                {
                                    WalletAddress identified = WalletAddressIdentifier.Identify(address);
                                    recognition = "；AUTO 识别为 " + identified.Description;
                                }
                                SetStatus(string.Format(CultureInfo.CurrentCulture, "正在查询 {0}/{1}：{2}{3}",
                                    index + 1, rows.Count, address, recognition), false);
                                WalletBatchResult batch = await service.QueryAsync(address, rowMode, runCancellation.Token);
                                // A batch with no asset results at all is turned into an
                                // exception, so the row is counted as failed rather than partial
                                // and the batch errors become its message.
                                if (batch.Results.Count == 0)
                                {
                                    throw new WalletQueryException(batch.Errors.Count == 0
                                        ? "所有资产查询均失败。"
                                        : string.Join("；", batch.Errors));
                                }

                                ApplyBatchResult(row, batch);
                                // Details are collected only in full scan mode; fast scan results
                                // never add detail rows.
                                if (!fastScan)
                                {
                                    AppendTransactionDetails(sourceRowNumber, batch);
                                }
                                AppendLog(string.Format(CultureInfo.CurrentCulture,
                                    "查询完成 {0}/{1}：{2}；{3}",
                                    index + 1, rows.Count, address, Convert.ToString(row["查询状态"])),
                                    batch.IsComplete ? "成功" : "警告");
                                if (batch.IsComplete)
                                {
                                    succeeded++;
                                }
                                else
                                {
                                    partial++;
                                }
                            }
                            catch (OperationCanceledException)
                            {
                                throw;
                            }
                            catch (Exception ex)
                            {
                                MarkRowFailed(row, address, ex.Message, fastScan);
                                AppendLog(string.Format(CultureInfo.CurrentCulture,
                                    "查询失败 {0}/{1}：{2}；{3}",
                                    index + 1, rows.Count, address, ex.Message), "错误");
                                failed++;
                            }

                            progressBar1.Value = index + 1;
                            runCompletedRows = index + 1;
                            UpdateTimingLabel(false);
                            dataGridView1.Refresh();
                            // For example, with fast scan on, index 9 gives 10 % 10 == 0 and
                            // saves, while index 10 does not. The await means the next row starts
                            // only after the save completes.
                            if (!fastScan || (index + 1) % FastScanCheckpointInterval == 0)
                            {
                                await SaveCheckpointAsync();
                                AppendLog(string.Format(CultureInfo.CurrentCulture,
                                    "断点已保存：{0}/{1}", index + 1, rows.Count), "保存");
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation ends the loop but falls through to the final save below, so
                        // rows completed before the stop are written.
                        cancelled = true;
                    }
                }

                // Always saved after the loop. This also covers fast scan runs whose row count is
                // not a multiple of 10, and cancelled runs.
                await SaveCheckpointAsync();
                string detailOutputPath = fastScan ? string.Empty : GetTransactionDetailOutputPath(textBoxOutputPath.Text.Trim());
                if (!fastScan)
                {
                    AppendLog(string.Format(CultureInfo.CurrentCulture,
                        "全面扫描交易明细已独立导出为 CSV：{0}（{1} 条）",
                        detailOutputPath, transactionDetailTable == null ? 0 : transactionDetailTable.Rows.Count), "保存");
                }
                // After a stop, the summary dialog and opening the output are skipped; the finally
                // block still restores the controls.
                if (cancelled)
                {
                    SetStatus("已停止；当前断点已保存，下次勾选“断点续跑”可继续。" +
                        (fastScan ? string.Empty : " 交易明细：" + detailOutputPath), true);
                    return;
                }

                string summaryOutputPath = Path.GetFullPath(textBoxOutputPath.Text.Trim());
                // Partial results count as successful queries in the dialog, while the status line
                // lists them separately.
                int successfulQueries = succeeded + partial;
                SetStatus(string.Format(CultureInfo.CurrentCulture,
                    "完成：成功 {0}，部分成功 {1}，失败 {2}，跳过 {3}。输出：{4}{5}",
                    succeeded, partial, failed, skipped, summaryOutputPath,
                    fastScan ? string.Empty : "；交易明细：" + detailOutputPath), failed > 0);
                string completionMessage = string.Format(CultureInfo.CurrentCulture,
                    "{0}完成。\r\n\r\n地址总数：{1}\r\n成功查询地址数：{2}\r\n  其中完全成功：{3}\r\n  其中部分成功：{4}\r\n失败地址数：{5}\r\n断点跳过：{6}\r\n\r\n汇总文件：\r\n{7}{8}\r\n\r\n点击“确定”后{9}。",
                    fastScan ? "快速扫描" : "全面扫描", rows.Count, successfulQueries, succeeded, partial, failed, skipped,
                    summaryOutputPath, fastScan ? string.Empty : "\r\n\r\n交易明细 CSV：\r\n" + detailOutputPath,
                    fastScan ? "打开 Excel" : "打开保存目录");
                MessageBox.Show(completionMessage, "虚拟币钱包分析", MessageBoxButtons.OK, failed > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
                // Fast scan opens the workbook itself. A full scan opens Explorer with the file
                // selected, because the detail CSV sits beside it.
                if (fastScan)
                {
                    OpenOutputFile(summaryOutputPath);
                }
                else
                {
                    OpenOutputDirectory(summaryOutputPath);
                }
            }
            catch (Exception ex)
            {
                // Errors are not shown once the user has confirmed closing, because the form may
                // already be going away.
                if (!isClosing)
                {
                    SetStatus("运行失败：" + ex.Message, true);
                    MessageBox.Show("查询或保存失败：\r\n" + ex.Message, "虚拟币钱包分析", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // The timer stops and the label gets one final update with completed set, so it
                // shows the total time with zero remaining.
                if (!IsDisposed && elapsedTimer != null)
                {
                    elapsedTimer.Stop();
                    UpdateTimingLabel(true);
                }
                if (runCancellation != null)
                {
                    runCancellation.Dispose();
                    runCancellation = null;
                }
                // Controls are re-enabled only when the form is staying open.
                if (!isClosing && !IsDisposed)
                {
                    SetRunningState(false);
                }
            }
        }

        private bool ValidateBeforeRun()
        {
            // Both tables must exist; sourceTable is needed because a run without resume data
            // rebuilds resultTable from it.
            if (resultTable == null || sourceTable == null)
            {
                MessageBox.Show("请先导入 Excel。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            string addressColumn = Convert.ToString(comboBoxAddressColumn.SelectedItem);
            if (string.IsNullOrWhiteSpace(addressColumn) || !resultTable.Columns.Contains(addressColumn))
            {
                MessageBox.Show("请选择有效的钱包地址列。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            string assetColumn = Convert.ToString(comboBoxAssetColumn.SelectedItem);
            // The sentinel and a blank selection pass; only a real column with the same name as
            // the address column, ignoring case, is rejected.
            if (!string.IsNullOrWhiteSpace(assetColumn) &&
                !string.Equals(assetColumn, NoAssetColumn, StringComparison.Ordinal) &&
                string.Equals(assetColumn, addressColumn, StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show("“逐行资产列”不能与“钱包地址列”相同。\r\n\r\n如果 Excel 中没有单独的链/资产列，请选择：\r\n" + NoAssetColumn,
                    "列选择错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (radioButtonPaidApi.Checked && string.IsNullOrWhiteSpace(textBoxTokenviewKey.Text))
            {
                MessageBox.Show("已选择 Tokenview 聚合接口，请填写 Tokenview API Key。", "缺少 API Key",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            string outputPath = textBoxOutputPath.Text.Trim();
            string extension = Path.GetExtension(outputPath);
            // Only .xlsx and .xls are accepted, since the summary is written as a workbook and the
            // extension also names the checkpoint temp file.
            if (outputPath.Length == 0 || (!string.Equals(extension, ".xlsx", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(extension, ".xls", StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show("请选择有效的 .xlsx 或 .xls 输出路径。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Compared as full paths, ignoring case, so a relative path that points at the
            // imported file is also refused.
            if (string.Equals(Path.GetFullPath(outputPath), sourceFilePath, StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show("为保护原始数据，输出文件不能与导入文件相同。", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void LoadResumeOutputIfAvailable(bool loadTransactionDetails)
        {
            string outputPath = Path.GetFullPath(textBoxOutputPath.Text.Trim());
            // Decides for the whole run whether checkpoints write the detail CSV. Detail rows are
            // reset here and refilled only from resume data.
            includeTransactionDetails = loadTransactionDetails;
            transactionDetailTable = WalletTransactionDetailSchema.CreateTable();
            // Without resume, or when no output exists yet, results from any earlier run in this
            // session are thrown away by recopying the source.
            if (!checkBoxResume.Checked || !File.Exists(outputPath))
            {
                resultTable = sourceTable.Copy();
                WalletAnalysisSchema.EnsureColumns(resultTable);
                return;
            }
            // The first worksheet is treated as the summary; any further worksheets may hold
            // details and are read below.
            var worksheets = ExcelHelper.ImportExcelWorksheets(outputPath, true);
            if (worksheets.Count == 0)
            {
                throw new InvalidOperationException("已有输出文件中没有工作表，无法断点续跑。");
            }
            DataTable imported = worksheets[0].Value;
            string addressColumn = Convert.ToString(comboBoxAddressColumn.SelectedItem);
            // The existing output must contain the currently selected address column. Otherwise
            // the InvalidOperationException reaches the start handler's catch and the run does not
            // start.
            if (!imported.Columns.Contains(addressColumn))
            {
                throw new InvalidOperationException("已有输出文件中找不到当前地址列“" + addressColumn + "”，无法断点续跑。");
            }
            resultTable = imported;
            WalletAnalysisSchema.EnsureColumns(resultTable);
        // Details are restored only for full scans. The CSV beside the output is preferred;
        // otherwise a sibling _交易明细.xlsx is read, and failing that the output's own extra
        // worksheets. In both workbook cases only sheets whose names start with 交易明细 are imported.
        if (loadTransactionDetails)
            {
            string csvOutputPath = GetTransactionDetailOutputPath(outputPath);
            string detailSourcePath = csvOutputPath;
            if (File.Exists(csvOutputPath))
            {
                AppendImportedTransactionDetails(ExcelHelper.ImportCsvToDataTable(csvOutputPath, true));
            }
            else
            {
                string legacyOutputPath = GetLegacyTransactionDetailOutputPath(outputPath);
                IEnumerable<KeyValuePair<string, DataTable>> legacyWorksheets;
                if (File.Exists(legacyOutputPath))
                {
                    detailSourcePath = legacyOutputPath;
                    legacyWorksheets = ExcelHelper.ImportExcelWorksheets(legacyOutputPath, true);
                }
                else
                {
                    detailSourcePath = outputPath;
                    legacyWorksheets = worksheets.Skip(1);
                }

                foreach (KeyValuePair<string, DataTable> worksheet in legacyWorksheets)
                {
                    if (worksheet.Key.StartsWith("交易明细", StringComparison.Ordinal))
                    {
                        AppendImportedTransactionDetails(worksheet.Value);
                    }
                }
            }
            AppendLog(string.Format(CultureInfo.CurrentCulture,
                "断点明细已加载：{0} 条；独立明细文件：{1}",
                transactionDetailTable.Rows.Count, detailSourcePath), "保存");
        }
            SetStatus("已载入已有输出文件，准备断点续跑。", false);
        }

        /// <summary>
        /// A row is skipped on resume only if its status starts with 成功, its version tag equals the
        /// tag written by ApplyBatchResult and MarkRowFailed, and its scan mode matches the current
        /// run. Statuses such as 部分成功 or 失败 do not start with 成功, so those rows are queried again.
        /// </summary>
        private static bool IsSuccessfulCurrentResult(DataRow row, bool fastScan)
        {
            return row.Table.Columns.Contains("查询状态")
                && row.Table.Columns.Contains("查询版本")
                && row.Table.Columns.Contains("扫描模式")
                && Convert.ToString(row["查询状态"]).StartsWith("成功", StringComparison.Ordinal)
                && string.Equals(Convert.ToString(row["查询版本"]), "multi-asset-v5-scan-modes", StringComparison.Ordinal)
                && string.Equals(Convert.ToString(row["扫描模式"]), fastScan ? "快速扫描（仅余额）" : "全面扫描", StringComparison.Ordinal);
        }
        /// <summary>
        /// Copies only the columns that exist in both tables, matched by name and converted to the
        /// schema's types. Columns missing from the import stay DBNull, and extra imported columns
        /// are ignored.
        /// </summary>
        private void AppendImportedTransactionDetails(DataTable imported)
        {
            if (imported == null || imported.Columns.Count == 0)
            {
                return;
            }
            foreach (DataRow source in imported.Rows)
            {
                DataRow target = transactionDetailTable.NewRow();
                foreach (DataColumn column in transactionDetailTable.Columns)
                {
                    if (!imported.Columns.Contains(column.ColumnName))
                    {
                        continue;
                    }
                    object converted = ConvertImportedValue(source[column.ColumnName], column.DataType);
                    target[column.ColumnName] = converted ?? DBNull.Value;
                }
                transactionDetailTable.Rows.Add(target);
            }
        }

        /// <summary>
        /// Returns null for blank or unparseable non-string values, which the caller stores as
        /// DBNull. Numbers are parsed with invariant culture; decimals and dates fall back to the
        /// current culture; dates are assumed to be UTC. Types not handled here keep the trimmed
        /// text.
        /// </summary>
        private static object ConvertImportedValue(object value, Type targetType)
        {
            string text = Convert.ToString(value, CultureInfo.CurrentCulture);
            if (targetType == typeof(string))
            {
                return text;
            }
            string trimmed = text.Trim();
            if (trimmed.Length == 0)
            {
                return null;
            }
            if (targetType == typeof(int))
            {
                int intValue;
                return int.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue) ? (object)intValue : null;
            }
            if (targetType == typeof(long))
            {
                long longValue;
                return long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue) ? (object)longValue : null;
            }
            if (targetType == typeof(decimal))
            {
                decimal decimalValue;
                return decimal.TryParse(trimmed, NumberStyles.Any, CultureInfo.InvariantCulture, out decimalValue)
                    || decimal.TryParse(trimmed, NumberStyles.Any, CultureInfo.CurrentCulture, out decimalValue)
                    ? (object)decimalValue : null;
            }
            if (targetType == typeof(DateTime))
            {
                DateTime dateValue;
                return DateTime.TryParse(trimmed, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateValue)
                    || DateTime.TryParse(trimmed, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateValue)
                    ? (object)dateValue : null;
            }
            return trimmed;
        }

        private static void ClearResultColumns(DataRow row)
        {
            // Only result columns present in the row's table are cleared; the original imported
            // columns are left as they are.
            foreach (string column in WalletAnalysisSchema.ResultColumnNames())
            {
                if (row.Table.Columns.Contains(column))
                {
                    row[column] = DBNull.Value;
                }
            }
        }

        private static void ApplyBatchResult(DataRow row, WalletBatchResult batch)
        {
            ClearResultColumns(row);
            decimal totalBalance = 0m;
            decimal totalReceive = 0m;
            decimal totalSpend = 0m;
            DateTime? earliest = null;
            bool hasTotalBalance = false;
            bool hasTotals = batch.Results.Count > 0;

            // At most two asset results are written, into slots 1 and 2; further results are
            // ignored, also in the totals.
            for (int i = 0; i < Math.Min(2, batch.Results.Count); i++)
            {
                int slot = i + 1;
                WalletAssetResult result = batch.Results[i];
                SetValue(row, Slot("地址类型{0}", slot), result.AssetType);
                SetValue(row, Slot("网络{0}", slot), result.Network);
                SetValue(row, Slot("原币种{0}", slot), result.Symbol);
                SetValue(row, Slot("钱包当前余额(原币){0}", slot), result.Balance);
                // When the result has no transfer totals, null is passed so the cells become
                // DBNull instead of showing 0.
                SetValue(row, Slot("钱包总转入额(原币){0}", slot), result.HasTransferTotals ? (object)result.Receive : null);
                SetValue(row, Slot("钱包总转出额(原币){0}", slot), result.HasTransferTotals ? (object)result.Spend : null);
                SetValue(row, Slot("首次链上活动时间{0}", slot), result.FirstActivityUtc);
                SetValue(row, Slot("当日汇率(资产/USDT){0}", slot), result.UsdtRate);
                SetValue(row, Slot("汇率来源{0}", slot), result.RateSource);
                SetValue(row, Slot("钱包当前余额(USDT){0}", slot), result.BalanceUsdt);
                SetValue(row, Slot("钱包总转入额(USDT){0}", slot), result.ReceiveUsdt);
                SetValue(row, Slot("钱包总转出额(USDT){0}", slot), result.SpendUsdt);
                SetValue(row, Slot("交易数{0}", slot), result.TransactionCount);
                SetValue(row, Slot("查询入口{0}", slot), string.Join(Environment.NewLine, result.Sources));
                string note = result.Note ?? string.Empty;
                // The rate capture time is appended to the note. For example, note "ok" becomes
                // "ok 汇率抓取时间(UTC)：2024-01-02 03:04:05".
                if (result.RateCapturedUtc.HasValue)
                {
                    note = JoinText(note, "汇率抓取时间(UTC)：" +
                        result.RateCapturedUtc.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                }
                SetValue(row, Slot("备注{0}", slot), note);

                // For example, slot 1 BalanceUsdt 10 and slot 2 null gives a balance total of 10;
                // the total is null only if neither slot had a USDT balance.
                if (result.BalanceUsdt.HasValue)
                {
                    totalBalance += result.BalanceUsdt.Value;
                    hasTotalBalance = true;
                }
                // Transfer totals need both USDT values on every written slot; one missing value
                // blanks both the receive and spend totals.
                if (result.ReceiveUsdt.HasValue && result.SpendUsdt.HasValue)
                {
                    totalReceive += result.ReceiveUsdt.Value;
                    totalSpend += result.SpendUsdt.Value;
                }
                else
                {
                    hasTotals = false;
                }
                // Keeps the earliest first-activity time across the written slots, ignoring slots
                // without one.
                if (result.FirstActivityUtc.HasValue && (!earliest.HasValue || result.FirstActivityUtc.Value < earliest.Value))
                {
                    earliest = result.FirstActivityUtc;
                }
            }

            SetValue(row, "钱包当前余额USDT（所有地址汇总）", hasTotalBalance ? (object)totalBalance : null);
            SetValue(row, "钱包总转入额USDT（所有地址汇总）", hasTotals ? (object)totalReceive : null);
            SetValue(row, "钱包总转出额USDT（所有地址汇总）", hasTotals ? (object)totalSpend : null);
            SetValue(row, "钱包首次链上活动时间", earliest);
            // Local today's date, unlike the UTC activity and rate times.
            SetValue(row, "统计日期", DateTime.Today);
            SetValue(row, "扫描模式", batch.FastScan ? "快速扫描（仅余额）" : "全面扫描");
            // This tag is what IsSuccessfulCurrentResult checks on resume, so both must stay in
            // step.
            SetValue(row, "查询版本", "multi-asset-v5-scan-modes");
            // Status is chosen in order: reported errors, then incomplete, then fast scan success,
            // then full success. Only the last two start with 成功 and are skipped on resume.
            if (batch.Errors.Count > 0)
            {
                SetValue(row, "查询状态", "部分成功：" + string.Join("；", batch.Errors));
                SetValue(row, "数据完整性", "部分：存在资产或汇率查询失败");
            }
            else if (!batch.IsComplete)
            {
                SetValue(row, "查询状态", "部分成功：至少一个资产或汇率查询不完整");
                SetValue(row, "数据完整性", batch.FastScan
                    ? "部分：余额或汇率查询未完整；未扫描累计金额、首次时间和交易明细"
                    : "部分：达到历史分页上限或逐笔明细补充失败");
            }
            else if (batch.FastScan)
            {
                SetValue(row, "查询状态", "成功（快速扫描，仅余额）");
                SetValue(row, "数据完整性", "余额查询完整；余额页未提供的累计金额留空；未扫描首次时间和交易明细");
            }
            else
            {
                SetValue(row, "查询状态", "成功");
                SetValue(row, "数据完整性", "完整");
            }
        }

        private void RemoveTransactionDetails(int sourceRowNumber)
        {
            if (transactionDetailTable == null)
            {
                return;
            }
            // Walks backwards so that RemoveAt does not shift rows that have not been checked yet.
            for (int index = transactionDetailTable.Rows.Count - 1; index >= 0; index--)
            {
                int storedRow;
                // Row numbers are compared through their text, so stored values of any numeric
                // type, or text read from a CSV, match the same way.
                if (int.TryParse(Convert.ToString(transactionDetailTable.Rows[index]["源数据行号"]), NumberStyles.Integer, CultureInfo.InvariantCulture, out storedRow)
                    && storedRow == sourceRowNumber)
                {
                    transactionDetailTable.Rows.RemoveAt(index);
                }
            }
        }

        private void AppendTransactionDetails(int sourceRowNumber, WalletBatchResult batch)
        {
            foreach (WalletAssetResult result in batch.Results)
            {
                foreach (WalletTransactionDetail detail in result.Transactions)
                {
                    WalletTransactionDetailSchema.Add(transactionDetailTable, sourceRowNumber, detail);
                }
            }
        }

        private static void MarkRowFailed(DataRow row, string address, string message, bool fastScan)
        {
            ClearResultColumns(row);
            // The address type is identified again so that even a failed row shows what kind of
            // address it looked like.
            WalletAddress identified = WalletAddressIdentifier.Identify(address);
            SetValue(row, Slot("地址类型{0}", 1), identified.Description);
            SetValue(row, Slot("备注{0}", 1), "未写入余额或累计金额；修复接口、地址或资产类型后可自动续跑重试。");
            SetValue(row, "统计日期", DateTime.Today);
            SetValue(row, "查询状态", "失败：" + message);
            SetValue(row, "数据完整性", "未完成");
            SetValue(row, "扫描模式", fastScan ? "快速扫描（仅余额）" : "全面扫描");
            // A version tag and scan mode are written here too, but the 失败 status keeps the row
            // from being skipped on resume.
            SetValue(row, "查询版本", "multi-asset-v5-scan-modes");
        }

        /// <summary>
        /// Writes into a column only if it exists, and silently ignores names not in the table.
        /// Null becomes DBNull.
        /// </summary>
        private static void SetValue(DataRow row, string columnName, object value)
        {
            if (!row.Table.Columns.Contains(columnName))
            {
                return;
            }
            if (value == null)
            {
                row[columnName] = DBNull.Value;
                return;
            }
            DataColumn column = row.Table.Columns[columnName];
            // String-typed columns get fixed invariant formats. A DateTime becomes "yyyy-MM-dd
            // HH:mm:ss UTC", and a decimal drops trailing zeros, so 1.50000000 becomes "1.5" and
            // 2.000 becomes "2".
            if (column.DataType == typeof(string))
            {
                if (value is DateTime)
                {
                    row[columnName] = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss 'UTC'", CultureInfo.InvariantCulture);
                }
                else if (value is decimal)
                {
                    row[columnName] = ((decimal)value).ToString("0.########", CultureInfo.InvariantCulture);
                }
                else
                {
                    row[columnName] = Convert.ToString(value, CultureInfo.CurrentCulture);
                }
            }
            else
            {
                row[columnName] = value;
            }
        }

        /// <summary>
        /// Fills the slot number into a column name pattern: "备注{0}" with slot 2 gives "备注2".
        /// </summary>
        private static string Slot(string format, int slot)
        {
            return string.Format(CultureInfo.InvariantCulture, format, slot);
        }

        /// <summary>
        /// Joins two texts with one space, trimming each; if either is blank the other is returned,
        /// and two blanks give an empty string.
        /// </summary>
        private static string JoinText(string first, string second)
        {
            if (string.IsNullOrWhiteSpace(first))
            {
                return second ?? string.Empty;
            }
            if (string.IsNullOrWhiteSpace(second))
            {
                return first;
            }
            return first.Trim() + " " + second.Trim();
        }

        private async Task SaveCheckpointAsync()
        {
            if (resultTable == null)
            {
                return;
            }
            // The summary is copied on the UI thread before the background write, so the file gets
            // the state at this moment.
            DataTable snapshot = resultTable.Copy();
            DataTable detailSnapshot = transactionDetailTable == null ? WalletTransactionDetailSchema.CreateTable() : transactionDetailTable;
            bool exportDetails = includeTransactionDetails;
            // The path is read from the text box here on the UI thread, not inside the background
            // task.
            string outputPath = Path.GetFullPath(textBoxOutputPath.Text.Trim());
            string detailOutputPath = GetTransactionDetailOutputPath(outputPath);
            // File writing runs on the thread pool to keep the UI responsive. Exceptions come back
            // through the await to the start handler's catch.
            await Task.Run(() =>
            {
                SaveTableAtomically(snapshot, outputPath);
                if (exportDetails)
                {
                    SaveTransactionDetailsAtomically(detailSnapshot, detailOutputPath);
                }
            });
        }

        /// <summary>
        /// Writes to a sibling temp file and then swaps it in, so the output file always holds
        /// either the previous or the new complete version. For example, result.xlsx is first
        /// written as result.checkpoint.xlsx. The folder is created if missing.
        /// </summary>
        private static void SaveTableAtomically(DataTable table, string outputPath)
        {
            string directory = Path.GetDirectoryName(outputPath);
            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string extension = Path.GetExtension(outputPath);
            string temporaryPath = Path.Combine(directory ?? string.Empty,
                Path.GetFileNameWithoutExtension(outputPath) + ".checkpoint" + extension);
            try
            {
                ExcelHelper.ExportWalletAnalysisToExcel(temporaryPath, table, null, false, "钱包分析结果");
                if (File.Exists(outputPath))
                {
                    File.Replace(temporaryPath, outputPath, null);
                }
                else
                {
                    File.Move(temporaryPath, outputPath);
                }
            }
            catch
            {
                if (File.Exists(temporaryPath))
                {
                    try { File.Delete(temporaryPath); } catch { }
                }
                throw;
            }
        }

        /// <summary>
        /// Same swap-in pattern as the summary save, writing name.checkpoint.csv first. A null
        /// table is written as an empty detail table, so the CSV still gets its header schema.
        /// </summary>
        private static void SaveTransactionDetailsAtomically(DataTable transactionDetails, string outputPath)
        {
            string directory = Path.GetDirectoryName(outputPath);
            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string temporaryPath = Path.Combine(directory ?? string.Empty,
                Path.GetFileNameWithoutExtension(outputPath) + ".checkpoint.csv");
            try
            {
                ExcelHelper.ExportDataTableToCsv(temporaryPath, transactionDetails ?? WalletTransactionDetailSchema.CreateTable());
                if (File.Exists(outputPath))
                {
                    File.Replace(temporaryPath, outputPath, null);
                }
                else
                {
                    File.Move(temporaryPath, outputPath);
                }
            }
            catch
            {
                if (File.Exists(temporaryPath))
                {
                    try { File.Delete(temporaryPath); } catch { }
                }
                throw;
            }
        }

        /// <summary>
        /// Derives the detail CSV path from the summary path. For example, C:\data\result.xlsx
        /// gives C:\data\result_交易明细.csv.
        /// </summary>
        private static string GetTransactionDetailOutputPath(string summaryOutputPath)
        {
            string outputPath = Path.GetFullPath(summaryOutputPath);
            string directory = Path.GetDirectoryName(outputPath);
            return Path.Combine(directory ?? string.Empty, Path.GetFileNameWithoutExtension(outputPath) + "_交易明细.csv");
        }

        /// <summary>
        /// Same naming as the CSV path but with .xlsx; it is only read when resuming, never
        /// written.
        /// </summary>
        private static string GetLegacyTransactionDetailOutputPath(string summaryOutputPath)
        {
            string outputPath = Path.GetFullPath(summaryOutputPath);
            string directory = Path.GetDirectoryName(outputPath);
            return Path.Combine(directory ?? string.Empty, Path.GetFileNameWithoutExtension(outputPath) + "_交易明细.xlsx");
        }

        private void 另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isRunning || resultTable == null)
            {
                return;
            }
            ConfigureSaveDialogFromCurrentPath();
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // Refuses to overwrite the imported file, checked in the same way as
            // ValidateBeforeRun.
            if (!string.IsNullOrWhiteSpace(sourceFilePath) &&
                string.Equals(Path.GetFullPath(saveFileDialog1.FileName), sourceFilePath, StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show("为保护原始数据，不能覆盖当前导入文件。请使用其他文件名。", "另存为",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                string savedSummaryPath = Path.GetFullPath(saveFileDialog1.FileName);
                // Runs on the UI thread, unlike checkpoints, and saves a copy of the current
                // results.
                SaveTableAtomically(resultTable.Copy(), savedSummaryPath);
                if (includeTransactionDetails)
                {
                    SaveTransactionDetailsAtomically(transactionDetailTable == null ? WalletTransactionDetailSchema.CreateTable() : transactionDetailTable.Copy(),
                        GetTransactionDetailOutputPath(savedSummaryPath));
                }
                // The new path becomes the output path, so a later run or resume uses the saved
                // file.
                textBoxOutputPath.Text = saveFileDialog1.FileName;
                SetStatus("已保存：" + saveFileDialog1.FileName + (includeTransactionDetails ? "；交易明细：" + GetTransactionDetailOutputPath(savedSummaryPath) : string.Empty), false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存失败，请确认目标文件未被 Excel 或其他程序占用。\r\n" + ex.Message,
                    "另存为", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonBrowseOutput_Click(object sender, EventArgs e)
        {
            if (isRunning)
            {
                return;
            }
            ConfigureSaveDialogFromCurrentPath();
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                textBoxOutputPath.Text = saveFileDialog1.FileName;
            }
        }

        private void ConfigureSaveDialogFromCurrentPath()
        {
            string currentPath = textBoxOutputPath.Text.Trim();
            if (!string.IsNullOrWhiteSpace(currentPath))
            {
                saveFileDialog1.InitialDirectory = Path.GetDirectoryName(currentPath);
                saveFileDialog1.FileName = Path.GetFileName(currentPath);
                // DefaultExt is given without its dot, so "result.xls" sets it to "xls".
                saveFileDialog1.DefaultExt = Path.GetExtension(currentPath).TrimStart('.');
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (runCancellation != null && !runCancellation.IsCancellationRequested)
            {
                // Disabled at once so repeated clicks do nothing. The loop notices the request at
                // the next row or whenever the service observes the token.
                buttonCancel.Enabled = false;
                SetStatus("正在停止；当前已完成行会保存到断点文件…", true);
                runCancellation.Cancel();
            }
        }

        private void buttonSaveAK_Click(object sender, EventArgs e)
        {
            try
            {
                PersistSettings(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存设置失败：\r\n" + ex.Message, "接口设置", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void PersistSettings(bool showConfirmation)
        {
            // Stores every current query option together with the keys, so the save button and the
            // start of a run persist the same set.
            var settings = new BtcAnalysisUserSettings
            {
                UsePaidApi = radioButtonPaidApi.Checked,
                TokenviewApiKey = textBoxTokenviewKey.Text.Trim(),
                TronGridApiKey = textBoxTronGridKey.Text.Trim(),
                PreferredAssetMode = WalletAssetModes.GetCode(GetSelectedAssetMode()),
                MaxHistoryPages = GetSelectedMaxHistoryPages(),
                ResumeSuccessfulRows = checkBoxResume.Checked,
                FastScan = radioButtonFastScan.Checked
            };
            BtcAnalysisSettingsStore.Save(settings);
            userSettings = settings;
            if (showConfirmation)
            {
                MessageBox.Show("接口与查询设置已保存。API Key 已按当前 Windows 用户加密。", "接口设置",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private WalletAssetMode GetSelectedAssetMode()
        {
            WalletAssetModeItem item = comboBoxAssetMode.SelectedItem as WalletAssetModeItem;
            // Falls back to Auto when nothing is selected or the item is not a
            // WalletAssetModeItem.
            return item == null ? WalletAssetMode.Auto : item.Value;
        }

        private void SelectAssetMode(string code)
        {
            WalletAssetMode selected;
            // A stored code that cannot be parsed falls back to Auto, and a mode not in the list
            // selects the first item.
            try
            {
                selected = WalletAssetModes.Parse(code);
            }
            catch (WalletQueryException)
            {
                selected = WalletAssetMode.Auto;
            }

            for (int i = 0; i < comboBoxAssetMode.Items.Count; i++)
            {
                WalletAssetModeItem item = comboBoxAssetMode.Items[i] as WalletAssetModeItem;
                if (item != null && item.Value == selected)
                {
                    comboBoxAssetMode.SelectedIndex = i;
                    return;
                }
            }
            comboBoxAssetMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Item type for the page combo. Its public Value and DisplayName properties are bound by
        /// name through ValueMember and DisplayMember.
        /// </summary>
        private sealed class HistoryPageOption
        {
            public HistoryPageOption(int value, string displayName)
            {
                Value = value;
                DisplayName = displayName;
            }

            public int Value { get; private set; }
            public string DisplayName { get; private set; }
        }

        private void InitializeHistoryPageOptions(int selectedValue)
        {
            var values = new List<int> { 0, 1, 5, 10, 20, 50, 100 };
            // A stored count outside the preset list is added so it can still be selected. For
            // example, 30 ends up between 20 and 50 once sorted.
            if (selectedValue > 0 && !values.Contains(selectedValue))
            {
                values.Add(selectedValue);
            }
            var options = values
                .OrderBy(value => value)
                .Select(value => new HistoryPageOption(
                    value,
                    value == 0 ? "全部页" : string.Format(CultureInfo.CurrentCulture, "最近 {0} 页", value)))
                .ToList();
            comboBoxMaxPages.DisplayMember = "DisplayName";
            comboBoxMaxPages.ValueMember = "Value";
            comboBoxMaxPages.DataSource = options;
            // Selecting by value needs the DataSource and ValueMember assigned first; if nothing
            // matches, the first item (0, all pages) is selected.
            comboBoxMaxPages.SelectedValue = selectedValue;
            if (comboBoxMaxPages.SelectedIndex < 0)
            {
                comboBoxMaxPages.SelectedIndex = 0;
            }
        }

        private int GetSelectedMaxHistoryPages()
        {
            HistoryPageOption option = comboBoxMaxPages.SelectedItem as HistoryPageOption;
            return option == null ? 0 : option.Value;
        }

        private void ApiMode_CheckedChanged(object sender, EventArgs e)
        {
            UpdateApiControls();
        }

        private void UpdateApiControls()
        {
            // The Tokenview key can be edited only in paid mode, while the TronGrid key and the
            // save button stay available in both modes whenever no run is active.
            textBoxTokenviewKey.Enabled = !isRunning && radioButtonPaidApi.Checked;
            textBoxTronGridKey.Enabled = !isRunning;
            buttonSaveAK.Enabled = !isRunning;
        }

        private void QuerySelectionChanged(object sender, EventArgs e)
        {
            UpdateStartAvailability();
        }

        private void ScanMode_CheckedChanged(object sender, EventArgs e)
        {
            // The page limit is used only by full scans, so the combo is disabled in fast scan
            // mode and during runs.
            comboBoxMaxPages.Enabled = !isRunning && radioButtonFullScan.Checked;
        }

        private void UpdateStartAvailability()
        {
            // A run needs loaded results, a selected address column and a non-blank output path;
            // other checks wait until ValidateBeforeRun.
            buttonStart.Enabled = !isRunning && resultTable != null && comboBoxAddressColumn.SelectedIndex >= 0
                && !string.IsNullOrWhiteSpace(textBoxOutputPath.Text);
        }

        private void SetRunningState(bool running)
        {
            // isRunning is set first because UpdateApiControls and UpdateStartAvailability, called
            // at the end, read it.
            isRunning = running;
            导入ToolStripMenuItem.Enabled = !running;
            导入样例数据ToolStripMenuItem.Enabled = !running;
            另存为ToolStripMenuItem.Enabled = !running && resultTable != null;
            comboBoxAddressColumn.Enabled = !running;
            comboBoxAssetColumn.Enabled = !running;
            comboBoxAssetMode.Enabled = !running;
            comboBoxMaxPages.Enabled = !running && radioButtonFullScan.Checked;
            textBoxOutputPath.Enabled = !running;
            buttonBrowseOutput.Enabled = !running;
            radioButtonFreeApi.Enabled = !running;
            radioButtonPaidApi.Enabled = !running;
            checkBoxResume.Enabled = !running;
            radioButtonFastScan.Enabled = !running;
            radioButtonFullScan.Enabled = !running;
            // The stop button is the only query control enabled while running.
            buttonCancel.Enabled = running;
            UpdateApiControls();
            UpdateStartAvailability();
        }

        /// <summary>
        /// Receives page callbacks from the service and logs them; AppendLog marshals the entry to
        /// the UI thread when needed.
        /// </summary>
        private void LogPageProgress(WalletPageProgress progress)
        {
            if (progress == null)
            {
                return;
            }
            string totalPages = progress.TotalPages.HasValue
                ? progress.TotalPages.Value.ToString(CultureInfo.InvariantCulture)
                : "未知";
            // Reaching the limit takes precedence over completion in the text, and also raises the
            // log level to a warning.
            string limitText = progress.ReachedLimit ? "，已达到分页上限"
                : progress.Completed ? "，分页完成"
                : string.Empty;
            AppendLog(string.Format(CultureInfo.CurrentCulture,
                "全面扫描分页：{0}/{1}，第 {2}/{3} 页，本页 {4} 条，累计处理 {5} 条{6}。",
                progress.Provider, progress.Operation, progress.PageNumber, totalPages,
                progress.ItemsOnPage, progress.ProcessedItems, limitText),
                progress.ReachedLimit ? "警告" : "分页");
        }

        private void elapsedTimer_Tick(object sender, EventArgs e)
        {
            UpdateTimingLabel(false);
        }

        private void UpdateTimingLabel(bool completed)
        {
            // The label is not touched before the first run starts.
            if (labelTiming == null || runStartedUtc == DateTime.MinValue)
            {
                return;
            }

            TimeSpan elapsed = DateTime.UtcNow - runStartedUtc;
            string estimated = "计算中";
            string remaining = "计算中";
            // Once every row is done, or on the final update, the estimate is the elapsed time and
            // the remaining time is zero.
            if (completed || runCompletedRows >= runTotalRows)
            {
                estimated = FormatDuration(elapsed);
                remaining = "00:00:00";
            }
            else if (runCompletedRows > 0 && runTotalRows > runCompletedRows)
            {
                // Linear estimate from the average time per finished row. For example, 120 s for 4
                // of 10 rows gives 30 s per row, an estimated total of 00:05:00 and 00:03:00
                // remaining. Skipped rows count as finished and speed the average up.
                double averageSeconds = elapsed.TotalSeconds / runCompletedRows;
                TimeSpan estimatedTotal = TimeSpan.FromSeconds(Math.Max(0, averageSeconds * runTotalRows));
                TimeSpan remainingTime = TimeSpan.FromSeconds(Math.Max(0, averageSeconds * (runTotalRows - runCompletedRows)));
                estimated = FormatDuration(estimatedTotal);
                remaining = FormatDuration(remainingTime);
            }

            labelTiming.Text = string.Format(CultureInfo.CurrentCulture,
                "已耗时 {0}  |  预计总耗时 {1}  |  剩余 {2}",
                FormatDuration(elapsed), estimated, remaining);
        }

        private static string FormatDuration(TimeSpan value)
        {
            if (value < TimeSpan.Zero)
            {
                value = TimeSpan.Zero;
            }
            // Hours come from TotalHours, so durations over a day keep counting up. For example,
            // 26 h 30 min shows as 26:30:00. The value is capped at int.MaxValue before the
            // checked cast.
            int hours = checked((int)Math.Min(int.MaxValue, Math.Floor(value.TotalHours)));
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}",
                hours, value.Minutes, value.Seconds);
        }

        private void SetStatus(string message, bool isError)
        {
            labelStatus.Text = message;
            // Every status message is also logged, with the error level when isError is set.
            labelStatus.ForeColor = isError ? Color.Firebrick : SystemColors.ControlText;
            AppendLog(message, isError ? "错误" : "信息");
        }

        private void AppendLog(string message, string level)
        {
            // Blank messages are dropped, as are calls made after the list box has been disposed.
            if (listBoxLog == null || listBoxLog.IsDisposed || string.IsNullOrWhiteSpace(message))
            {
                return;
            }
            // Calls from other threads are queued onto the UI thread with BeginInvoke and return
            // at once without waiting.
            if (listBoxLog.InvokeRequired)
            {
                listBoxLog.BeginInvoke(new Action<string, string>(AppendLog), message, level);
                return;
            }

            // Line breaks are flattened so that each log entry stays on one list line.
            string singleLine = message.Replace("\r", " ").Replace("\n", " ").Trim();
            string entry = string.Format(CultureInfo.CurrentCulture,
                "{0:yyyy-MM-dd HH:mm:ss.fff}  [{1}]  {2}",
                DateTime.Now, string.IsNullOrWhiteSpace(level) ? "信息" : level.Trim(), singleLine);
            listBoxLog.BeginUpdate();
            try
            {
                // Newest entries go to the top. When the cap is passed the oldest are removed from
                // the bottom, and the view scrolls back to the top.
                listBoxLog.Items.Insert(0, entry);
                while (listBoxLog.Items.Count > MaximumLogEntries)
                {
                    listBoxLog.Items.RemoveAt(listBoxLog.Items.Count - 1);
                }
                listBoxLog.TopIndex = 0;
            }
            finally
            {
                listBoxLog.EndUpdate();
            }
        }

        private void listBoxLog_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies every selected log line, one per line; the key press is suppressed so
            // the list box does not handle it as well.
            if (e.Control && e.KeyCode == Keys.C && listBoxLog.SelectedItems.Count > 0)
            {
                string text = string.Join(Environment.NewLine,
                    listBoxLog.SelectedItems.Cast<object>().Select(item => Convert.ToString(item)));
                if (text.Length > 0)
                {
                    try
                    {
                        Clipboard.SetText(text);
                    }
                    catch (Exception ex)
                    {
                        AppendLog("复制日志失败：" + ex.Message, "警告");
                    }
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void linkLabelRegAK_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenRegistrationPage();
        }

        private void 注册AKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenRegistrationPage();
        }

        private void OpenOutputFile(string outputPath)
        {
            try
            {
                // Opened through the shell, so the file opens in whatever program is registered
                // for its extension.
                Process.Start(new ProcessStartInfo { FileName = Path.GetFullPath(outputPath), UseShellExecute = true });
                AppendLog("已打开汇总 Excel：" + Path.GetFullPath(outputPath), "打开");
            }
            catch (Exception ex)
            {
                AppendLog("无法自动打开汇总 Excel：" + ex.Message, "警告");
                MessageBox.Show("文件已保存，但无法自动打开：\r\n" + outputPath + "\r\n\r\n" + ex.Message,
                    "打开 Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OpenOutputDirectory(string outputPath)
        {
            try
            {
                string fullOutputPath = Path.GetFullPath(outputPath);
                Process.Start(new ProcessStartInfo
                {
                    FileName = "explorer.exe",
                    Arguments = "/select,\"" + fullOutputPath.Replace("\"", string.Empty) + "\"",
                    UseShellExecute = true
                });
                AppendLog("已打开保存目录：" + Path.GetDirectoryName(fullOutputPath), "打开");
            }
            catch (Exception ex)
            {
                AppendLog("无法自动打开保存目录：" + ex.Message, "警告");
                MessageBox.Show("文件已保存，但无法自动打开目录：\r\n" + outputPath + "\r\n\r\n" + ex.Message,
                    "打开保存目录", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private static void OpenRegistrationPage()
        {
            try
            {
                // Opens the registration page; a failure to start the browser is shown in a
                // message box.
                Process.Start("https://services.tokenview.io/cn/login?isregiter=true&inviteCode=YOUR_INVITE_CODE");
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开注册链接：\r\n" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void 字段说明ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Static explanation of the result fields and counting rules shown to the user; the
            // text does not change anything the code does.
            MessageBox.Show(
                "统计口径：\r\n" +
                "1. AUTO 会按地址格式查询原生币与该链主网 USDT。\r\n" +
                "2. BTC 转入/转出按 UTXO funded/spent；ETH 只统计直接外部交易；TRX 只统计 TransferContract。\r\n" +
                "3. USDT 仅统计 Ethereum 主网 ERC-20、TRON 主网 TRC-20；USDT-OMNI 需要 Tokenview。\r\n" +
                "4. 快速扫描默认开启：仅查询余额/账户概览页，不遍历交易分页；余额页没有累计金额时相应字段留空。\r\n" +
                "5. BTC/Tokenview 的余额页若直接返回总转入、总转出，会一并回填，不会为统计总额增加请求。\r\n" +
                "6. 全面扫描会统计累计金额和首次时间，并将逐笔交易明细自动保存为结果文件旁的独立 UTF-8 CSV（兼容 Excel，且不受工作表行数限制）。\r\n" +
                "7. “首次链上活动时间”不是钱包创建时间；分页未扫完时会标记为部分数据。\r\n" +
                "8. 原币金额按查询时抓取的现货汇率换算为 USDT，汇率来源与 UTC 时间写入结果。",
                "字段与统计口径", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmBtcAnalysis_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while idle needs no confirmation.
            if (!isRunning)
            {
                return;
            }

            DialogResult result = MessageBox.Show(
                "查询仍在运行。关闭窗口会停止当前请求；已经完成的行已逐行保存。确认关闭吗？",
                "确认关闭", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // isClosing is set before cancelling, so the run handler's catch and finally skip
            // dialogs and control updates while the form closes.
            isClosing = true;
            elapsedTimer.Stop();
            if (runCancellation != null)
            {
                runCancellation.Cancel();
            }
        }
        #endregion
    }
}
