/*
 * Narrows the rows a DataGridView shows by keeping one clause of the form "column > threshold" at
 * the end of its DataTable's DefaultView.RowFilter, while any earlier clauses stay in place. One
 * radio button picks a percentage threshold from a 0–100 slider and a two-digit box that mirror
 * each other. The other picks a top-N count, whose threshold is the value found N places down a
 * descending sort. Every control's change handler ends in ApplyFilter, so TargetDataGrid and
 * FilterColumnName are expected to be set before the controls are used.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace org.dorrolio.Retro.UI
{
    public class FilterDataGridView : UserControl
    {
        protected DataGridView _dg;
        /// <summary>
        /// Column compared against the threshold; it is written unquoted into both the filter
        /// expression and the sort expression.
        /// </summary>
        protected string _filterColumnName;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MaskedTextBox tbFilterValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbFilterTopN;
        private System.Windows.Forms.RadioButton rbFilterTopN;
        private System.Windows.Forms.RadioButton rbFilterValue;
        private System.Windows.Forms.TrackBar tbarFilter;

        public FilterDataGridView()
        {
            InitializeComponent();
        }

        public DataGridView TargetDataGrid 
        {
            get { return _dg; }
            set { _dg = value; } 
        }

        public void ApplyFilter()
        {
            if (rbFilterTopN.Checked)
            {
                DataTable dt = TargetDataGrid.DataSource as DataTable;

                int topN = 0;
                try
                {
                    // Text that fails to parse as a short, an empty box included, falls back to
                    // the position of the table's last row, the smallest value in a descending
                    // sort.
                    topN = short.Parse(tbFilterTopN.Text);
                }
                catch
                {
                    topN = dt.Rows.Count - 1;
                }
                if (topN >= dt.Rows.Count)
                {
                    topN = dt.Rows.Count-1;
                }

                DataView dv = new DataView(dt);

                // clear out our filter column from the filter expression
                int fi = dt.DefaultView.RowFilter.StartsWith(FilterColumnName) ? 0 : dt.DefaultView.RowFilter.IndexOf(" AND " + FilterColumnName);
                // Our clause is assumed to be the last one: for "A = 1 AND Score > 0.35" and
                // column Score, fi is 5 and fstr becomes "A = 1", while a filter that starts with
                // the column name is cleared entirely.
                string fstr = fi < 0 ? dt.DefaultView.RowFilter : dt.DefaultView.RowFilter.Substring(0, fi);
                
                // The ranking view keeps the other clauses, so position N is counted among the
                // rows they already let through.
                dv.RowFilter = fstr;
                dv.Sort = FilterColumnName + " DESC";

                // Values 0.9, 0.8, 0.7, 0.6 with topN 2 give dv[2] = 0.7 and the clause "> 0.7",
                // which keeps the two rows above it; an index outside the view yields 0, and then
                // no clause is added.
                float fval = topN < 0 || topN >= dv.Count ? 0 : (float)dv[topN].Row[FilterColumnName];
                if (fval > 0)
                {
                    if (fstr.Length > 0)
                    {
                        fstr += " AND ";
                    }
                    fstr += FilterColumnName + " > "+fval.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                // RowFilter is written only when its text differs, so handlers that change nothing
                // do not make the view filter again.
                if (fstr != dt.DefaultView.RowFilter)
                {
                    dt.DefaultView.RowFilter = fstr;
                }

            }
            else
            {
                if (TargetDataGrid.DataSource is DataTable)
                {
                    float val = tbarFilter.Value;
                    DataTable dt = TargetDataGrid.DataSource as DataTable;

                    // clear out our filter column from the filter expression
                    int fi = dt.DefaultView.RowFilter.StartsWith(FilterColumnName) ? 0 : dt.DefaultView.RowFilter.IndexOf(" AND " + FilterColumnName);
                    string fstr = fi < 0 ? dt.DefaultView.RowFilter : dt.DefaultView.RowFilter.Substring(0, fi);

                    // A slider at 0 drops the clause and shows every row the other clauses allow.
                    if (val > 0)
                    {
                        if (fstr.Length > 0)
                        {
                            fstr += " AND ";
                        }
                        // The slider value is a percentage: 35 gives the clause "> 0.35", written with
                        // the invariant decimal point that the filter expression reads.
                        fstr += FilterColumnName + " > " + (val/100f).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (fstr != dt.DefaultView.RowFilter)
                    {
                        dt.DefaultView.RowFilter = fstr;
                    }
                }
            }
        }

        public string FilterColumnName { 
            get { return _filterColumnName; } 
            set { _filterColumnName = value; } 
        }

        private void rbFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so it runs for the button being cleared as
            // well as for the one being set.
            tbFilterTopN.Enabled = sender == rbFilterTopN;
            tbarFilter.Enabled = sender == rbFilterValue;
            tbFilterValue.Enabled = sender == rbFilterValue;
            // apply the filter change...
            ApplyFilter();
        }

        private void tbarFilter_Scroll(object sender, EventArgs e)
        {
            // Changing this text raises tbFilterValue_TextChanged, which applies the filter as
            // well.
            tbFilterValue.Text = tbarFilter.Value.ToString();
            // apply the filter change...
            ApplyFilter();
        }


        private void tbFilterValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                short val = 0;
                if (tbFilterValue.Text != "")
                {
                    val = short.Parse(tbFilterValue.Text);
                }
                // An empty box counts as 0, and anything over 100 is held at the slider's maximum.
                if (val > 100)
                {
                    val = 100;
                }
                tbarFilter.Value = val;
            }
            catch
            {
                // A parse failure or a value the slider rejects restores the box from the slider's
                // current value.
                tbFilterValue.Text = tbarFilter.Value.ToString();
            }
            ApplyFilter();
        }

        private void tbFilterTopN_TextChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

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
            this.tbFilterValue = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbFilterTopN = new System.Windows.Forms.TextBox();
            this.rbFilterTopN = new System.Windows.Forms.RadioButton();
            this.rbFilterValue = new System.Windows.Forms.RadioButton();
            this.tbarFilter = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.tbarFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // tbFilterValue
            // 
            this.tbFilterValue.Location = new System.Drawing.Point(166, 9);
            this.tbFilterValue.Mask = "00";
            this.tbFilterValue.Name = "tbFilterValue";
            this.tbFilterValue.Size = new System.Drawing.Size(20, 20);
            this.tbFilterValue.TabIndex = 17;
            this.tbFilterValue.Text = "00";
            this.tbFilterValue.TextChanged += new System.EventHandler(this.tbFilterValue_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Show Top";
            // 
            // tbFilterTopN
            // 
            this.tbFilterTopN.Enabled = false;
            this.tbFilterTopN.Location = new System.Drawing.Point(86, 42);
            this.tbFilterTopN.Name = "tbFilterTopN";
            this.tbFilterTopN.Size = new System.Drawing.Size(100, 20);
            this.tbFilterTopN.TabIndex = 15;
            this.tbFilterTopN.TextChanged += new System.EventHandler(this.tbFilterTopN_TextChanged);
            // 
            // rbFilterTopN
            // 
            this.rbFilterTopN.AutoSize = true;
            this.rbFilterTopN.Location = new System.Drawing.Point(3, 46);
            this.rbFilterTopN.Name = "rbFilterTopN";
            this.rbFilterTopN.Size = new System.Drawing.Size(14, 13);
            this.rbFilterTopN.TabIndex = 14;
            this.rbFilterTopN.TabStop = true;
            this.rbFilterTopN.UseVisualStyleBackColor = true;
            this.rbFilterTopN.CheckedChanged += new System.EventHandler(this.rbFilter_CheckedChanged);
            // 
            // rbFilterValue
            // 
            this.rbFilterValue.AutoSize = true;
            this.rbFilterValue.Checked = true;
            this.rbFilterValue.Location = new System.Drawing.Point(3, 17);
            this.rbFilterValue.Name = "rbFilterValue";
            this.rbFilterValue.Size = new System.Drawing.Size(14, 13);
            this.rbFilterValue.TabIndex = 13;
            this.rbFilterValue.TabStop = true;
            this.rbFilterValue.UseVisualStyleBackColor = true;
            this.rbFilterValue.CheckedChanged += new System.EventHandler(this.rbFilter_CheckedChanged);
            // 
            // tbarFilter
            // 
            this.tbarFilter.Location = new System.Drawing.Point(23, 3);
            this.tbarFilter.Maximum = 100;
            this.tbarFilter.Name = "tbarFilter";
            this.tbarFilter.Size = new System.Drawing.Size(137, 42);
            this.tbarFilter.TabIndex = 12;
            this.tbarFilter.TickFrequency = 10;
            this.tbarFilter.Scroll += new System.EventHandler(this.tbarFilter_Scroll);
            // 
            // FilterDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbFilterValue);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbFilterTopN);
            this.Controls.Add(this.rbFilterTopN);
            this.Controls.Add(this.rbFilterValue);
            this.Controls.Add(this.tbarFilter);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "FilterDataGridView";
            this.Size = new System.Drawing.Size(190, 65);
            ((System.ComponentModel.ISupportInitialize)(this.tbarFilter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
