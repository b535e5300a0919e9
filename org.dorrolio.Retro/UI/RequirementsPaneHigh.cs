/*
 * Shows the project's high-level requirements in the inherited Requirements grid, with ID, status,
 * hidden description and keyword-button columns, and writes user actions to ActionLogger. Setting
 * Project rebinds the grid to the project's HighLevelRequirements list. A click on a Keywords
 * button opens a modal KeywordDialog on that row's keywords and, after it closes, logs each term
 * that was added or whose enabled flag changed. A click on a combo-box cell opens its drop-down at
 * once, and the status editor then logs each new status for the selected rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;
using static org.dorrolio.RetroToolkit.RetroDocument;

namespace org.dorrolio.Retro.UI
{
    public class RequirementsPaneHigh : RequirementsPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DataGridViewTextBoxColumn colHighLevelID;
        private DataGridViewComboBoxColumn colHighLevelStatus;
        private DataGridViewTextBoxColumn colHighLevelDescription;
        private DataGridViewButtonColumn colKeywords;
        public override RetroDocument Project
        {
            get
            {
                return base.Project;
            }
            set
            {
                base.Project = value;

                // Remove the cell focus, so it doesn't disappear when the row is filtered out
                this.Requirements.CurrentCell = null;

                // A null project leaves the grid unbound and empty.
                if (value != null)
                    this.Requirements.DataSource = value.HighLevelRequirements;
                else
                    this.Requirements.DataSource = null;
            }
        }
        #region Handling the buttons

        /// <summary>
        /// Constructor
        /// </summary>
        public RequirementsPaneHigh()
        {
            InitializeComponent();
        }
      
        #endregion



        /// <summary>
        /// Handles the display of keywords, and changing the state of the link drop-down box menus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Requirements_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only cells of data rows are handled here. Header clicks are not logged in this pane.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // If we are dealing with the Keywords column
                if (Requirements.Columns[e.ColumnIndex] == this.colKeywords)
                {
                    //  Retrieve the document that this row represents
                    Document doc = Requirements.Rows[e.RowIndex].DataBoundItem as Document;

                    // Create the dialog and populate it with the appropriate keywords
                    KeywordDialog dialog = new KeywordDialog();
                    // Holds each term's enabled flag, keyed by term text, as it was before the
                    // dialog opened. On duplicate texts, the first term's flag is kept.
                    Dictionary<string, bool> enabledKeywords = new Dictionary<string, bool>();
                    dialog.Project = this.Project;
                   
                    // When the document has no keywords, the dialog gets no model and nothing is
                    // logged afterwards.
                    if (doc.Keywords != null)
                    {
                        dialog.DocumentModel = doc.Keywords;
                        
                        foreach (IDocumentTerm term in doc.Keywords)
                            if (!enabledKeywords.ContainsKey(term.Term.Text))
                                enabledKeywords.Add(term.Term.Text, term.Enabled);
                    }
                    

                    // ShowDialog blocks until the dialog closes, so the comparison below sees the
                    // user's final choices.
                    dialog.ShowDialog();

                    if (doc.Keywords != null)
                        foreach (IDocumentTerm term in dialog.DocumentModel)
                        {
                            // For example, a snapshot of {a: true} and a dialog that ends with a
                            // unchecked and b new logs "'a' unchecked" and "'b' added". Terms
                            // removed in the dialog produce no log line.
                            if (!enabledKeywords.ContainsKey(term.Term.Text))
                                ActionLogger.Write((Requirements.Rows[e.RowIndex].DataBoundItem as Document).ID + ",Keyword: '" + term.Term.Text + "' added");
                            else
                            {
                                // A known term is logged only when its flag now differs from the
                                // snapshot.
                                if (term.Enabled.Equals(enabledKeywords[term.Term.Text]).Equals(false))
                                {
                                    if (term.Enabled.Equals(false) == true)
                                        ActionLogger.Write((Requirements.Rows[e.RowIndex].DataBoundItem as Document).ID + ",Keyword: '" + term.Term.Text + "' unchecked");
                                    else if (term.Enabled.Equals(true) == true)
                                        ActionLogger.Write((Requirements.Rows[e.RowIndex].DataBoundItem as Document).ID + ",Keyword: '" + term.Term.Text + "' checked");
                                }
                            }
                        }
                    // The dialog is released only after its model has been read for logging.
                    dialog.Dispose();
                }
                else if (Requirements[e.ColumnIndex, e.RowIndex].EditType != null && 
                         Requirements[e.ColumnIndex, e.RowIndex].EditType.Name.Equals("DataGridViewComboBoxEditingControl"))
                {
                    // Making the cell current and calling BeginEdit(true) creates its ComboBox
                    // editing control. Dropping that control down lets a single click open the
                    // list, rather than one click to select and another to edit.
                    DataGridViewComboBoxCell cell = Requirements[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxCell;
                    Requirements.CurrentCell = cell;
                    Requirements.BeginEdit(true);

                    ComboBox cb = Requirements.EditingControl as ComboBox;
                    cb.DroppedDown = true;
                }
            }
        }
      
        /// <summary>
        /// The grid reuses one editing control across cells and edits. Removing the handler before
        /// adding it keeps exactly one subscription, so each change is logged once.
        /// </summary>
        private void RequirementsHigh_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (Requirements.Columns[Requirements.CurrentCell.ColumnIndex] == this.colHighLevelStatus)
            {
                ComboBox cb = e.Control as ComboBox;
                cb.SelectedValueChanged -= new System.EventHandler(comboBox_SelectedValueChanged);
                cb.SelectedValueChanged += new System.EventHandler(comboBox_SelectedValueChanged);
            }
        }

        /// <summary>
        /// SelectedValueChanged also fires while the grid loads a value into the reused combo. The
        /// null check skips the case where no item is selected yet.
        /// </summary>
        private void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // While the reused combo holds no item yet, there is nothing to log.
            if (Requirements.Columns.Contains(IDColumnName) && ((ComboBox)sender).SelectedItem != null)
            {
                foreach (DataGridViewRow row in Requirements.SelectedRows)
                {
                    // Writes one line per selected row in the form "ID,Marked <status>", where the
                    // ID is read from the column named by IDColumnName.
                    ActionLogger.Write(row.Cells[IDColumnName].Value.ToString() + ",Marked " + ((ComboBox)sender).SelectedItem.ToString());
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colHighLevelID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHighLevelStatus = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colHighLevelDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKeywords = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Requirements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colHighLevelID, this.colHighLevelStatus, this.colHighLevelDescription, this.colKeywords });
            // 
            // colHighLevelID
            // 
            this.colHighLevelID.Name = "HighLevelID";
            this.colHighLevelID.DataPropertyName = "ID";
            this.colHighLevelID.HeaderText = "ID";
            this.colHighLevelID.ReadOnly = true;
            // 
            // colHighLevelStatus
            // 
            this.colHighLevelStatus.DataPropertyName = "Status";
            this.colHighLevelStatus.HeaderText = "Status";
            this.colHighLevelStatus.Items.AddRange(new object[] { "Satisfied", "Not Satisfied", "Partially Satisfied", "Postponed"});
            this.colHighLevelStatus.Name = "HighLevelStatus";
            this.colHighLevelStatus.Resizable = DataGridViewTriState.True;
            this.colHighLevelStatus.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // colHighLevelDescription
            // 
            this.colHighLevelDescription.DataPropertyName = "Description";
            this.colHighLevelDescription.HeaderText = "Description";
            this.colHighLevelDescription.Name = "HighLevelDescription";
            this.colHighLevelDescription.ReadOnly = true;
            this.colHighLevelDescription.Visible = false;
            // 
            // colKeywords
            // 
            this.colKeywords.HeaderText = "Keywords";
            this.colKeywords.Name = "Keywords";
            this.colKeywords.UseColumnTextForButtonValue = true;
            this.colKeywords.Text = "View";
            this.colKeywords.DefaultCellStyle.BackColor = Color.LightGray;
            this.colKeywords.Width = 55;
            
            this.Requirements.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.RequirementsHigh_EditingControlShowing);
            this.Requirements.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Requirements_CellMouseClick);

        }
        #endregion
    }
}
