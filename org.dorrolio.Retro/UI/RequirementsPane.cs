/*
 * A Windows Forms panel that shows a grid of requirements above a rich-text view of the selected
 * rows, with a tab strip below for filtering the grid. Each time visibility changes, it
 * re-attaches the tab and selection handlers and runs each once, so the filter and text view match
 * the current state. The All tab clears the filter. The keyword tab passes the search box text to
 * ApplyFilter, which hides rows whose description column fails a word match or a boolean match.
 * Tab choices, searches and selections are written to RetroDocument.ActionLogger as
 * comma-separated entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using org.dorrolio.RetroToolkit;

namespace org.dorrolio.Retro.UI
{
  public class RequirementsPane : TableLayoutPanel
  {
    private RetroDocument _project;
    private string _idColumnName;
    private string _descriptionColumnName;

    private IContainer components;
    private RequirementRichTextBox tbReqs;
    private GroupBox groupReqs;
    private SplitContainer splitContainer2;
    private DataGridView dgReqs;
    private TableLayoutPanel tableLayoutPanel5;
    private Label lblHighLevelReqsText;
    protected TabControl tabFilters;
    protected TabPage tabAll;
    protected TabPage tabKeyword;
    protected TextBox tbSearchbox;
    protected CheckBox cbAdvancedSearch;
    protected Button btnSearch;

    public string Title
    {
      get { return groupReqs.Text; }
      set { groupReqs.Text = value; }
    }

    public virtual RetroDocument Project
    {
      get { return _project; }
      set { _project = value; }
    }

    public DataGridView Requirements
    {
      get { return dgReqs; }
    }

    public RichTextBox Descriptions
    {
      get { return tbReqs; }
    }

    public string IDColumnName
    {
      get { return _idColumnName; }
      set { _idColumnName = value; }
    }

    public string DescriptionColumnName
    {
      get { return _descriptionColumnName; }
      set { _descriptionColumnName = value; }
    }

    public RequirementsPane()
    {
      InitializeComponent();

      // Columns must be set up by the caller, because binding a data source adds none on its own.
      dgReqs.AutoGenerateColumns = false;
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        // Removing the handler before adding it keeps repeated visibility changes from stacking
        // duplicate handlers; the direct call then applies the tab that is already selected.
        tabFilters.Selected -= tabFilters_Selected;
        tabFilters.Selected += tabFilters_Selected;
        tabFilters_Selected(tabFilters, new System.Windows.Forms.TabControlEventArgs(tabFilters.SelectedTab, tabFilters.SelectedIndex, TabControlAction.Selected));

        dgReqs.SelectionChanged -= dgReqs_SelectionChanged;
        dgReqs.SelectionChanged += dgReqs_SelectionChanged;
        dgReqs_SelectionChanged(dgReqs, new EventArgs());
    }

    void dgReqs_SelectionChanged(object sender, EventArgs e)
    {
      tbReqs.Clear();

      DataGridView dv = sender as DataGridView;
      if (dv == null) return;
      // With no selection, the text view stays cleared and nothing is logged.
      if (dv.SelectedRows.Count <= 0) return;

      List<DataGridViewRow> selectedItems = new List<DataGridViewRow>();
      foreach (DataGridViewRow row in dv.SelectedRows)
        selectedItems.Add(row);

      // The rows are appended and logged in the comparer's order, not in the order they were
      // selected.
      selectedItems.Sort(new dgSorter());
      
      string selectedString = "";

      // TrimEnd strips only trailing characters, so this leading padding survives. For example,
      // IDs R1 and R2 give "   R1+R2,Selected". With no ID column, "   ++" trims to "" and the
      // entry is just ",Selected".
      if (dv.Columns.Contains("LowLevelID"))
        selectedString += "   ";

      for (int i = 0; i < selectedItems.Count; i++)
      {
        // A missing ID or description column contributes an empty string instead of failing.
        tbReqs.AppendRequirement(dv.Columns.Contains(IDColumnName) ? selectedItems[i].Cells[IDColumnName].Value.ToString() : string.Empty, dv.Columns.Contains(DescriptionColumnName) ? selectedItems[i].Cells[DescriptionColumnName].Value.ToString() : string.Empty);
        selectedString += dv.Columns.Contains(IDColumnName) ? selectedItems[i].Cells[IDColumnName].Value.ToString() : string.Empty;
        selectedString += "+";
      }
      
      selectedString = selectedString.TrimEnd(new char[] {'+',' '});
      selectedString += ",Selected";
      RetroDocument.ActionLogger.Write(selectedString);
    }

    void tabFilters_Selected(object sender, TabControlEventArgs e)
    {
      if (tabFilters.SelectedTab == null) 
        return;

      if (tabFilters.SelectedTab.Name.Equals(tabAll.Name))
      {
          RetroDocument.ActionLogger.Write(IDColumnName + ",All links selected.");
          // RowStyles[1] is the tab strip row. It shrinks to 30 here and grows to 125 for the
          // keyword tab so the search box, checkbox and button fit.
          RowStyles[1].Height = 30;
        ApplyFilter(string.Empty);
        tbReqs.HighlightText = string.Empty;
        dgReqs.Focus();
      }
      if (tabFilters.SelectedTab.Name.Equals(tabKeyword.Name))
      {
          RetroDocument.ActionLogger.Write(IDColumnName + ",Keyword search selected.");
          RowStyles[1].Height = 125;
        tbSearchbox.Focus();
        btnSearch_Click(btnSearch, new EventArgs());
        // The search has set the highlight to its terms, which stays.
        return;
      }
      // A tab with this name only logs its entry and leaves the current highlight in place.
      if (tabFilters.SelectedTab.Name.Equals("tabLowLevelRecommendation"))
      {
          RetroDocument.ActionLogger.Write(IDColumnName + ",By Recommendation selected.");
        return;
      }
      // Reached by the All tab and any other tab that did not return earlier, so the highlight is
      // cleared for them.
      tbReqs.HighlightText = string.Empty;

    }

    protected void ApplyFilter(string filter)
    {
      // The last column whose name contains "Description" wins. If there is none, the grid is left
      // untouched.
      int cIdx = -1;

      foreach (DataGridViewColumn col in dgReqs.Columns)
        if (col.Name.Contains("Description"))
          cIdx = col.Index;
      if (cIdx == -1) return;

      try
      {
        bool[] visible = new bool[dgReqs.Rows.Count];
        foreach (DataGridViewRow row in dgReqs.Rows)
        {
          bool vis = true;
          string cellStr = row.Cells[cIdx].Value.ToString();
          if (!cbAdvancedSearch.Checked)
          {

            // Every term must appear, ignoring case. An empty filter splits into one empty term,
            // which every cell contains, so all rows are shown.
            foreach (string str in filter.Split(' ', ',', '_'))
              if (!cellStr.ToLower().Contains(str.ToLower()))
              {
                vis = false; break;
              }
          }
          else
          { //Advanced Search, parse the expression as boolean
            if (filter != null && filter != string.Empty)
              vis = BooleanExpression.IsMatch(cellStr, filter);
          }
          // The current cell is cleared first because a row holding it cannot be hidden.
          if (!vis && dgReqs.CurrentCell != null && dgReqs.CurrentCell.RowIndex == row.Index)
            dgReqs.CurrentCell = null;

          visible[row.Index] = vis;
          if (vis)
            row.Visible = true;
        }
        // Mono's grid cannot hide the row at the binding position either, so the position moves to
        // the first row shown; when no row is, that row stays shown.
        int shown = Array.IndexOf(visible, true);
        // For example, with visibility [false, true, true] and the binding position at 0, the
        // position moves to row 1 so that row 0 can be hidden.
        if (shown >= 0 && !visible[dgReqs.BindingContext[dgReqs.DataSource].Position])
          dgReqs.BindingContext[dgReqs.DataSource].Position = shown;
        foreach (DataGridViewRow row in dgReqs.Rows)
          row.Visible = visible[row.Index] || dgReqs.BindingContext[dgReqs.DataSource].Position == row.Index;
        dgReqs.Select();
        // In boolean mode, the operators and parentheses are removed so that only the terms are
        // highlighted. For example, "(pump and valve)" becomes "pump valve".
        tbReqs.HighlightText = cbAdvancedSearch.Checked ? filter.ToLower().Replace("(", "").Replace(")", "").Replace(" and ", " ").Replace(" or ", " ").Replace(" not ", " ") : filter;
      }
      catch (System.Data.EvaluateException ex)
      {
        // A filter expression that fails to evaluate is reported to the user, and the filter is
        // not applied.
        MessageBox.Show(ex.Message);
      }
    }
    
    private void tbSearchbox_KeyDown(object sender, KeyEventArgs e)
    {
      // Enter arrives as 13 or 10. Suppressing the key press keeps the text box from handling it
      // after the search runs.
      if (e.KeyValue == 13 || e.KeyValue == 10)
      {
        btnSearch.PerformClick();
        e.Handled = true;
        e.SuppressKeyPress = true;
      }
    }

    /// <summary>
    /// Only non-empty text is logged, for example "Boolean Keyword search: pump". An empty box
    /// still filters, which shows every row.
    /// </summary>
    private void btnSearch_Click(object sender, EventArgs e)
    {
        if (tbSearchbox.Text.Length > 0)
        {
            string txt = "Keyword search: ";
            if (cbAdvancedSearch.Checked)
                txt = txt.Insert(0, "Boolean ");
          RetroDocument.ActionLogger.Write(IDColumnName + "," + txt + tbSearchbox.Text);
      }
      ApplyFilter(tbSearchbox.Text);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out two rows: the grid and text split inside a group that fills the first row, and a
    /// tab strip in a 125-pixel second row that tabFilters_Selected resizes.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupReqs = new GroupBox();
      this.splitContainer2 = new SplitContainer();
      this.dgReqs = new DataGridView();
      this.tableLayoutPanel5 = new TableLayoutPanel();
      this.tbReqs = new RequirementRichTextBox();
      this.lblHighLevelReqsText = new Label();
      this.tabFilters = new TabControl();
      this.tabAll = new TabPage();
      this.tabKeyword = new TabPage();
      this.tbSearchbox = new TextBox();
      this.cbAdvancedSearch = new CheckBox();
      this.btnSearch = new Button();
      this.groupReqs.SuspendLayout();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      ((ISupportInitialize)this.dgReqs).BeginInit();
      this.tableLayoutPanel5.SuspendLayout();
      this.tabFilters.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupReqs
      // 
      this.groupReqs.Controls.Add(this.splitContainer2);
      this.groupReqs.Dock = DockStyle.Fill;
      this.groupReqs.Location = new Point(3, 3);
      this.groupReqs.Name = "groupReqs";
      this.groupReqs.Size = new Size(469, 369);
      this.groupReqs.TabIndex = 2;
      this.groupReqs.TabStop = false;
      this.groupReqs.Text = "Document Elements";
      // 
      // splitContainer2
      // 
      this.splitContainer2.Dock = DockStyle.Fill;
      this.splitContainer2.Location = new Point(3, 16);
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Orientation = Orientation.Horizontal;
      this.splitContainer2.Panel1.Controls.Add(this.dgReqs);
      this.splitContainer2.Panel2.Controls.Add(this.tableLayoutPanel5);
      this.splitContainer2.Size = new Size(463, 350);
      this.splitContainer2.SplitterDistance = 168;
      this.splitContainer2.TabIndex = 6;
      // 
      // dgReqs
      // 
      this.dgReqs.AllowUserToAddRows = false;
      this.dgReqs.AllowUserToDeleteRows = false;
      this.dgReqs.AllowUserToOrderColumns = true;
      this.dgReqs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.dgReqs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgReqs.Dock = DockStyle.Fill;
      this.dgReqs.Location = new Point(0, 0);
      this.dgReqs.Name = "dgReqs";
      this.dgReqs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.dgReqs.Size = new Size(463, 168);
      this.dgReqs.TabIndex = 3;
      // 
      // tableLayoutPanel5
      // 
      this.tableLayoutPanel5.ColumnCount = 1;
      this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel5.Controls.Add(this.tbReqs, 0, 1);
      this.tableLayoutPanel5.Controls.Add(this.lblHighLevelReqsText, 0, 0);
      this.tableLayoutPanel5.Dock = DockStyle.Fill;
      this.tableLayoutPanel5.Location = new Point(0, 0);
      this.tableLayoutPanel5.Name = "tableLayoutPanel5";
      this.tableLayoutPanel5.RowCount = 2;
      this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      this.tableLayoutPanel5.RowStyles.Add(new RowStyle());
      this.tableLayoutPanel5.Size = new Size(463, 178);
      this.tableLayoutPanel5.TabIndex = 0;
      // 
      // tbReqs
      // 
      this.tbReqs.BackColor = Color.White;
      this.tbReqs.Dock = DockStyle.Fill;
      this.tbReqs.FontSize = 25;
      this.tbReqs.Location = new Point(3, 23);
      this.tbReqs.Name = "tbReqs";
      this.tbReqs.Size = new Size(457, 152);
      this.tbReqs.TabIndex = 3;
      this.tbReqs.Text = "";
      // 
      // lblHighLevelReqsText
      // 
      this.lblHighLevelReqsText.AutoSize = true;
      this.lblHighLevelReqsText.Location = new Point(3, 0);
      this.lblHighLevelReqsText.Name = "lblHighLevelReqsText";
      this.lblHighLevelReqsText.Size = new Size(91, 13);
      this.lblHighLevelReqsText.TabIndex = 3;
      this.lblHighLevelReqsText.Text = "Requirement Text";
      // 
      // tabFilters
      // 
      this.tabFilters.Alignment = TabAlignment.Bottom;
      this.tabFilters.Controls.Add(this.tabAll);
      this.tabFilters.Controls.Add(this.tabKeyword);
      this.tabFilters.Dock = DockStyle.Fill;
      this.tabFilters.Location = new Point(3, 378);
      this.tabFilters.Multiline = true;
      this.tabFilters.Name = "tabFilters";
      this.tabFilters.SelectedIndex = 0;
      this.tabFilters.Size = new Size(469, 119);
      this.tabFilters.TabIndex = 1;
      // 
      // tabAll
      // 
      this.tabAll.Location = new Point(4, 4);
      this.tabAll.Name = "tabAll";
      this.tabAll.Padding = new Padding(3);
      this.tabAll.Size = new Size(461, 93);
      this.tabAll.TabIndex = 0;
      this.tabAll.Text = "All";
      this.tabAll.UseVisualStyleBackColor = true;
      // 
      // tabKeyword
      // 
      this.tabKeyword.Location = new Point(4, 4);
      this.tabKeyword.Name = "tabKeyword";
      this.tabKeyword.Padding = new Padding(3);
      this.tabKeyword.Size = new Size(461, 93);
      this.tabKeyword.TabIndex = 1;
      this.tabKeyword.Text = "By Keyword";
      this.tabKeyword.UseVisualStyleBackColor = true;
      this.tabKeyword.Controls.Add(this.tbSearchbox);
      this.tabKeyword.Controls.Add(this.cbAdvancedSearch);
      this.tabKeyword.Controls.Add(this.btnSearch);
      // 
      // tbSearchbox
      // 
      this.tbSearchbox.Dock = DockStyle.Top;
      this.tbSearchbox.KeyDown += new KeyEventHandler(this.tbSearchbox_KeyDown);
      // 
      // cbAdvancedSearch
      // 
      this.cbAdvancedSearch.Dock = DockStyle.Bottom;
      this.cbAdvancedSearch.Text = "Use Boolean Expressions";
      // 
      // btnSearch
      // 
      this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
      this.btnSearch.Dock = DockStyle.Bottom;
      this.btnSearch.Text = "Search by Keyword";
      // 
      // RequirementsPane
      // 
      this.ColumnCount = 1;
      this.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      this.Controls.Add(this.groupReqs, 0, 0);
      this.Controls.Add(this.tabFilters, 0, 1);
      this.Dock = DockStyle.Fill;
      this.RowCount = 2;
      this.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.RowStyles.Add(new RowStyle(SizeType.Absolute, 125F));
      this.Size = new Size(475, 500);
      this.TabIndex = 3;
      this.groupReqs.ResumeLayout(false);
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      this.splitContainer2.ResumeLayout(false);
      ((ISupportInitialize)this.dgReqs).EndInit();
      this.tableLayoutPanel5.ResumeLayout(false);
      this.tableLayoutPanel5.PerformLayout();
      this.tabFilters.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
