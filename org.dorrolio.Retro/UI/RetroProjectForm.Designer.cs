namespace org.dorrolio.Retro.UI
{
	partial class RetroProjectForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetroProjectForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.includeNumbersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSwitchMatches = new System.Windows.Forms.ToolStripMenuItem();
			this.traceAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.traceCurrentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.autolinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink100 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink90 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink80 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink70 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink60 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink50 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink40 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink30 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink20 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutolink10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.showXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.generateReportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.printPreviewToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.reqPaneHigh = new org.dorrolio.Retro.UI.RequirementsPaneHigh();
			this.reqPaneLow = new org.dorrolio.Retro.UI.RequirementsPaneLow();
			this.menuStrip1.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.editMenu,
			this.actionsToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(684, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripSeparator3,
			this.saveToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.closeToolStripMenuItem,
			this.toolStripSeparator5,
			this.printToolStripMenuItem,
			this.printPreviewToolStripMenuItem,
			this.pageSetupToolStripMenuItem});
			this.fileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.fileToolStripMenuItem.MergeIndex = 1;
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator3.MergeIndex = 3;
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(140, 6);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
			this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.saveToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.saveToolStripMenuItem.MergeIndex = 4;
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveAction);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.saveAsToolStripMenuItem.MergeIndex = 5;
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.saveAsToolStripMenuItem.Text = "Save &As";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsAction);
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.closeToolStripMenuItem.MergeIndex = 6;
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.closeToolStripMenuItem.Text = "&Close";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeAction);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator5.MergeIndex = 7;
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(140, 6);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
			this.printToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.printToolStripMenuItem.MergeIndex = 8;
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.printToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.printToolStripMenuItem.Text = "&Print";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printAction);
			// 
			// printPreviewToolStripMenuItem
			// 
			this.printPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripMenuItem.Image")));
			this.printPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.printPreviewToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.printPreviewToolStripMenuItem.MergeIndex = 9;
			this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
			this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
			this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewAction);
			// 
			// pageSetupToolStripMenuItem
			// 
			this.pageSetupToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.pageSetupToolStripMenuItem.MergeIndex = 10;
			this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
			this.pageSetupToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.pageSetupToolStripMenuItem.Text = "Page Setup";
			this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
			// 
			// editMenu
			// 
			this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.undoToolStripMenuItem,
			this.redoToolStripMenuItem,
			this.toolStripSeparator6,
			this.copyToolStripMenuItem,
			this.toolStripSeparator2,
			this.selectAllToolStripMenuItem});
			this.editMenu.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.editMenu.MergeIndex = 1;
			this.editMenu.Name = "editMenu";
			this.editMenu.Size = new System.Drawing.Size(39, 20);
			this.editMenu.Text = "&Edit";
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Enabled = false;
			this.undoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("undoToolStripMenuItem.Image")));
			this.undoToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.undoToolStripMenuItem.Text = "&Undo";
			this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoAction);
			// 
			// redoToolStripMenuItem
			// 
			this.redoToolStripMenuItem.Enabled = false;
			this.redoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("redoToolStripMenuItem.Image")));
			this.redoToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
			this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.redoToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.redoToolStripMenuItem.Text = "&Redo";
			this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoAction);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(161, 6);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
			this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.copyToolStripMenuItem.Text = "&Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
			this.selectAllToolStripMenuItem.Text = "Select &All";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllAction);
			// 
			// actionsToolStripMenuItem
			// 
			this.actionsToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
			this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.includeNumbersMenuItem,
			this.tsSwitchMatches,
			this.traceAllToolStripMenuItem,
			this.traceCurrentToolStripMenuItem,
			this.toolStripSeparator7,
			this.autolinkToolStripMenuItem,
			this.toolStripSeparator4,
			this.showXMLToolStripMenuItem,
			this.generateReportsToolStripMenuItem});
			this.actionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.actionsToolStripMenuItem.MergeIndex = 2;
			this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
			this.actionsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
			this.actionsToolStripMenuItem.Text = "&Actions";
			// 
			// includeNumbersMenuItem
			// 
			this.includeNumbersMenuItem.Checked = true;
			this.includeNumbersMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.includeNumbersMenuItem.Name = "includeNumbersMenuItem";
			this.includeNumbersMenuItem.Size = new System.Drawing.Size(210, 22);
			this.includeNumbersMenuItem.Text = "Include Numbers in Trace";
			this.includeNumbersMenuItem.Click += new System.EventHandler(this.includeNumbersMenuItem_Click);
			// 
			// tsSwitchMatches
			// 
			this.tsSwitchMatches.Name = "tsSwitchMatches";
			this.tsSwitchMatches.Size = new System.Drawing.Size(210, 22);
			this.tsSwitchMatches.Text = "Switch Matches";
			this.tsSwitchMatches.Click += new System.EventHandler(this.tsSwitchMatches_Click);
			// 
			// traceAllToolStripMenuItem
			// 
			this.traceAllToolStripMenuItem.Name = "traceAllToolStripMenuItem";
			this.traceAllToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.traceAllToolStripMenuItem.Text = "Trace &All";
			this.traceAllToolStripMenuItem.Click += new System.EventHandler(this.traceAllAction);
			// 
			// traceCurrentToolStripMenuItem
			// 
			this.traceCurrentToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.traceCurrentToolStripMenuItem.MergeIndex = 1;
			this.traceCurrentToolStripMenuItem.Name = "traceCurrentToolStripMenuItem";
			this.traceCurrentToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.traceCurrentToolStripMenuItem.Text = "Trace &Selection";
			this.traceCurrentToolStripMenuItem.Click += new System.EventHandler(this.traceSelectionAction);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(207, 6);
			// 
			// autolinkToolStripMenuItem
			// 
			this.autolinkToolStripMenuItem.CheckOnClick = true;
			this.autolinkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuAutolink100,
			this.toolStripMenuAutolink90,
			this.toolStripMenuAutolink80,
			this.toolStripMenuAutolink70,
			this.toolStripMenuAutolink60,
			this.toolStripMenuAutolink50,
			this.toolStripMenuAutolink40,
			this.toolStripMenuAutolink30,
			this.toolStripMenuAutolink20,
			this.toolStripMenuAutolink10});
			this.autolinkToolStripMenuItem.Name = "autolinkToolStripMenuItem";
			this.autolinkToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.autolinkToolStripMenuItem.Text = "Auto&link";
			// 
			// toolStripMenuAutolink100
			// 
			this.toolStripMenuAutolink100.CheckOnClick = true;
			this.toolStripMenuAutolink100.Name = "toolStripMenuAutolink100";
			this.toolStripMenuAutolink100.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink100.Text = "> 100%";
			this.toolStripMenuAutolink100.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink90
			// 
			this.toolStripMenuAutolink90.CheckOnClick = true;
			this.toolStripMenuAutolink90.Name = "toolStripMenuAutolink90";
			this.toolStripMenuAutolink90.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink90.Text = "> 90%";
			this.toolStripMenuAutolink90.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink80
			// 
			this.toolStripMenuAutolink80.CheckOnClick = true;
			this.toolStripMenuAutolink80.Name = "toolStripMenuAutolink80";
			this.toolStripMenuAutolink80.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink80.Text = "> 80%";
			this.toolStripMenuAutolink80.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink70
			// 
			this.toolStripMenuAutolink70.CheckOnClick = true;
			this.toolStripMenuAutolink70.Name = "toolStripMenuAutolink70";
			this.toolStripMenuAutolink70.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink70.Text = "> 70%";
			this.toolStripMenuAutolink70.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink60
			// 
			this.toolStripMenuAutolink60.CheckOnClick = true;
			this.toolStripMenuAutolink60.Name = "toolStripMenuAutolink60";
			this.toolStripMenuAutolink60.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink60.Text = "> 60%";
			this.toolStripMenuAutolink60.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink50
			// 
			this.toolStripMenuAutolink50.CheckOnClick = true;
			this.toolStripMenuAutolink50.Name = "toolStripMenuAutolink50";
			this.toolStripMenuAutolink50.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink50.Text = "> 50%";
			this.toolStripMenuAutolink50.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink40
			// 
			this.toolStripMenuAutolink40.CheckOnClick = true;
			this.toolStripMenuAutolink40.Name = "toolStripMenuAutolink40";
			this.toolStripMenuAutolink40.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink40.Text = "> 40%";
			this.toolStripMenuAutolink40.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink30
			// 
			this.toolStripMenuAutolink30.CheckOnClick = true;
			this.toolStripMenuAutolink30.Name = "toolStripMenuAutolink30";
			this.toolStripMenuAutolink30.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink30.Text = "> 30%";
			this.toolStripMenuAutolink30.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink20
			// 
			this.toolStripMenuAutolink20.CheckOnClick = true;
			this.toolStripMenuAutolink20.Name = "toolStripMenuAutolink20";
			this.toolStripMenuAutolink20.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink20.Text = "> 20%";
			this.toolStripMenuAutolink20.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripMenuAutolink10
			// 
			this.toolStripMenuAutolink10.CheckOnClick = true;
			this.toolStripMenuAutolink10.Name = "toolStripMenuAutolink10";
			this.toolStripMenuAutolink10.Size = new System.Drawing.Size(113, 22);
			this.toolStripMenuAutolink10.Text = "> 10%";
			this.toolStripMenuAutolink10.Click += new System.EventHandler(this.toolStripMenuAutolink_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(207, 6);
			// 
			// showXMLToolStripMenuItem
			// 
			this.showXMLToolStripMenuItem.Name = "showXMLToolStripMenuItem";
			this.showXMLToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.showXMLToolStripMenuItem.Text = "Show &XML";
			this.showXMLToolStripMenuItem.Click += new System.EventHandler(this.showXMLAction);
			// 
			// generateReportsToolStripMenuItem
			// 
			this.generateReportsToolStripMenuItem.Name = "generateReportsToolStripMenuItem";
			this.generateReportsToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.generateReportsToolStripMenuItem.Text = "Generate &Reports";
			this.generateReportsToolStripMenuItem.Click += new System.EventHandler(this.generateReportsToolStripMenuItem_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.saveToolStripButton,
			this.toolStripSeparator1,
			this.printToolStripButton,
			this.printPreviewToolStripButton});
			this.toolStrip.Location = new System.Drawing.Point(0, 24);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(684, 25);
			this.toolStrip.TabIndex = 2;
			this.toolStrip.Text = "ToolStrip";
			// 
			// saveToolStripButton
			// 
			this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
			this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.saveToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.saveToolStripButton.MergeIndex = 3;
			this.saveToolStripButton.Name = "saveToolStripButton";
			this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.saveToolStripButton.Text = "Save";
			this.saveToolStripButton.Click += new System.EventHandler(this.saveAction);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator1.MergeIndex = 4;
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// printToolStripButton
			// 
			this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
			this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.printToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.printToolStripButton.MergeIndex = 5;
			this.printToolStripButton.Name = "printToolStripButton";
			this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.printToolStripButton.Text = "Print";
			this.printToolStripButton.Click += new System.EventHandler(this.printAction);
			// 
			// printPreviewToolStripButton
			// 
			this.printPreviewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printPreviewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripButton.Image")));
			this.printPreviewToolStripButton.ImageTransparentColor = System.Drawing.Color.Black;
			this.printPreviewToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.printPreviewToolStripButton.MergeIndex = 6;
			this.printPreviewToolStripButton.Name = "printPreviewToolStripButton";
			this.printPreviewToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.printPreviewToolStripButton.Text = "Print Preview";
			this.printPreviewToolStripButton.Click += new System.EventHandler(this.printPreviewAction);
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.Location = new System.Drawing.Point(0, 49);
			this.splitContainer3.Name = "splitContainer3";
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.reqPaneHigh);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.reqPaneLow);
			this.splitContainer3.Size = new System.Drawing.Size(684, 453);
			this.splitContainer3.SplitterDistance = 320;
			this.splitContainer3.TabIndex = 11;
			// 
			// reqPaneHigh
			// 
			this.reqPaneHigh.ColumnCount = 1;
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.DescriptionColumnName = "HighLevelDescription";
			this.reqPaneHigh.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reqPaneHigh.IDColumnName = "HighLevelID";
			this.reqPaneHigh.Location = new System.Drawing.Point(0, 0);
			this.reqPaneHigh.Name = "reqPaneHigh";
			this.reqPaneHigh.Project = null;
			this.reqPaneHigh.RowCount = 2;
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 125F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneHigh.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 125F));
			this.reqPaneHigh.Size = new System.Drawing.Size(320, 453);
			this.reqPaneHigh.TabIndex = 3;
			this.reqPaneHigh.Title = "High Level Document Elements";
			// 
			// reqPaneLow
			// 
			this.reqPaneLow.ColumnCount = 1;
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.DescriptionColumnName = "Description";
			this.reqPaneLow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reqPaneLow.FilterByHighLevelDocument = null;
			this.reqPaneLow.IDColumnName = "LowLevelID";
			this.reqPaneLow.Location = new System.Drawing.Point(0, 0);
			this.reqPaneLow.Name = "reqPaneLow";
			this.reqPaneLow.Project = null;
			this.reqPaneLow.RowCount = 2;
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.reqPaneLow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 125F));
			this.reqPaneLow.Size = new System.Drawing.Size(360, 453);
			this.reqPaneLow.TabIndex = 3;
			this.reqPaneLow.Title = "Low Level Document Elements";
			// 
			// RetroProjectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(684, 502);
			this.Controls.Add(this.splitContainer3);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "RetroProjectForm";
			this.Text = "Project";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripMenuItem actionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem traceAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem showXMLToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem generateReportsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton saveToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton printToolStripButton;
		private System.Windows.Forms.ToolStripButton printPreviewToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem editMenu;
		private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem traceCurrentToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private RequirementsPaneHigh reqPaneHigh;
		private RequirementsPaneLow reqPaneLow;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem autolinkToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink100;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink90;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink80;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink70;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink60;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink50;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink40;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink30;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink20;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutolink10;
		private System.Windows.Forms.ToolStripMenuItem includeNumbersMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tsSwitchMatches;
	}
}
