using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using org.dorrolio.Retro.Properties;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Basic.VocabularyFilters;

namespace org.dorrolio.Retro.UI
{
	/// <summary>
	/// The MDI main window. Each project window's menus merge into this menu strip by themselves,
	/// after the first three items of the File menu, and the active project window's tool strip is
	/// merged into this tool strip.
	/// </summary>
	public class RetroApplication : Form
	{
		private MenuStrip menuStrip;
		private ToolStripMenuItem fileMenu;
		private ToolStripMenuItem recentMenu;
		private ToolStripMenuItem windowMenu;
		private ToolStrip toolStrip;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		private ToolStrip mergedToolStrip;

		public RetroApplication()
		{
			InitializeComponent();
			ShowRecentlyOpened();
		}

		private void InitializeComponent()
		{
			this.menuStrip = new MenuStrip();
			this.fileMenu = new ToolStripMenuItem("&File");
			this.recentMenu = new ToolStripMenuItem("&Recent Projects");
			this.windowMenu = new ToolStripMenuItem("&Window");
			this.toolStrip = new ToolStrip();
			this.statusStrip = new StatusStrip();
			this.statusLabel = new ToolStripStatusLabel();
			// 
			// fileMenu
			// 
			this.fileMenu.DropDownItems.Add("&New Project", null, new EventHandler(this.newProjectAction));
			this.fileMenu.DropDownItems.Add("&Open Project", null, new EventHandler(this.openProjectAction));
			this.fileMenu.DropDownItems.Add(this.recentMenu);
			this.fileMenu.DropDownItems.Add(new ToolStripSeparator());
			this.fileMenu.DropDownItems.Add("E&xit", null, new EventHandler(this.exitAction));
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenu, this.windowMenu });
			this.menuStrip.MdiWindowListItem = this.windowMenu;
			// 
			// toolStrip
			// 
			this.toolStrip.Items.Add("New Project", null, new EventHandler(this.newProjectAction));
			this.toolStrip.Items.Add("Open Project", null, new EventHandler(this.openProjectAction));
			this.toolStrip.Items.Add(new ToolStripSeparator());
			// 
			// statusStrip
			// 
			this.statusStrip.Items.Add(this.statusLabel);
			// 
			// RetroApplication
			// 
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.menuStrip);
			this.Controls.Add(this.statusStrip);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip;
			this.Text = "Retro";
			this.MdiChildActivate += new EventHandler(this.RetroApplication_MdiChildActivate);
		}

		public void SetStatus(string status)
		{
			statusLabel.Text = status;
		}

		/// <summary>
		/// Puts the path first in the recently opened projects, without repeats, and saves it.
		/// </summary>
		public void AddRecentlyUsed(string fileName)
		{
			if (Settings.Default.RecentlyOpened == null)
				Settings.Default.RecentlyOpened = new StringCollection();
			Settings.Default.RecentlyOpened.Remove(fileName);
			Settings.Default.RecentlyOpened.Insert(0, fileName);
			Settings.Default.Save();
			ShowRecentlyOpened();
		}

		private void ShowRecentlyOpened()
		{
			recentMenu.DropDownItems.Clear();
			if (Settings.Default.RecentlyOpened != null)
			{
				foreach (string fileName in Settings.Default.RecentlyOpened)
				{
					ToolStripItem item = recentMenu.DropDownItems.Add(fileName, null, new EventHandler(this.recentProjectAction));
					item.Tag = fileName;
				}
			}
			recentMenu.Enabled = recentMenu.DropDownItems.Count > 0;
		}

		/// <summary>
		/// Builds a project with the basic plug-ins; the serializer loads it.
		/// </summary>
		private RetroDocument CreateProject(SerializerClassicRetroFileFormat serializer)
		{
			RetroDocument project = new RetroDocument();
			// The factory comes first, because setting it creates the collections.
			project.DataFactory = new DataFactory();
			project.Serializer = serializer;
			project.Stemmer = new VocabularyStemmerPorter();
			project.Analyzer = new DocumentAnalyzerBasic();
			project.VocabularyFilters.Add(new VocabularyFilterRemoveStopWords());
			project.WeightMethod = PluginList<ITermWeightCalculator>.GetPlugins().FindID(1);
			project.RankingMethod = PluginList<ICandidateLinkRankCalculator>.GetPlugins().FindID(1);
			project.DocNormalizer = new DocumentNormalizerSquareNorm();
			project.FeedbackMethod = new FeedbackCalculatorStandardRochio();
			return project;
		}

		private void ShowProject(RetroDocument project)
		{
			RetroProjectForm form = new RetroProjectForm(project);
			form.MdiParent = this;
			form.Size = Settings.Default.ProjectSize;
			form.WindowState = Settings.Default.ProjectWindowState;
			form.FormClosing += new FormClosingEventHandler(this.projectForm_FormClosing);
			form.FormClosed += new FormClosedEventHandler(this.projectForm_FormClosed);
			form.EnabledChanged += new EventHandler(this.projectForm_EnabledChanged);
			form.Show();
		}

		public void NewProject(string highFolder, string lowFolder, string stopWordFile)
		{
			SerializerClassicRetroFileFormat serializer = new SerializerClassicRetroFileFormat(highFolder, lowFolder, stopWordFile);
			RetroDocument project = CreateProject(serializer);
			Cursor.Current = Cursors.WaitCursor;
			serializer.loadDocument(project);
			ShowProject(project);
			Cursor.Current = Cursors.Default;
		}

		public void OpenProject(string fileName)
		{
			SerializerClassicRetroFileFormat serializer = new SerializerClassicRetroFileFormat();
			RetroDocument project = CreateProject(serializer);
			Cursor.Current = Cursors.WaitCursor;
			serializer.LoadFromFile(fileName, project);
			ShowProject(project);
			Cursor.Current = Cursors.Default;
			AddRecentlyUsed(fileName);
		}

		void newProjectAction(object sender, EventArgs e)
		{
			FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
			dlgFolder.Description = "High level document elements";
			if (dlgFolder.ShowDialog(this) != DialogResult.OK)
				return;
			string highFolder = dlgFolder.SelectedPath;
			dlgFolder.Description = "Low level document elements";
			if (dlgFolder.ShowDialog(this) != DialogResult.OK)
				return;
			string lowFolder = dlgFolder.SelectedPath;
			// The stop-word file is optional: Cancel goes on without one.
			OpenFileDialog dlgFile = new OpenFileDialog();
			dlgFile.Title = "Stop words (optional)";
			NewProject(highFolder, lowFolder, dlgFile.ShowDialog(this) == DialogResult.OK ? dlgFile.FileName : null);
		}

		void openProjectAction(object sender, EventArgs e)
		{
			OpenFileDialog dlgFile = new OpenFileDialog();
			dlgFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			dlgFile.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
			if (dlgFile.ShowDialog(this) == DialogResult.OK)
				OpenProject(dlgFile.FileName);
		}

		void recentProjectAction(object sender, EventArgs e)
		{
			OpenProject((string)((ToolStripItem)sender).Tag);
		}

		void exitAction(object sender, EventArgs e)
		{
			this.Close();
		}

		void projectForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Form form = sender as Form;
			Settings.Default.ProjectWindowState = form.WindowState;
			// A maximized or minimized window keeps the size it had before.
			if (form.WindowState == FormWindowState.Normal)
				Settings.Default.ProjectSize = form.Size;
			Settings.Default.Save();
		}

		void projectForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Mono raises no MdiChildActivate for the window left active.
			MergeToolStrip(this.ActiveMdiChild != sender ? this.ActiveMdiChild as RetroProjectForm : null);
		}

		void projectForm_EnabledChanged(object sender, EventArgs e)
		{
			// Mono disables the project windows while a dialog is shown and gives the focus back to
			// none of them, so the controls of the active one report none until it is activated.
			if (((Form)sender).Enabled && sender == this.ActiveMdiChild)
				this.ActiveMdiChild.Activate();
		}

		void RetroApplication_MdiChildActivate(object sender, EventArgs e)
		{
			MergeToolStrip(this.ActiveMdiChild as RetroProjectForm);
		}

		private void MergeToolStrip(RetroProjectForm form)
		{
			// Only a strip that was merged can be reverted.
			if (mergedToolStrip != null)
				ToolStripManager.RevertMerge(toolStrip, mergedToolStrip);
			mergedToolStrip = null;
			if (form != null)
			{
				ToolStripManager.Merge(form.ToolStrip, toolStrip);
				mergedToolStrip = form.ToolStrip;
			}
		}
	}
}
