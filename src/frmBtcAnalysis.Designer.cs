namespace belmeTec
{
    partial class frmBtcAnalysis
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBtcAnalysis));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导入样例数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存为ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.注册AKToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.字段说明ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxWorkspace = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyGridCellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyGridRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyGridRowWithHeaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanelSettings = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxApi = new System.Windows.Forms.GroupBox();
            this.apiLayout = new System.Windows.Forms.TableLayoutPanel();
            this.radioButtonFreeApi = new System.Windows.Forms.RadioButton();
            this.labelFreeApi = new System.Windows.Forms.Label();
            this.radioButtonPaidApi = new System.Windows.Forms.RadioButton();
            this.linkLabelRegAK = new System.Windows.Forms.LinkLabel();
            this.labelTokenviewKey = new System.Windows.Forms.Label();
            this.textBoxTokenviewKey = new System.Windows.Forms.TextBox();
            this.labelTronGridKey = new System.Windows.Forms.Label();
            this.textBoxTronGridKey = new System.Windows.Forms.TextBox();
            this.buttonSaveAK = new System.Windows.Forms.Button();
            this.labelApiInfo = new System.Windows.Forms.Label();
            this.groupBoxQuery = new System.Windows.Forms.GroupBox();
            this.queryLayout = new System.Windows.Forms.TableLayoutPanel();
            this.labelAddressColumn = new System.Windows.Forms.Label();
            this.comboBoxAddressColumn = new System.Windows.Forms.ComboBox();
            this.labelAssetMode = new System.Windows.Forms.Label();
            this.comboBoxAssetMode = new System.Windows.Forms.ComboBox();
            this.labelAssetColumn = new System.Windows.Forms.Label();
            this.comboBoxAssetColumn = new System.Windows.Forms.ComboBox();
            this.labelMaxPages = new System.Windows.Forms.Label();
            this.comboBoxMaxPages = new System.Windows.Forms.ComboBox();
            this.labelOutputPath = new System.Windows.Forms.Label();
            this.textBoxOutputPath = new System.Windows.Forms.TextBox();
            this.buttonBrowseOutput = new System.Windows.Forms.Button();
            this.flowLayoutPanelScanMode = new System.Windows.Forms.FlowLayoutPanel();
            this.radioButtonFastScan = new System.Windows.Forms.RadioButton();
            this.radioButtonFullScan = new System.Windows.Forms.RadioButton();
            this.checkBoxResume = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanelQueryActions = new System.Windows.Forms.TableLayoutPanel();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelQueryInfo = new System.Windows.Forms.Label();
            this.groupBoxLog = new System.Windows.Forms.GroupBox();
            this.listBoxLog = new System.Windows.Forms.ListBox();
            this.tableLayoutPanelStatus = new System.Windows.Forms.TableLayoutPanel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelTiming = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.elapsedTimer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.groupBoxWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStripGrid.SuspendLayout();
            this.tableLayoutPanelSettings.SuspendLayout();
            this.groupBoxApi.SuspendLayout();
            this.apiLayout.SuspendLayout();
            this.groupBoxQuery.SuspendLayout();
            this.queryLayout.SuspendLayout();
            this.flowLayoutPanelScanMode.SuspendLayout();
            this.tableLayoutPanelQueryActions.SuspendLayout();
            this.groupBoxLog.SuspendLayout();
            this.tableLayoutPanelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(2049, 28);
            this.menuStrip1.TabIndex = 1;
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导入ToolStripMenuItem,
            this.导入样例数据ToolStripMenuItem,
            this.另存为ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // 导入ToolStripMenuItem
            // 
            this.导入ToolStripMenuItem.Name = "导入ToolStripMenuItem";
            this.导入ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.导入ToolStripMenuItem.Size = new System.Drawing.Size(233, 26);
            this.导入ToolStripMenuItem.Text = "导入 Excel…";
            this.导入ToolStripMenuItem.Click += new System.EventHandler(this.导入ToolStripMenuItem_Click);
            // 
            // 导入样例数据ToolStripMenuItem
            // 
            this.导入样例数据ToolStripMenuItem.Name = "导入样例数据ToolStripMenuItem";
            this.导入样例数据ToolStripMenuItem.Size = new System.Drawing.Size(233, 26);
            this.导入样例数据ToolStripMenuItem.Text = "导入样例数据";
            this.导入样例数据ToolStripMenuItem.Click += new System.EventHandler(this.导入样例数据ToolStripMenuItem_Click);
            // 
            // 另存为ToolStripMenuItem
            // 
            this.另存为ToolStripMenuItem.Name = "另存为ToolStripMenuItem";
            this.另存为ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.另存为ToolStripMenuItem.Size = new System.Drawing.Size(233, 26);
            this.另存为ToolStripMenuItem.Text = "另存为…";
            this.另存为ToolStripMenuItem.Click += new System.EventHandler(this.另存为ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(233, 26);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.注册AKToolStripMenuItem,
            this.字段说明ToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.帮助ToolStripMenuItem.Text = "帮助";
            // 
            // 注册AKToolStripMenuItem
            // 
            this.注册AKToolStripMenuItem.Name = "注册AKToolStripMenuItem";
            this.注册AKToolStripMenuItem.Size = new System.Drawing.Size(238, 26);
            this.注册AKToolStripMenuItem.Text = "注册 Tokenview 密钥";
            this.注册AKToolStripMenuItem.Click += new System.EventHandler(this.注册AKToolStripMenuItem_Click);
            // 
            // 字段说明ToolStripMenuItem
            // 
            this.字段说明ToolStripMenuItem.Name = "字段说明ToolStripMenuItem";
            this.字段说明ToolStripMenuItem.Size = new System.Drawing.Size(238, 26);
            this.字段说明ToolStripMenuItem.Text = "字段与统计口径";
            this.字段说明ToolStripMenuItem.Click += new System.EventHandler(this.字段说明ToolStripMenuItem_Click);
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxWorkspace, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSettings, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxLog, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelStatus, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.progressBar1, 0, 4);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 28);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanelMain.RowCount = 5;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 211F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 212F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(2049, 1048);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // groupBoxWorkspace
            // 
            this.groupBoxWorkspace.Controls.Add(this.dataGridView1);
            this.groupBoxWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxWorkspace.Location = new System.Drawing.Point(9, 9);
            this.groupBoxWorkspace.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxWorkspace.Name = "groupBoxWorkspace";
            this.groupBoxWorkspace.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxWorkspace.Size = new System.Drawing.Size(2031, 539);
            this.groupBoxWorkspace.TabIndex = 0;
            this.groupBoxWorkspace.TabStop = false;
            this.groupBoxWorkspace.Text = "工作区（导入第一张工作表；查询结果会实时回填）";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeight = 29;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStripGrid;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(6, 24);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(2019, 509);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyGridCellToolStripMenuItem,
            this.copyGridRowToolStripMenuItem,
            this.copyGridRowWithHeaderToolStripMenuItem});
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            this.contextMenuStripGrid.Size = new System.Drawing.Size(214, 76);
            this.contextMenuStripGrid.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGrid_Opening);
            // 
            // copyGridCellToolStripMenuItem
            // 
            this.copyGridCellToolStripMenuItem.Name = "copyGridCellToolStripMenuItem";
            this.copyGridCellToolStripMenuItem.Size = new System.Drawing.Size(213, 24);
            this.copyGridCellToolStripMenuItem.Text = "复制单元格";
            this.copyGridCellToolStripMenuItem.Click += new System.EventHandler(this.copyGridCellToolStripMenuItem_Click);
            // 
            // copyGridRowToolStripMenuItem
            // 
            this.copyGridRowToolStripMenuItem.Name = "copyGridRowToolStripMenuItem";
            this.copyGridRowToolStripMenuItem.Size = new System.Drawing.Size(213, 24);
            this.copyGridRowToolStripMenuItem.Text = "复制整行";
            this.copyGridRowToolStripMenuItem.Click += new System.EventHandler(this.copyGridRowToolStripMenuItem_Click);
            // 
            // copyGridRowWithHeaderToolStripMenuItem
            // 
            this.copyGridRowWithHeaderToolStripMenuItem.Name = "copyGridRowWithHeaderToolStripMenuItem";
            this.copyGridRowWithHeaderToolStripMenuItem.Size = new System.Drawing.Size(213, 24);
            this.copyGridRowWithHeaderToolStripMenuItem.Text = "复制整行（含表头）";
            this.copyGridRowWithHeaderToolStripMenuItem.Click += new System.EventHandler(this.copyGridRowWithHeaderToolStripMenuItem_Click);
            // 
            // tableLayoutPanelSettings
            // 
            this.tableLayoutPanelSettings.ColumnCount = 2;
            this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48F));
            this.tableLayoutPanelSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tableLayoutPanelSettings.Controls.Add(this.groupBoxApi, 0, 0);
            this.tableLayoutPanelSettings.Controls.Add(this.groupBoxQuery, 1, 0);
            this.tableLayoutPanelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSettings.Location = new System.Drawing.Point(9, 556);
            this.tableLayoutPanelSettings.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanelSettings.Name = "tableLayoutPanelSettings";
            this.tableLayoutPanelSettings.RowCount = 1;
            this.tableLayoutPanelSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSettings.Size = new System.Drawing.Size(2031, 203);
            this.tableLayoutPanelSettings.TabIndex = 1;
            // 
            // groupBoxApi
            // 
            this.groupBoxApi.Controls.Add(this.apiLayout);
            this.groupBoxApi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxApi.Location = new System.Drawing.Point(4, 4);
            this.groupBoxApi.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxApi.Name = "groupBoxApi";
            this.groupBoxApi.Padding = new System.Windows.Forms.Padding(10, 6, 10, 9);
            this.groupBoxApi.Size = new System.Drawing.Size(966, 195);
            this.groupBoxApi.TabIndex = 0;
            this.groupBoxApi.TabStop = false;
            this.groupBoxApi.Text = "接口设置";
            // 
            // apiLayout
            // 
            this.apiLayout.ColumnCount = 3;
            this.apiLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 188F));
            this.apiLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.apiLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.apiLayout.Controls.Add(this.radioButtonFreeApi, 0, 0);
            this.apiLayout.Controls.Add(this.labelFreeApi, 1, 0);
            this.apiLayout.Controls.Add(this.radioButtonPaidApi, 0, 1);
            this.apiLayout.Controls.Add(this.linkLabelRegAK, 2, 1);
            this.apiLayout.Controls.Add(this.labelTokenviewKey, 0, 2);
            this.apiLayout.Controls.Add(this.textBoxTokenviewKey, 1, 2);
            this.apiLayout.Controls.Add(this.labelTronGridKey, 0, 3);
            this.apiLayout.Controls.Add(this.textBoxTronGridKey, 1, 3);
            this.apiLayout.Controls.Add(this.buttonSaveAK, 2, 3);
            this.apiLayout.Controls.Add(this.labelApiInfo, 0, 4);
            this.apiLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.apiLayout.Location = new System.Drawing.Point(10, 24);
            this.apiLayout.Margin = new System.Windows.Forms.Padding(4);
            this.apiLayout.Name = "apiLayout";
            this.apiLayout.RowCount = 5;
            this.apiLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.apiLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.apiLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.apiLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.apiLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.apiLayout.Size = new System.Drawing.Size(946, 162);
            this.apiLayout.TabIndex = 0;
            // 
            // radioButtonFreeApi
            // 
            this.radioButtonFreeApi.Checked = true;
            this.radioButtonFreeApi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonFreeApi.Location = new System.Drawing.Point(4, 4);
            this.radioButtonFreeApi.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonFreeApi.Name = "radioButtonFreeApi";
            this.radioButtonFreeApi.Size = new System.Drawing.Size(180, 26);
            this.radioButtonFreeApi.TabIndex = 0;
            this.radioButtonFreeApi.TabStop = true;
            this.radioButtonFreeApi.Text = "免费接口优先";
            this.radioButtonFreeApi.CheckedChanged += new System.EventHandler(this.ApiMode_CheckedChanged);
            // 
            // labelFreeApi
            // 
            this.apiLayout.SetColumnSpan(this.labelFreeApi, 2);
            this.labelFreeApi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFreeApi.Location = new System.Drawing.Point(192, 0);
            this.labelFreeApi.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFreeApi.Name = "labelFreeApi";
            this.labelFreeApi.Size = new System.Drawing.Size(750, 34);
            this.labelFreeApi.TabIndex = 1;
            this.labelFreeApi.Text = "Blockstream / Blockscout / TronGrid（无需 Tokenview Key，耗时较长）";
            this.labelFreeApi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButtonPaidApi
            // 
            this.radioButtonPaidApi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonPaidApi.Location = new System.Drawing.Point(4, 38);
            this.radioButtonPaidApi.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonPaidApi.Name = "radioButtonPaidApi";
            this.radioButtonPaidApi.Size = new System.Drawing.Size(180, 26);
            this.radioButtonPaidApi.TabIndex = 2;
            this.radioButtonPaidApi.Text = "付费 Tokenview API";
            this.radioButtonPaidApi.CheckedChanged += new System.EventHandler(this.ApiMode_CheckedChanged);
            // 
            // linkLabelRegAK
            // 
            this.linkLabelRegAK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelRegAK.Location = new System.Drawing.Point(825, 34);
            this.linkLabelRegAK.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLabelRegAK.Name = "linkLabelRegAK";
            this.linkLabelRegAK.Size = new System.Drawing.Size(117, 34);
            this.linkLabelRegAK.TabIndex = 3;
            this.linkLabelRegAK.TabStop = true;
            this.linkLabelRegAK.Text = "注册密钥";
            this.linkLabelRegAK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabelRegAK.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRegAK_LinkClicked);
            // 
            // labelTokenviewKey
            // 
            this.labelTokenviewKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTokenviewKey.Location = new System.Drawing.Point(4, 68);
            this.labelTokenviewKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTokenviewKey.Name = "labelTokenviewKey";
            this.labelTokenviewKey.Size = new System.Drawing.Size(180, 34);
            this.labelTokenviewKey.TabIndex = 4;
            this.labelTokenviewKey.Text = "Tokenview Key";
            this.labelTokenviewKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxTokenviewKey
            // 
            this.apiLayout.SetColumnSpan(this.textBoxTokenviewKey, 2);
            this.textBoxTokenviewKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTokenviewKey.Location = new System.Drawing.Point(192, 76);
            this.textBoxTokenviewKey.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.textBoxTokenviewKey.Name = "textBoxTokenviewKey";
            this.textBoxTokenviewKey.Size = new System.Drawing.Size(750, 25);
            this.textBoxTokenviewKey.TabIndex = 5;
            this.textBoxTokenviewKey.UseSystemPasswordChar = true;
            // 
            // labelTronGridKey
            // 
            this.labelTronGridKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTronGridKey.Location = new System.Drawing.Point(4, 102);
            this.labelTronGridKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTronGridKey.Name = "labelTronGridKey";
            this.labelTronGridKey.Size = new System.Drawing.Size(180, 34);
            this.labelTronGridKey.TabIndex = 6;
            this.labelTronGridKey.Text = "TronGrid Key";
            this.labelTronGridKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxTronGridKey
            // 
            this.textBoxTronGridKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTronGridKey.Location = new System.Drawing.Point(192, 110);
            this.textBoxTronGridKey.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.textBoxTronGridKey.Name = "textBoxTronGridKey";
            this.textBoxTronGridKey.Size = new System.Drawing.Size(625, 25);
            this.textBoxTronGridKey.TabIndex = 7;
            this.textBoxTronGridKey.UseSystemPasswordChar = true;
            // 
            // buttonSaveAK
            // 
            this.buttonSaveAK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSaveAK.Image = global::belmeTec.Properties.Resources.save_16;
            this.buttonSaveAK.Location = new System.Drawing.Point(825, 106);
            this.buttonSaveAK.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSaveAK.Name = "buttonSaveAK";
            this.buttonSaveAK.Size = new System.Drawing.Size(117, 26);
            this.buttonSaveAK.TabIndex = 8;
            this.buttonSaveAK.Text = " 保存";
            this.buttonSaveAK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSaveAK.Click += new System.EventHandler(this.buttonSaveAK_Click);
            // 
            // labelApiInfo
            // 
            this.labelApiInfo.AutoEllipsis = true;
            this.apiLayout.SetColumnSpan(this.labelApiInfo, 3);
            this.labelApiInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelApiInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelApiInfo.Location = new System.Drawing.Point(4, 136);
            this.labelApiInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelApiInfo.Name = "labelApiInfo";
            this.labelApiInfo.Size = new System.Drawing.Size(938, 26);
            this.labelApiInfo.TabIndex = 9;
            this.labelApiInfo.Text = "提示：Tokenview 付费 API KEY 和 TronGrid Key 可提升查询速度及查询限额";
            this.labelApiInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxQuery
            // 
            this.groupBoxQuery.Controls.Add(this.queryLayout);
            this.groupBoxQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxQuery.Location = new System.Drawing.Point(978, 4);
            this.groupBoxQuery.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxQuery.Name = "groupBoxQuery";
            this.groupBoxQuery.Padding = new System.Windows.Forms.Padding(10, 6, 10, 9);
            this.groupBoxQuery.Size = new System.Drawing.Size(1049, 195);
            this.groupBoxQuery.TabIndex = 1;
            this.groupBoxQuery.TabStop = false;
            this.groupBoxQuery.Text = "批量查询设置";
            // 
            // queryLayout
            // 
            this.queryLayout.ColumnCount = 4;
            this.queryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 131F));
            this.queryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47F));
            this.queryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.queryLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53F));
            this.queryLayout.Controls.Add(this.labelAddressColumn, 0, 0);
            this.queryLayout.Controls.Add(this.comboBoxAddressColumn, 1, 0);
            this.queryLayout.Controls.Add(this.labelAssetMode, 2, 0);
            this.queryLayout.Controls.Add(this.comboBoxAssetMode, 3, 0);
            this.queryLayout.Controls.Add(this.labelAssetColumn, 0, 1);
            this.queryLayout.Controls.Add(this.comboBoxAssetColumn, 1, 1);
            this.queryLayout.Controls.Add(this.labelMaxPages, 2, 1);
            this.queryLayout.Controls.Add(this.comboBoxMaxPages, 3, 1);
            this.queryLayout.Controls.Add(this.labelOutputPath, 0, 2);
            this.queryLayout.Controls.Add(this.textBoxOutputPath, 1, 2);
            this.queryLayout.Controls.Add(this.buttonBrowseOutput, 3, 2);
            this.queryLayout.Controls.Add(this.flowLayoutPanelScanMode, 0, 3);
            this.queryLayout.Controls.Add(this.checkBoxResume, 2, 3);
            this.queryLayout.Controls.Add(this.tableLayoutPanelQueryActions, 3, 3);
            this.queryLayout.Controls.Add(this.labelQueryInfo, 0, 4);
            this.queryLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.queryLayout.Location = new System.Drawing.Point(10, 24);
            this.queryLayout.Margin = new System.Windows.Forms.Padding(4);
            this.queryLayout.Name = "queryLayout";
            this.queryLayout.RowCount = 5;
            this.queryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.queryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.queryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.queryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.queryLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.queryLayout.Size = new System.Drawing.Size(1029, 162);
            this.queryLayout.TabIndex = 0;
            // 
            // labelAddressColumn
            // 
            this.labelAddressColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAddressColumn.Location = new System.Drawing.Point(4, 0);
            this.labelAddressColumn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAddressColumn.Name = "labelAddressColumn";
            this.labelAddressColumn.Size = new System.Drawing.Size(123, 34);
            this.labelAddressColumn.TabIndex = 0;
            this.labelAddressColumn.Text = "钱包地址列";
            this.labelAddressColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAddressColumn
            // 
            this.comboBoxAddressColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAddressColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddressColumn.Location = new System.Drawing.Point(135, 8);
            this.comboBoxAddressColumn.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.comboBoxAddressColumn.Name = "comboBoxAddressColumn";
            this.comboBoxAddressColumn.Size = new System.Drawing.Size(340, 23);
            this.comboBoxAddressColumn.TabIndex = 1;
            this.comboBoxAddressColumn.SelectedIndexChanged += new System.EventHandler(this.QuerySelectionChanged);
            // 
            // labelAssetMode
            // 
            this.labelAssetMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAssetMode.Location = new System.Drawing.Point(483, 0);
            this.labelAssetMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAssetMode.Name = "labelAssetMode";
            this.labelAssetMode.Size = new System.Drawing.Size(148, 34);
            this.labelAssetMode.TabIndex = 2;
            this.labelAssetMode.Text = "默认链/资产";
            this.labelAssetMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAssetMode
            // 
            this.comboBoxAssetMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAssetMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAssetMode.Location = new System.Drawing.Point(639, 8);
            this.comboBoxAssetMode.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.comboBoxAssetMode.Name = "comboBoxAssetMode";
            this.comboBoxAssetMode.Size = new System.Drawing.Size(386, 23);
            this.comboBoxAssetMode.TabIndex = 3;
            // 
            // labelAssetColumn
            // 
            this.labelAssetColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAssetColumn.Location = new System.Drawing.Point(4, 34);
            this.labelAssetColumn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAssetColumn.Name = "labelAssetColumn";
            this.labelAssetColumn.Size = new System.Drawing.Size(123, 34);
            this.labelAssetColumn.TabIndex = 4;
            this.labelAssetColumn.Text = "逐行资产列";
            this.labelAssetColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAssetColumn
            // 
            this.comboBoxAssetColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAssetColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAssetColumn.Location = new System.Drawing.Point(135, 42);
            this.comboBoxAssetColumn.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.comboBoxAssetColumn.Name = "comboBoxAssetColumn";
            this.comboBoxAssetColumn.Size = new System.Drawing.Size(340, 23);
            this.comboBoxAssetColumn.TabIndex = 5;
            // 
            // labelMaxPages
            // 
            this.labelMaxPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMaxPages.Location = new System.Drawing.Point(483, 34);
            this.labelMaxPages.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMaxPages.Name = "labelMaxPages";
            this.labelMaxPages.Size = new System.Drawing.Size(148, 34);
            this.labelMaxPages.TabIndex = 6;
            this.labelMaxPages.Text = "历史扫描页数";
            this.labelMaxPages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxMaxPages
            // 
            this.comboBoxMaxPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMaxPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMaxPages.FormattingEnabled = true;
            this.comboBoxMaxPages.Location = new System.Drawing.Point(639, 39);
            this.comboBoxMaxPages.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxMaxPages.Name = "comboBoxMaxPages";
            this.comboBoxMaxPages.Size = new System.Drawing.Size(386, 23);
            this.comboBoxMaxPages.TabIndex = 7;
            // 
            // labelOutputPath
            // 
            this.labelOutputPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelOutputPath.Location = new System.Drawing.Point(4, 68);
            this.labelOutputPath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOutputPath.Name = "labelOutputPath";
            this.labelOutputPath.Size = new System.Drawing.Size(123, 34);
            this.labelOutputPath.TabIndex = 8;
            this.labelOutputPath.Text = "输出 Excel";
            this.labelOutputPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxOutputPath
            // 
            this.queryLayout.SetColumnSpan(this.textBoxOutputPath, 2);
            this.textBoxOutputPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxOutputPath.Location = new System.Drawing.Point(135, 76);
            this.textBoxOutputPath.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.textBoxOutputPath.Name = "textBoxOutputPath";
            this.textBoxOutputPath.Size = new System.Drawing.Size(496, 25);
            this.textBoxOutputPath.TabIndex = 9;
            this.textBoxOutputPath.TextChanged += new System.EventHandler(this.QuerySelectionChanged);
            // 
            // buttonBrowseOutput
            // 
            this.buttonBrowseOutput.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBrowseOutput.Location = new System.Drawing.Point(639, 72);
            this.buttonBrowseOutput.Margin = new System.Windows.Forms.Padding(4);
            this.buttonBrowseOutput.Name = "buttonBrowseOutput";
            this.buttonBrowseOutput.Size = new System.Drawing.Size(105, 26);
            this.buttonBrowseOutput.TabIndex = 10;
            this.buttonBrowseOutput.Text = "选择…";
            this.buttonBrowseOutput.Click += new System.EventHandler(this.buttonBrowseOutput_Click);
            // 
            // flowLayoutPanelScanMode
            // 
            this.queryLayout.SetColumnSpan(this.flowLayoutPanelScanMode, 2);
            this.flowLayoutPanelScanMode.Controls.Add(this.radioButtonFastScan);
            this.flowLayoutPanelScanMode.Controls.Add(this.radioButtonFullScan);
            this.flowLayoutPanelScanMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelScanMode.Location = new System.Drawing.Point(0, 102);
            this.flowLayoutPanelScanMode.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelScanMode.Name = "flowLayoutPanelScanMode";
            this.flowLayoutPanelScanMode.Size = new System.Drawing.Size(479, 36);
            this.flowLayoutPanelScanMode.TabIndex = 11;
            this.flowLayoutPanelScanMode.WrapContents = false;
            // 
            // radioButtonFastScan
            // 
            this.radioButtonFastScan.AutoSize = true;
            this.radioButtonFastScan.Checked = true;
            this.radioButtonFastScan.Location = new System.Drawing.Point(4, 7);
            this.radioButtonFastScan.Margin = new System.Windows.Forms.Padding(4, 7, 12, 4);
            this.radioButtonFastScan.Name = "radioButtonFastScan";
            this.radioButtonFastScan.Size = new System.Drawing.Size(163, 19);
            this.radioButtonFastScan.TabIndex = 0;
            this.radioButtonFastScan.TabStop = true;
            this.radioButtonFastScan.Text = "快速扫描（仅余额）";
            this.radioButtonFastScan.UseVisualStyleBackColor = true;
            this.radioButtonFastScan.CheckedChanged += new System.EventHandler(this.ScanMode_CheckedChanged);
            // 
            // radioButtonFullScan
            // 
            this.radioButtonFullScan.AutoSize = true;
            this.radioButtonFullScan.Location = new System.Drawing.Point(183, 7);
            this.radioButtonFullScan.Margin = new System.Windows.Forms.Padding(4, 7, 4, 4);
            this.radioButtonFullScan.Name = "radioButtonFullScan";
            this.radioButtonFullScan.Size = new System.Drawing.Size(88, 19);
            this.radioButtonFullScan.TabIndex = 1;
            this.radioButtonFullScan.Text = "全面扫描";
            this.radioButtonFullScan.UseVisualStyleBackColor = true;
            this.radioButtonFullScan.CheckedChanged += new System.EventHandler(this.ScanMode_CheckedChanged);
            // 
            // checkBoxResume
            // 
            this.checkBoxResume.Checked = true;
            this.checkBoxResume.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxResume.Location = new System.Drawing.Point(483, 106);
            this.checkBoxResume.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxResume.Name = "checkBoxResume";
            this.checkBoxResume.Size = new System.Drawing.Size(148, 28);
            this.checkBoxResume.TabIndex = 12;
            this.checkBoxResume.Text = "断点续跑";
            // 
            // tableLayoutPanelQueryActions
            // 
            this.tableLayoutPanelQueryActions.ColumnCount = 4;
            this.tableLayoutPanelQueryActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelQueryActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.tableLayoutPanelQueryActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelQueryActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelQueryActions.Controls.Add(this.buttonStart, 1, 0);
            this.tableLayoutPanelQueryActions.Controls.Add(this.buttonCancel, 2, 0);
            this.tableLayoutPanelQueryActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelQueryActions.Location = new System.Drawing.Point(635, 102);
            this.tableLayoutPanelQueryActions.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelQueryActions.Name = "tableLayoutPanelQueryActions";
            this.tableLayoutPanelQueryActions.RowCount = 1;
            this.tableLayoutPanelQueryActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelQueryActions.Size = new System.Drawing.Size(394, 36);
            this.tableLayoutPanelQueryActions.TabIndex = 13;
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.SeaGreen;
            this.buttonStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonStart.FlatAppearance.BorderSize = 0;
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStart.ForeColor = System.Drawing.Color.White;
            this.buttonStart.Image = global::belmeTec.Properties.Resources.start_16px;
            this.buttonStart.Location = new System.Drawing.Point(88, 3);
            this.buttonStart.MinimumSize = new System.Drawing.Size(110, 28);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(126, 30);
            this.buttonStart.TabIndex = 13;
            this.buttonStart.Text = " 开始查询";
            this.buttonStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.IndianRed;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Enabled = false;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Location = new System.Drawing.Point(220, 3);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(80, 28);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 30);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "停止";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelQueryInfo
            // 
            this.labelQueryInfo.AutoEllipsis = true;
            this.queryLayout.SetColumnSpan(this.labelQueryInfo, 4);
            this.labelQueryInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelQueryInfo.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelQueryInfo.Location = new System.Drawing.Point(4, 138);
            this.labelQueryInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelQueryInfo.Name = "labelQueryInfo";
            this.labelQueryInfo.Size = new System.Drawing.Size(1021, 24);
            this.labelQueryInfo.TabIndex = 15;
            this.labelQueryInfo.Text = "提示：[快速扫描]仅查余额；[全面扫描]统计累计金额、首笔交易时间和交易次数，并将交易明细独立导出为 CSV";
            this.labelQueryInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxLog
            // 
            this.groupBoxLog.Controls.Add(this.listBoxLog);
            this.groupBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxLog.Location = new System.Drawing.Point(9, 767);
            this.groupBoxLog.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxLog.Name = "groupBoxLog";
            this.groupBoxLog.Padding = new System.Windows.Forms.Padding(6);
            this.groupBoxLog.Size = new System.Drawing.Size(2031, 204);
            this.groupBoxLog.TabIndex = 2;
            this.groupBoxLog.TabStop = false;
            this.groupBoxLog.Text = "日志";
            // 
            // listBoxLog
            // 
            this.listBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxLog.FormattingEnabled = true;
            this.listBoxLog.HorizontalScrollbar = true;
            this.listBoxLog.IntegralHeight = false;
            this.listBoxLog.ItemHeight = 15;
            this.listBoxLog.Location = new System.Drawing.Point(6, 24);
            this.listBoxLog.Margin = new System.Windows.Forms.Padding(4);
            this.listBoxLog.Name = "listBoxLog";
            this.listBoxLog.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxLog.Size = new System.Drawing.Size(2019, 174);
            this.listBoxLog.TabIndex = 0;
            this.listBoxLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxLog_KeyDown);
            // 
            // tableLayoutPanelStatus
            // 
            this.tableLayoutPanelStatus.ColumnCount = 2;
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 520F));
            this.tableLayoutPanelStatus.Controls.Add(this.labelStatus, 0, 0);
            this.tableLayoutPanelStatus.Controls.Add(this.labelTiming, 1, 0);
            this.tableLayoutPanelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelStatus.Location = new System.Drawing.Point(5, 975);
            this.tableLayoutPanelStatus.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelStatus.Name = "tableLayoutPanelStatus";
            this.tableLayoutPanelStatus.RowCount = 1;
            this.tableLayoutPanelStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelStatus.Size = new System.Drawing.Size(2039, 38);
            this.tableLayoutPanelStatus.TabIndex = 3;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Location = new System.Drawing.Point(8, 0);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(1503, 38);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "请导入 Excel。";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTiming
            // 
            this.labelTiming.AutoEllipsis = true;
            this.labelTiming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTiming.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelTiming.Location = new System.Drawing.Point(1523, 0);
            this.labelTiming.Margin = new System.Windows.Forms.Padding(4, 0, 8, 0);
            this.labelTiming.Name = "labelTiming";
            this.labelTiming.Size = new System.Drawing.Size(508, 38);
            this.labelTiming.TabIndex = 1;
            this.labelTiming.Text = "已耗时 00:00:00  |  预计总耗时 --  |  剩余 --";
            this.labelTiming.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar1.Location = new System.Drawing.Point(10, 1017);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(2029, 22);
            this.progressBar1.TabIndex = 4;
            // 
            // elapsedTimer
            // 
            this.elapsedTimer.Interval = 1000;
            this.elapsedTimer.Tick += new System.EventHandler(this.elapsedTimer_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Excel 文件 (*.xls;*.xlsx)|*.xls;*.xlsx";
            this.openFileDialog1.Title = "选择虚拟币地址 Excel";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Excel 工作簿 (*.xlsx)|*.xlsx|Excel 97-2003 (*.xls)|*.xls";
            this.saveFileDialog1.Title = "选择查询结果输出文件";
            // 
            // frmBtcAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(2049, 1076);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(1396, 888);
            this.Name = "frmBtcAnalysis";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "布谷鸟 - 多链虚拟币钱包分析";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBtcAnalysis_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.groupBoxWorkspace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStripGrid.ResumeLayout(false);
            this.tableLayoutPanelSettings.ResumeLayout(false);
            this.groupBoxApi.ResumeLayout(false);
            this.apiLayout.ResumeLayout(false);
            this.apiLayout.PerformLayout();
            this.groupBoxQuery.ResumeLayout(false);
            this.queryLayout.ResumeLayout(false);
            this.queryLayout.PerformLayout();
            this.flowLayoutPanelScanMode.ResumeLayout(false);
            this.flowLayoutPanelScanMode.PerformLayout();
            this.tableLayoutPanelQueryActions.ResumeLayout(false);
            this.groupBoxLog.ResumeLayout(false);
            this.tableLayoutPanelStatus.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导入ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导入样例数据ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 另存为ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 注册AKToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 字段说明ToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.GroupBox groupBoxWorkspace;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGrid;
        private System.Windows.Forms.ToolStripMenuItem copyGridCellToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyGridRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyGridRowWithHeaderToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSettings;
        private System.Windows.Forms.GroupBox groupBoxApi;
        private System.Windows.Forms.TableLayoutPanel apiLayout;
        private System.Windows.Forms.RadioButton radioButtonFreeApi;
        private System.Windows.Forms.Label labelFreeApi;
        private System.Windows.Forms.RadioButton radioButtonPaidApi;
        private System.Windows.Forms.LinkLabel linkLabelRegAK;
        private System.Windows.Forms.Label labelTokenviewKey;
        private System.Windows.Forms.TextBox textBoxTokenviewKey;
        private System.Windows.Forms.Label labelTronGridKey;
        private System.Windows.Forms.TextBox textBoxTronGridKey;
        private System.Windows.Forms.Button buttonSaveAK;
        private System.Windows.Forms.Label labelApiInfo;
        private System.Windows.Forms.GroupBox groupBoxQuery;
        private System.Windows.Forms.TableLayoutPanel queryLayout;
        private System.Windows.Forms.Label labelAddressColumn;
        private System.Windows.Forms.ComboBox comboBoxAddressColumn;
        private System.Windows.Forms.Label labelAssetMode;
        private System.Windows.Forms.ComboBox comboBoxAssetMode;
        private System.Windows.Forms.Label labelAssetColumn;
        private System.Windows.Forms.ComboBox comboBoxAssetColumn;
        private System.Windows.Forms.Label labelMaxPages;
        private System.Windows.Forms.ComboBox comboBoxMaxPages;
        private System.Windows.Forms.Label labelOutputPath;
        private System.Windows.Forms.TextBox textBoxOutputPath;
        private System.Windows.Forms.Button buttonBrowseOutput;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelScanMode;
        private System.Windows.Forms.RadioButton radioButtonFastScan;
        private System.Windows.Forms.RadioButton radioButtonFullScan;
        private System.Windows.Forms.CheckBox checkBoxResume;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQueryActions;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelQueryInfo;
        private System.Windows.Forms.GroupBox groupBoxLog;
        private System.Windows.Forms.ListBox listBoxLog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStatus;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelTiming;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer elapsedTimer;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
