using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;
using static org.dorrolio.RetroToolkit.RetroDocument;

namespace org.dorrolio.Retro.UI
{
    // added TO KEEP COLUMN SORTING BY INDEX
    class dgSorter : IComparer, IComparer<DataGridViewRow>
    {
        #region IComparer Members
        /// <summary>
        /// Orders rows by their current grid index, so a sort that uses this comparer keeps the
        /// existing row order instead of reordering by cell value.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            // A non-row argument becomes null here, and the null row then fails when its Index is
            // read.
            return Compare(x as DataGridViewRow, y as DataGridViewRow);
        }

        public int Compare(DataGridViewRow a, DataGridViewRow b)
        {
            if (a.Index < b.Index)
            {
                return -1;
            }
            else if (a.Index > b.Index)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// This visual component provides a panel for browsing and/or filtering a list of low-level requirements using keywords.
    /// This panel is activated when the Filter or Browse buttons are clicked..
    /// </summary>
    public class RequirementsPaneLow : RequirementsPane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// DataGridView filterDataGrid1
        /// </summary>
        private FilterDataGridView filterDataGrid1;

        /// <summary>
        /// The recommendation TabPage
        /// </summary>
        private TabPage tabRecommendation;
        private GroupBox groupBox3;
        private DataGridViewTextBoxColumn colLowLevelID;
        private DataGridViewTextBoxColumn colWeight;
        private DataGridViewTextBoxColumn colExternalStatus;
        private DataGridViewComboBoxColumn colLowLevelStatus;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewButtonColumn colKeywords;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colLowLevelID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLowLevelStatus = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExternalStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKeywords = new System.Windows.Forms.DataGridViewButtonColumn();
            
            this.Requirements.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.Requirements_CellFormatting);

            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tabRecommendation = new System.Windows.Forms.TabPage();
            this.filterDataGrid1 = new org.dorrolio.Retro.UI.FilterDataGridView();
            this.tabRecommendation.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Requirements
            // 
            this.Requirements.Columns.Add(this.colLowLevelID);
            this.Requirements.Columns.Add(this.colWeight);
            this.Requirements.Columns.Add(this.colExternalStatus);
            this.Requirements.Columns.Add(this.colLowLevelStatus);
            this.Requirements.Columns.Add(this.colDescription);
            this.Requirements.Columns.Add(this.colKeywords);
          
            // 
            // colLowLevelID
            // 
            this.colLowLevelID.Name = "LowLevelID";
            this.colLowLevelID.DataPropertyName = "ID";
            this.colLowLevelID.HeaderText = "ID";
            this.colLowLevelID.ReadOnly = true;
            // 
            // colLowLevelStatus
            // 
            this.colLowLevelStatus.DataPropertyName = "LinkStatus";
            this.colLowLevelStatus.HeaderText = "Status";
            this.colLowLevelStatus.Items.AddRange(new object[] {"Link", "Not A Link", "Default", "AutoLink"});
            this.colLowLevelStatus.Name = "LowLevelStatus";
            this.colLowLevelStatus.Resizable = DataGridViewTriState.True;
            this.colLowLevelStatus.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            //  COTS External Status
            // 
            this.colExternalStatus.DataPropertyName = "ExternalStatus";
            this.colExternalStatus.HeaderText = "ExternalStatus";
            this.colExternalStatus.Name = "ExternalStatus";
            this.colExternalStatus.Resizable = DataGridViewTriState.True;
            this.colExternalStatus.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // colWeight
            // 
            this.colWeight.Name = "Weight";
            this.colWeight.DataPropertyName = "Weight";
            this.colWeight.HeaderText = "Weight";
            this.colWeight.ReadOnly = true;
            this.colWeight.DefaultCellStyle.Format = "P";
            // 
            // colDescription
            // 
            this.colDescription.Name = "Description";
            this.colDescription.DataPropertyName = "Description";
            this.colDescription.HeaderText = "Description";
            this.colDescription.ReadOnly = true;
            this.colDescription.Visible = false;
            // 
            // colKeywords
            // 
            this.colKeywords.HeaderText = "Keywords";
            this.colKeywords.Name = "Keywords";
            this.colKeywords.UseColumnTextForButtonValue = true;
            this.colKeywords.Text = "View";
            this.colKeywords.DefaultCellStyle.BackColor = Color.LightGray;
            this.colKeywords.Width = 35;
            
            this.Requirements.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.RequirementsLow_EditingControlShowing);
            this.Requirements.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Requirements_CellMouseClick);

            // 
            // tabRecommendation
            // 
            this.tabRecommendation.Controls.Add(this.groupBox3);
            this.tabRecommendation.Location = new System.Drawing.Point(4, 4);
            this.tabRecommendation.Name = "tabLowLevelRecommendation";
            this.tabRecommendation.Padding = new System.Windows.Forms.Padding(3);
            this.tabRecommendation.Size = new System.Drawing.Size(461, 93);
            this.tabRecommendation.TabIndex = 2;
            this.tabRecommendation.Text = "By Recommendation";
            this.tabRecommendation.UseVisualStyleBackColor = true;
            
            this.groupBox3.Controls.Add(this.filterDataGrid1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(455, 87);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Filter Low Level Requirements";
                       
            // 
            // filterDataGrid1
            // 
            this.filterDataGrid1.FilterColumnName = "Weight";
            this.filterDataGrid1.Location = new System.Drawing.Point(3, 12);
            this.filterDataGrid1.Margin = new System.Windows.Forms.Padding(1);
            this.filterDataGrid1.Name = "filterDataGrid1";
            this.filterDataGrid1.Size = new System.Drawing.Size(200, 62);
            this.filterDataGrid1.TabIndex = 8;
            this.filterDataGrid1.TargetDataGrid = null;
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.tabRecommendation);
            this.tabFilters.Selected += new TabControlEventHandler(tabFilters_Selected);
            this.tabRecommendation.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// An IDocument (typically a high level requirement) that is being viewed. The RequirementsPane will show only low level requirenments related to this high level requirement.
        /// </summary>
        public IDocument FilterByHighLevelDocument 
        { 
            get
            {
                return _filterByHighLevelDocument;
            }
            set
            {
                _filterByHighLevelDocument = value;
                // Setting the document re-runs the tab handler against the tab already selected,
                // so the grid reloads for the new high-level requirement right away.
                this.tabFilters_Selected(tabFilters, new TabControlEventArgs(tabFilters.SelectedTab, tabFilters.SelectedIndex, TabControlAction.Selected));
            }
        }

        /// <summary>
        /// The property setter re-runs the tab handler, but writing this field directly skips that
        /// reload.
        /// </summary>
        public IDocument _filterByHighLevelDocument;

        /// <summary>
        /// Constructor
        /// </summary>
        public RequirementsPaneLow()
        {
            InitializeComponent();
            this.Requirements.RowStateChanged += new DataGridViewRowStateChangedEventHandler(Requirements_RowStateChanged);
            groupBox3.Visible = false;
        }

        /// <summary>
        /// Switches between (unfiltered) list and recommendation mode when the tab selection changes
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">Tab control e.TabPage should indicate whether "Browse" (tabAll) or "Filter" (tabRecommendation) mode</param>
        void tabFilters_Selected(object sender, TabControlEventArgs e)
        {
            // Ensure the requriement data set is the correct project, and that this panel is now visible
            if (e.Action != TabControlAction.Selected || this.Requirements == null || this.Project == null)
                return;

            // With no high-level requirement there are no candidates to show, so the grid is left
            // empty.
            if (FilterByHighLevelDocument == null)
            {
                Requirements.DataSource = null;
                return;
            }

            // The candidate links raise no ListChanged, so after a retrace that dropped some, the
            // grid's rows or its position for them can count past their end; Refresh brings both
            // back onto the list.
            CurrencyManager links = (CurrencyManager)this.Requirements.BindingContext[FilterByHighLevelDocument.CandidateLinks];
            if (links.Position >= links.Count || this.Requirements.Rows.Count != links.Count)
                links.Refresh();

            // sort the requirements according to the current grid settings (or default)
            System.Windows.Forms.DataGridViewColumn column = this.Requirements.SortedColumn ?? this.colWeight;
            // The sort is read before the data source is replaced, so the same column and
            // direction can be applied again to the new source. If the grid was never sorted,
            // Weight is the default column.
            SortOrder order = this.Requirements.SortOrder;

            // Grid sorting by column needs a bound list that supports sorting, so a source that is
            // not an IBindingList is left in its current order.
            if (column != null && Requirements.DataSource is IBindingList)
                this.Requirements.Sort(column, (order == SortOrder.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending);

            if (e.TabPage.Equals(this.tabRecommendation))
            {
                // Gives the filter row some height in recommendation mode.
                this.RowStyles[1].Height = 30;

                // An empty candidate list binds as null, so the grid shows no rows.
                this.Requirements.DataSource = (FilterByHighLevelDocument != null && FilterByHighLevelDocument.CandidateLinks.Count > 0) ? FilterByHighLevelDocument.CandidateLinks : null;
                
                this.colWeight.Visible = true;
                // Re-applies the weight filter to the rows that were just bound.
                this.filterDataGrid1.ApplyFilter();
            }
            else
            {
                // Browse mode lists every low-level requirement in a plain table. Weight has no
                // column in this table, so the Weight grid column is hidden below.
                DataTable table = new DataTable();
                table.Columns.Add("ID");
                table.Columns.Add("Description");
                table.Columns.Add("LinkStatus");

                ICandidateLink link = null;
                foreach (IDocument doc in Project.LowLevelRequirements)
                {
                    link = FilterByHighLevelDocument.CandidateLinks.FindByLowLevelID(doc.ID);

                    // A requirement with no stored candidate gets a temporary "Default" link with
                    // weight 0 just to fill the row. It is not added to CandidateLinks.
                    if (link == null)
                    {
                        link = new CandidateLink();
                        link.LowLevelDoc = doc;
                        link.HighLevelDoc = FilterByHighLevelDocument;
                        link.LinkStatus = "Default";
                        link.Weight = 0;
                    }

                    DataRow row = table.NewRow();
                    row["ID"] = link.ID;
                    row["Description"] = link.Description;
                    row["LinkStatus"] = link.LinkStatus;

                    table.Rows.Add(row);
                }
                
                this.colWeight.Visible = false;
                this.Requirements.DataSource = table;
            }

            // The saved sort is applied again because binding a new data source drops the grid's
            // sort.
            if (column != null && Requirements.DataSource is IBindingList)
                this.Requirements.Sort(column, (order == SortOrder.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending);

            // to ensure that DataGridView has figured out its elements
            DataGridViewCell cellHold = this.Requirements.CurrentCell;
            // Clearing the current cell and then restoring it makes the grid settle its rows after
            // the rebind.
            this.Requirements.CurrentCell = null;
            this.Requirements.CurrentCell = cellHold;
        }

        /// <summary>
        /// Handles the change of state of the low level requirement to be a link, not a link, or default. Sets the state of the
        /// low level requirement accordingly.
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">e.Row is the candidate link object that has been managed via RecordStatus; e.StateChanged must be Selected to denote a change in the user's selection of the low-level requirement.</param>
        void Requirements_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // the link status is changed when the row is unselected
            if (e.StateChanged == DataGridViewElementStates.Displayed)
                return;

            DataRowView view = null;

            // The exception from reading DataBoundItem is swallowed, so a row whose binding can't
            // be read is skipped.
            try
            {
                view = e.Row.DataBoundItem as DataRowView;
            }
            catch
            {
            }

            // Only DataTable rows (browse mode) reach this point; in recommendation mode the bound
            // items are candidate links, not DataRowViews.
            if (view != null && FilterByHighLevelDocument != null)
            {
                ICandidateLink link = FilterByHighLevelDocument.CandidateLinks.FindByLowLevelID(view["ID"] as string);

                // A new link is stored only when the status has been moved off "Default". A row
                // that still shows "Default" and has no stored link creates nothing.
                if (link != null || (view["LinkStatus"] as string) != "Default")
                {
                    if (link == null)
                    {
                        link = new CandidateLink();
                        link.HighLevelDoc = FilterByHighLevelDocument;
                        link.LowLevelDoc = Project.LowLevelRequirements.FindByID(view["ID"] as string);
                        // The new link is registered with its high-level document so later lookups
                        // by low-level ID find it.
                        link.HighLevelDoc.CandidateLinks.Add(link);
                    }

                    link.LinkStatus = view["LinkStatus"] as string;
                }
            }
        }

        /// <summary>
        /// Ensures the link status highlighting is correct
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Requirements_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;

            // The formatter runs only on grids that have the status column, which it needs in
            // order to read each row's status.
            if (!grid.Columns.Contains("LowLevelStatus"))
                return;

            DataGridViewColumn col = grid.Columns[e.ColumnIndex];

            // The button needs no formatting
            if (col.GetType() == typeof(DataGridViewButtonColumn))
                return;

            // retrieve the status of the link, and default it
            string status = (grid.Rows[e.RowIndex].Cells["LowLevelStatus"].Value == null) ? "Default" : grid.Rows[e.RowIndex].Cells["LowLevelStatus"].Value.ToString();

            // highlight the selection appropriately
            if (status.Equals("Not A Link"))
            {
                e.CellStyle.BackColor = Color.Red;
            }
            else if (status.Equals("Link") || status.Equals("AutoLink"))
            {
                e.CellStyle.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Handles the visibility changed, which selects the recommendation tab and shows the external status only in COTS mode.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible && Project != null)
            {
                // The filter is linked to the grid only once the pane is visible and has a
                // project.
                filterDataGrid1.TargetDataGrid = this.Requirements;
                // Opening the pane always switches to the recommendation tab.
                this.tabFilters.SelectedTab = this.tabRecommendation;

                // The external status column is shown only in COTS mode. When it is hidden, its
                // width is also set to its minimum.
                this.Requirements.Columns["ExternalStatus"].Visible = Project.Mode == RetroDocument.DocMode.COTS;

                if (!this.Requirements.Columns["ExternalStatus"].Visible)
                    this.Requirements.Columns["ExternalStatus"].Width = this.Requirements.Columns["ExternalStatus"].MinimumWidth;
            }

            base.OnVisibleChanged(e); 
        }

        /// <summary>
        /// Handles the display of keywords, and changing the state of the link drop-down box menus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Requirements_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row header (column -1) is no cell of a column, and is passed over.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                // If we are dealing with the Keywords column
                if (Requirements.Columns[e.ColumnIndex] == this.colKeywords)
                {
                    //  Retrieve the document that this row represents
                    object rowBinding = Requirements.Rows[e.RowIndex].DataBoundItem;

                    // If the binding doesn't exist, we have a problem, so exit.
                    if (rowBinding == null)
                        return;

                    // Create the dialog and populate it with the appropriate keywords
                    KeywordDialog dialog = new KeywordDialog();

                    // Recommendation rows are bound to ICandidateLink and browse rows to
                    // DataRowView, so the keywords are found in a different way for each. In a
                    // browse row, column 0 holds the ID.
                    if (rowBinding is ICandidateLink)
                        dialog.DocumentModel = (rowBinding as ICandidateLink).LowLevelDoc.Keywords;
                    else if (rowBinding is DataRowView)
                        dialog.DocumentModel = Project.LowLevelRequirements.FindByID((rowBinding as DataRowView)[0].ToString()).Keywords;

                    // Create a lookup table to track which keywords are enabled
                    Dictionary<string, bool> enabledKeywords = new Dictionary<string, bool>();
                    // The first enabled state seen for each term text is saved, so the log can
                    // compare before and after the dialog. A duplicate term text keeps its first
                    // state.
                    foreach (IDocumentTerm term in dialog.DocumentModel)
                            if (!enabledKeywords.ContainsKey(term.Term.Text))
                                enabledKeywords.Add(term.Term.Text, term.Enabled);

                    dialog.Project = this.Project;
                    dialog.ShowDialog();

                    if (dialog.DocumentModel != null)
                        foreach (IDocumentTerm term in dialog.DocumentModel) {
                            // the ID of the row for the action log
                            string rowID = (rowBinding is DataRowView) ? (rowBinding as DataRowView)[0].ToString() : (rowBinding as ICandidateLink).ID;

                            // A term that was not there before the dialog is logged as added. A
                            // term whose enabled state changed is logged as checked or unchecked.
                            // Removed terms are not logged.
                            if (!enabledKeywords.ContainsKey(term.Term.Text))
                                ActionLogger.Write(rowID + ",Keyword: '" + term.Term.Text + "' added");
                            else
                            {
                                if (term.Enabled.Equals(enabledKeywords[term.Term.Text]).Equals(false))
                                {
                                    if (term.Enabled.Equals(false) == true)
                                        ActionLogger.Write(rowID + ",Keyword: '" + term.Term.Text + "' unchecked");
                                    else if (term.Enabled.Equals(true) == true)
                                        ActionLogger.Write(rowID + ",Keyword: '" + term.Term.Text + "' checked");
                                }
                            }
                        }
                    dialog.Dispose();
                }
                else if (Requirements[e.ColumnIndex, e.RowIndex].EditType != null &&
                         Requirements[e.ColumnIndex, e.RowIndex].EditType.Name.Equals("DataGridViewComboBoxEditingControl"))
                {
                    DataGridViewComboBoxCell cell = Requirements[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxCell;
                    // Clicking a combo cell starts editing and opens the drop-down straight away,
                    // so the list appears on the first click instead of the second.
                    Requirements.CurrentCell = cell;
                    Requirements.BeginEdit(true);
                    
                    ComboBox cb = Requirements.EditingControl as ComboBox;
                    cb.DroppedDown = true;
                }
            }
            else if (e.ColumnIndex >= 0)
            {
                // A click on a header row (RowIndex -1) is logged as a sort, except on the
                // Keywords column, which is not sorted. The top-left cell (column -1) is not logged.
                string sortedColumn = ((DataGridView)sender).Columns[e.ColumnIndex].Name;
                if (!sortedColumn.Equals(this.colKeywords.Name))
                    ActionLogger.Write(IDColumnName + ",Sort by " + sortedColumn);

            }
        }

        /// <summary>
        /// Handles the changing of values in the RequirementsGrid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RequirementsLow_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (Requirements.Columns[Requirements.CurrentCell.ColumnIndex] == this.colLowLevelStatus)
            {
                ComboBox cb = e.Control as ComboBox;
                // The editing control is reused between edits, so the handler is removed before it
                // is added. This keeps exactly one subscription, and each selection is logged
                // once.
                cb.SelectionChangeCommitted -= new System.EventHandler(comboBox_SelectionChangeCommitted);
                cb.SelectionChangeCommitted += new System.EventHandler(comboBox_SelectionChangeCommitted);
            }
        }

        /// <summary>
        /// Handles the changing of a selected value in a drop down box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Requirements.Columns.Contains(IDColumnName))
            {
                foreach (DataGridViewRow row in Requirements.SelectedRows)
                {
                    // Every selected row is logged with the value just committed. In this pane the
                    // log lines start with three spaces.
                    ActionLogger.Write("   " + row.Cells[IDColumnName].Value.ToString() + ",Marked " + ((ComboBox)sender).SelectedItem.ToString());
                }
            }
        }
    }
}
