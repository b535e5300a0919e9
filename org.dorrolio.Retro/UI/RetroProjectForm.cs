using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.Retro.UI;
using System.Drawing.Printing;

namespace org.dorrolio.Retro.UI
{
	public partial class RetroProjectForm : Form
	{
		public RetroProjectForm(RetroDocument project)
		{
			InitializeComponent();
			this.menuStrip1.Visible = false;
			this.toolStrip.Visible = false;
			this.Project = project;
			// A null collection traces every item, so the panes open with scored candidate links.
			this.Project.TraceItems(null);
        }

		private RetroDocument _project;
		public RetroDocument Project
		{
			get { return _project; }
			set
			{
				_project = value;
				// A null project gives an empty window title.
				this.Text = _project != null ? _project.Name : string.Empty;
				reqPaneHigh.Project = value;
				reqPaneLow.Project = value;
			}
		}

		// These RetroProjectForms will be used as MDI Children.  We want them
		// to be merged with the menus of the MDI Parent (our App UI).
		// Form.cs gives us the opportunity to handle things when form is "closed"
		// and when it is "shown".  
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// The handler is attached when the form becomes visible. It is then run once, so the
			// low pane matches the current high-level selection.
			if (this.Visible)
			{
				reqPaneHigh.Requirements.SelectionChanged += new EventHandler(Requirements_SelectionChanged);
				Requirements_SelectionChanged(reqPaneHigh.Requirements, new EventArgs());
			}
		}

		void Requirements_SelectionChanged(object sender, EventArgs e)
		{
			// Mono's grid raises this while the window is disposed, when the low pane is gone.
			if (this.Disposing)
				return;
			DataGridView dgv = sender as DataGridView;
			// The filter is cleared first, so with no visible selected row the low pane shows
			// everything.
			reqPaneLow.FilterByHighLevelDocument = null;

			if (dgv != null && dgv.SelectedRows.Count > 0 && dgv.SelectedRows[0].Visible)
			{
				DocumentCollection docs = new DocumentCollection();
				docs.Add(dgv.SelectedRows[0].DataBoundItem as IDocument);
                if (Project != null)
                {
					// Only the selected high item is retraced before the low pane is filtered to
					// it.
					Project.TraceItems(docs);
                }
				reqPaneLow.FilterByHighLevelDocument = (dgv.SelectedRows[0].DataBoundItem as IDocument);
            }
        }

		void saveAction(object sender, EventArgs e)
		{
			SerializerClassicRetroFileFormat sz = Project.Serializer as SerializerClassicRetroFileFormat;
			// When there is no file on disk yet, Save falls through to Save As so the user picks a
			// location.
			if (File.Exists(sz.ProjectFileName))
			{
				Cursor.Current = Cursors.WaitCursor;
				sz.saveDocument(Project);
				(this.MdiParent as RetroApplication).AddRecentlyUsed(sz.ProjectFileName);
				Cursor.Current = Cursors.Default;
				// The status names the folder that holds the project file, not the file itself.
				this.GetRetro().SetStatus("Project " + Path.GetFileName(Path.GetDirectoryName(sz.ProjectFileName)) + " saved");
			}
			else
				saveAsAction(sender, e);
		}

		void saveAsAction(object sender, EventArgs e)
		{
			SerializerClassicRetroFileFormat sz = Project.Serializer as SerializerClassicRetroFileFormat;
			SaveFileDialog dlgFile = new SaveFileDialog();
			dlgFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			dlgFile.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
			if (dlgFile.ShowDialog(this) == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				// The chosen path is stored on the serializer, so later plain saves write to the
				// same file.
				sz.ProjectFileName = dlgFile.FileName;
				sz.saveDocument(Project);
				(this.MdiParent as RetroApplication).AddRecentlyUsed(sz.ProjectFileName);
				Cursor.Current = Cursors.Default;
				this.GetRetro().SetStatus("Project " + Path.GetFileName(Path.GetDirectoryName(sz.ProjectFileName)) + " saved");
			}
		}

		void traceAllAction(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			Project.TraceItems(null);
			Cursor.Current = Cursors.Default;
			this.GetRetro().SetStatus("Trace Complete");
			// After a full trace, the low pane is refiltered to the row holding the current cell.
			if (reqPaneHigh.Requirements.CurrentCell != null)
			{
				reqPaneLow.FilterByHighLevelDocument = reqPaneHigh.Requirements.Rows[reqPaneHigh.Requirements.CurrentCell.RowIndex].DataBoundItem as IDocument;
			}
		}

		void traceSelectionAction(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			IDocumentCollection docs = new DocumentCollection();
			foreach (DataGridViewRow row in reqPaneHigh.Requirements.SelectedRows)
			{
				// Every selected high row is traced as one batch.
				docs.Add(row.DataBoundItem as IDocument);
			}
			Project.TraceItems(docs);
			Cursor.Current = Cursors.Default;
			this.GetRetro().SetStatus("Trace Complete");
			if (reqPaneHigh.Requirements.CurrentCell != null)
			{
				reqPaneLow.FilterByHighLevelDocument = reqPaneHigh.Requirements.Rows[reqPaneHigh.Requirements.CurrentCell.RowIndex].DataBoundItem as IDocument;
			}
		}

		void showXMLAction(object sender, EventArgs e)
		{
			StringWriter sw = new StringWriter();
			Project.Serializer.WriteRequirementsXMLTo(Project.HighLevelRequirements, sw);
			ShowTextDialog frm = new ShowTextDialog();
			frm.Text = "ShowXMLDialog";
			frm.Show(sw.ToString());
		}

		private void generateReportsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ReportDialog dlg = new ReportDialog(Project);
			dlg.ShowDialog();
		}

		protected RetroApplication GetRetro()
		{
			return this.MdiParent as RetroApplication;
		}

		protected PageSetupDialog dlgPageSetup;
		protected RetroPrintDocument _printDoc;

		public RetroPrintDocument PrintDoc
		{
			get { return _printDoc; }
			set { _printDoc = value; }
		}

		private void initializePrinting()
		{
			// Printing setup runs once, and the same print document and page setup dialog are
			// reused afterwards.
			if (PrintDoc == null)
			{
				PrintDoc = new RetroPrintDocument();
				PrintDoc.Project = this.Project;
				PrintDoc.DefaultPageSettings.Landscape = true;
				dlgPageSetup = new PageSetupDialog();
				dlgPageSetup.Document = _printDoc;
				// Try to use tabloid size (too small can cause odd pagination).
				foreach (PaperSize ps in dlgPageSetup.PrinterSettings.PaperSizes)
				{
					// Tabloid is preferred and Legal is the fallback. If the printer offers
					// neither, its default paper size is kept.
					if (ps.Kind == PaperKind.Tabloid)
					{
						_printDoc.DefaultPageSettings.PaperSize = ps;
						break;
					}
				}
				if (_printDoc.DefaultPageSettings.PaperSize.Kind != PaperKind.Tabloid)
				{
					// Otherwise set to legal size
					foreach (PaperSize ps in dlgPageSetup.PrinterSettings.PaperSizes)
					{
						if (ps.Kind == PaperKind.Legal)
						{
							_printDoc.DefaultPageSettings.PaperSize = ps;
							break;
						}
					}
				}
			}
		}

		void printAction(object sender, EventArgs e)
		{
			try
			{
				initializePrinting();
				// Mono's preview leaves its own controller on the document, so Print starts again
				// from a standard one.
				this.PrintDoc.PrintController = new StandardPrintController();
				PrintDialog dlg = new PrintDialog();
				dlg.Document = this.PrintDoc;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					dlg.Document.Print();
				}
			}
			catch (InvalidPrinterException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		void printPreviewAction(object sender, EventArgs e)
		{
			try
			{
				initializePrinting();
				// Mono's preview keeps a controller that Print left on the document and prints to
				// the printer, so it is handed a standard one to replace with its own.
				this.PrintDoc.PrintController = new StandardPrintController();
				PrintPreviewDialog dlg = new PrintPreviewDialog();
				dlg.Document = this.PrintDoc;
				// The preview joins the MDI parent, so it opens as a sibling window.
				dlg.MdiParent = this.MdiParent;
				dlg.Show();
			}
			catch (InvalidPrinterException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			initializePrinting();
			dlgPageSetup.ShowDialog(this.MdiParent);
		}
		
		public ToolStrip ToolStrip
		{
			get { return this.toolStrip; }
		}

		void undoAction(object sender, EventArgs e)
		{

		}

		void redoAction(object sender, EventArgs e)
		{

		}

		void closeAction(object sender, EventArgs e)
		{
			if (MessageBox.Show("Are you sure?  Closing projects will cause any unsaved work to be lost", 
				"Close Confirmation",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning) == DialogResult.Yes)
				this.Close();
		}

		void selectAllAction(object sender, EventArgs e)
		{
			// Mono's SelectAll selects nothing on every other call in text loaded as RTF, and its
			// Select selects nothing after a click into text selected before, unless the selection
			// is emptied first.
			if (reqPaneHigh.Descriptions.Focused)
			{
				reqPaneHigh.Descriptions.Select(0, 0);
				reqPaneHigh.Descriptions.Select(0, reqPaneHigh.Descriptions.TextLength);
			}
			else if (reqPaneLow.Descriptions.Focused)
			{
				reqPaneLow.Descriptions.Select(0, 0);
				reqPaneLow.Descriptions.Select(0, reqPaneLow.Descriptions.TextLength);
			}
			else if (reqPaneHigh.Requirements.Focused)
				reqPaneHigh.Requirements.SelectAll();
			else if (reqPaneLow.Requirements.Focused)
				reqPaneLow.Requirements.SelectAll();
		}
		
		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataObject data = new DataObject();
			if (reqPaneHigh.Descriptions.Focused)
			{
				// The selection is placed on the clipboard as both plain text and RTF, so the
				// target application can choose the format.
				data.SetData(DataFormats.Text, true, reqPaneHigh.Descriptions.SelectedText);
				data.SetData(DataFormats.Rtf, true, reqPaneHigh.Descriptions.SelectedRtf);
				Clipboard.SetDataObject(data);
			}
			else if (reqPaneLow.Descriptions.Focused)
			{
				data.SetData(DataFormats.Text, true, reqPaneLow.Descriptions.SelectedText);
				data.SetData(DataFormats.Rtf, true, reqPaneLow.Descriptions.SelectedRtf);
				Clipboard.SetDataObject(data);
			}
			else if (reqPaneHigh.Requirements.Focused)
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataGridViewRow row in reqPaneHigh.Requirements.SelectedRows)
				{
					// From a grid, only the first cell of each selected row is copied, one per
					// line as plain text.
					sb.AppendLine(row.Cells[0].Value.ToString());
				}

				Clipboard.SetText(sb.ToString(), TextDataFormat.Text);
			}
			else if (reqPaneLow.Requirements.Focused)
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataGridViewRow row in reqPaneLow.Requirements.SelectedRows)
				{
					sb.AppendLine(row.Cells[0].Value.ToString());
				}

				Clipboard.SetText(sb.ToString(), TextDataFormat.Text);
			}
		}

		private float autoLinkPercent = 1.0f;
		public float AutoLinkPercent
		{
			get { return autoLinkPercent; }
			// The threshold is a fraction from 0 to 1. Only "Default" and "AutoLink" statuses are
			// flipped, so any other status is left alone. For example, at 0.7 a weight of 0.75
			// becomes AutoLink, and an AutoLink with weight 0.65 goes back to Default.
			set
			{
				autoLinkPercent = value;
				foreach (IDocument doc in Project.HighLevelRequirements)
				{
					foreach (ICandidateLink iCandidateLink in doc.CandidateLinks)
					{
						if (iCandidateLink.Weight >= autoLinkPercent && iCandidateLink.LinkStatus == "Default")
							iCandidateLink.LinkStatus = "AutoLink";
						else if (iCandidateLink.Weight < autoLinkPercent && iCandidateLink.LinkStatus == "AutoLink")
							iCandidateLink.LinkStatus = "Default";
					}
				}
				// The panes redraw so they show the changed statuses; the low pane is bound again,
				// as Mono's grid keeps the values it has read.
				this.Refresh();
				reqPaneLow.FilterByHighLevelDocument = reqPaneLow.FilterByHighLevelDocument;

			}
		}


		private void toolStripMenuAutolink_Click(object sender, EventArgs e)
		{
			foreach (ToolStripMenuItem item in new ToolStripMenuItem[] { 
				toolStripMenuAutolink100,
				toolStripMenuAutolink90,
				toolStripMenuAutolink80,
				toolStripMenuAutolink70,
				toolStripMenuAutolink60,
				toolStripMenuAutolink50,
				toolStripMenuAutolink40,
				toolStripMenuAutolink30,
				toolStripMenuAutolink20,
				toolStripMenuAutolink10
			})
			{
				// CheckOnClick has already toggled the clicked item before Click runs, so
				// item.Checked is its new state. Every other item is unchecked, which keeps at
				// most one threshold active.
				if (item != sender as ToolStripMenuItem)
					item.Checked = false;
				else if (item.Checked)
					AutoLinkPercent = float.Parse(item.Text.Replace("> ", string.Empty).Replace("%", string.Empty)) / 100.0f;
				else
					AutoLinkPercent = 1.0f;
			}
		}

		private void includeNumbersMenuItem_Click(object sender, EventArgs e)
		{
			// This item has no CheckOnClick, so the check mark is toggled here.
			this.includeNumbersMenuItem.Checked = !this.includeNumbersMenuItem.Checked;
			double val;
			foreach (IDocument doc in Project.HighLevelRequirements)
			{
				foreach (IDocumentTerm term in doc.Keywords)
				{
					// Only keyword terms that parse as a number are enabled or disabled. Other
					// terms keep their current Enabled state on both levels.
					if (double.TryParse(term.Term.Text, out val))
						term.Enabled = this.includeNumbersMenuItem.Checked;
				}
			}
			foreach (IDocument doc in Project.LowLevelRequirements)
			{
				foreach (IDocumentTerm term in doc.Keywords)
				{
					if (double.TryParse(term.Term.Text, out val))
						term.Enabled = this.includeNumbersMenuItem.Checked;
				}
			}
		}

		/// <summary>
		/// Swaps the high and low levels. The last high row, if any, is selected and the form is refreshed
		/// before the document is detached. Setting Project to null unbinds both panes while the
		/// collections are rebuilt.
		/// </summary>
		private void tsSwitchMatches_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (reqPaneHigh.Requirements.Rows.Count > 0)
				reqPaneHigh.Requirements.CurrentCell = reqPaneHigh.Requirements.Rows[reqPaneHigh.Requirements.Rows.Count - 1].Cells[0];
			this.Refresh();

			RetroDocument newDoc = Project;
			Project = null;
			// The list keeps its grid position while unbound, and Mono's grid fails to bind again to the
			// refilled list when that position lies past its end, so it goes back to the first item.
			reqPaneHigh.Requirements.BindingContext[newDoc.HighLevelRequirements].Position = 0;

			// The items are copied into arrays before Clear, because the loops below still need
			// them after the collections are emptied.
			IDocument[] newHighs = new IDocument[newDoc.HighLevelRequirements.Count];
			newDoc.HighLevelRequirements.CopyTo(newHighs, 0);
			newDoc.HighLevelRequirements.Clear();
			IDocument[] newLows = new IDocument[newDoc.LowLevelRequirements.Count];
			newDoc.LowLevelRequirements.CopyTo(newLows, 0);
			newDoc.LowLevelRequirements.Clear();

			foreach (IDocument doc in newLows)
			{
				// The old low-level items become the new high level, so their link lists start
				// empty. Only links moved in below end up there.
				doc.CandidateLinks.Clear();
			}
			foreach (IDocument doc in newHighs)
			{
				foreach (ICandidateLink candidateLink in doc.CandidateLinks)
				{
					// Only links whose status is not "Default" (user or auto-link decisions)
					// survive the swap. Each one has its ends reversed and is attached to its new
					// high-level owner. Default links are dropped with the old high-level lists.
					if (candidateLink.LinkStatus != "Default")
					{
						//This is done to switch the link owner to the low level.  The user has expressed an opinion
						//on the particular link, hence it is being moved.  Trace should have no impact on choice,
						//but the link is still there.
						IDocument tmp = candidateLink.HighLevelDoc;
						candidateLink.HighLevelDoc = candidateLink.LowLevelDoc;
						candidateLink.LowLevelDoc = tmp;
						// The Contains check stops a link being added twice if the new owner
						// already holds it.
						if (!candidateLink.HighLevelDoc.CandidateLinks.Contains(candidateLink))
							candidateLink.HighLevelDoc.CandidateLinks.Add(candidateLink);
					}
				}
				doc.CandidateLinks.Clear();
			}
			newDoc.HighLevelRequirements.AddRange(newLows);
			newDoc.LowLevelRequirements.AddRange(newHighs);
			
			// Reassigning Project rebinds both panes to the swapped collections. Selecting row 0
			// afterwards makes the low pane filter against a valid high item.
			Project = newDoc;

			if (reqPaneHigh.Requirements.Rows.Count > 0)
				reqPaneHigh.Requirements.CurrentCell = reqPaneHigh.Requirements.Rows[0].Cells[0];

			Cursor.Current = Cursors.Default;
		}
	}
}
