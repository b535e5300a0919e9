/*
 * Shows the terms of a document's term collection in a grid and writes the user's changes back to
 * that collection and to the project's vocabulary. The grid is not bound; each grid row carries in
 * its Tag the DataRow of _docTerms that it shows, and dgKeywords_CellValueChanged copies committed
 * cell values into that row. Writing to the table raises _docTerms_RowChanging, which stems the
 * keyword and then adds the matching term or turns it on or off. Project must be set before
 * DocumentModel, and the table handler is attached only once DocumentModel gets a non-null value.
 */
using System;
using System.Windows.Forms;
using org.dorrolio.RetroToolkit.Data;
using System.Data;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.Retro.UI
{
    public class KeywordDialog : CustomDialog.BaseDialog
    {
        private System.ComponentModel.IContainer components;
        private DataGridView dgKeywords;

        /// <summary>
        /// The collection the dialog edits; it stays null until DocumentModel is set.
        /// </summary>
        private IDocumentTermCollection _documentModel;
        private DataTable _docTerms;
        /// <summary>
        /// Created in the constructor, and attached to _docTerms.RowChanging by the DocumentModel
        /// setter.
        /// </summary>
        private DataRowChangeEventHandler docTermsChangingEventHandler;
        private RetroDocument _project;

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
            this.dgKeywords = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgKeywords)).BeginInit();
            this.SuspendLayout();
            // 
            // cbCancel
            // 
            this.cbCancel.Location = new System.Drawing.Point(288, 356);
            // 
            // cbOk
            // 
            this.cbOk.Location = new System.Drawing.Point(192, 356);
            // 
            // Line1
            // 
            this.Line1.Location = new System.Drawing.Point(6, 348);
            this.Line1.Size = new System.Drawing.Size(376, 6);
            // 
            // dgKeywords
            // 
            this.dgKeywords.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgKeywords.Location = new System.Drawing.Point(6, 12);
            this.dgKeywords.Name = "dgKeywords";
            this.dgKeywords.Size = new System.Drawing.Size(374, 330);
            this.dgKeywords.TabIndex = 15;
            // 
            // KeywordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 385);
            this.Controls.Add(this.dgKeywords);
            this.Name = "KeywordDialog";
            this.Text = "KeywordDialog";
            this.Controls.SetChildIndex(this.dgKeywords, 0);
            this.Controls.SetChildIndex(this.cbOk, 0);
            this.Controls.SetChildIndex(this.cbCancel, 0);
            this.Controls.SetChildIndex(this.Line1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgKeywords)).EndInit();
            this.ResumeLayout(false);

        }

        public IDocumentTermCollection DocumentModel
        {
            get {
                return _documentModel;
            }
            set {
                _documentModel = value;
                // A null model leaves the table, the grid and the handler subscription as they
                // were.
                if (value == null)
                    return;
                // remove old annotations.
                _docTerms.Rows.Clear();
                dgKeywords.Rows.Clear();
                // The handler is detached during loading so that filling the table does not feed
                // the same terms back into the model. Removing it before adding it again keeps
                // exactly one subscription when the model is set more than once.
                _docTerms.RowChanging -= docTermsChangingEventHandler;
                foreach (IDocumentTerm d in DocumentModel)
                {
                    DataRow dr = _docTerms.NewRow();
                    dr["Include"] = d.Enabled;
                    dr["Keyword"] = d.Term.Text;
                    dr["Frequency"] = d.Frequency;
                    dr["Weight"] = d.Weight;
                    _docTerms.Rows.Add(dr);
                    // Each grid row keeps the table row it shows.
                    DataGridViewRow row = new DataGridViewRow();
                    // Cell values follow ItemArray order. That matches the grid's column order
                    // because the constructor builds one grid column per table column, in table
                    // order.
                    row.CreateCells(dgKeywords, dr.ItemArray);
                    row.Tag = dr;
                    dgKeywords.Rows.Add(row);
                }
                _docTerms.RowChanging += docTermsChangingEventHandler;
            }
        }

        private void dgKeywords_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["Include"].Value = true;
            e.Row.Cells["Frequency"].Value = 1;
            e.Row.Cells["Weight"].Value = 1;
        }

        /// <summary>
        /// Rejects a keyword equal to another row's keyword. The comparison is exact and
        /// case-sensitive and happens before stemming, so "Trace" and "trace" both pass here.
        /// </summary>
        private void dgKeywords_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int kwColumn = dgKeywords.Columns["Keyword"].Index;
            if (e.ColumnIndex != kwColumn)
                return; 
            for (int i = 0; i < dgKeywords.Rows.Count; i++)
                if (i != e.RowIndex && e.FormattedValue.Equals(dgKeywords.Rows[i].Cells[kwColumn].Value))
                {
                    string message = "Can't add \"" + e.FormattedValue + "\" as it is already in the keyword list.";
                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dgKeywords.Rows[e.RowIndex].ErrorText = message;
                    e.Cancel = true;
                    // The edit is rolled back to the previous value, and e.Cancel keeps the focus
                    // in the cell; Mono gives the focus back to no window after the message.
                    dgKeywords.CancelEdit();
                    dgKeywords.Focus();
                    return;
                }
            // Clears an error left by an earlier rejected value.
            dgKeywords.Rows[e.RowIndex].ErrorText = string.Empty;
        }

        private void dgKeywords_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A committed edit goes to the table row the grid row shows, which runs
            // _docTerms_RowChanging; a keyword typed into the new row adds a table row. The edited
            // value is read because Mono's grid reports the new row's values empty until the next
            // new row appears.
            DataGridViewRow row = dgKeywords.Rows[e.RowIndex];
            // Tag is null only for the grid's new row, until a keyword is typed into it.
            DataRow dr = row.Tag as DataRow;
            object value = row.Cells[e.ColumnIndex].EditedFormattedValue;
            // Indexing by column number relies on the grid and the table sharing one column order.
            if (dr != null)
                dr[e.ColumnIndex] = value;
            else if (e.ColumnIndex == dgKeywords.Columns["Keyword"].Index)
            {
                dr = _docTerms.NewRow();
                dr["Keyword"] = value;
                // Shows the table's default Include value, true, in the new row's checkbox.
                row.Cells["Include"].Value = dr["Include"];
                row.Tag = dr;
                _docTerms.Rows.Add(dr);
            }
        }

        private void _docTerms_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            // Keywords are trimmed and lowercased before stemming. A null or empty stem ends the
            // handler without touching the model.
            string term = Project.Stemmer.stemTerm(e.Row["Keyword"].ToString().Trim().ToLower());
            if (term == null || term.Length <= 0)
                return;

            // For an added row whose stem the model lacks, the vocabulary entry is reused if
            // present; otherwise one is created with frequency 1 in one document. The new document
            // term starts enabled, with frequency and weight 1.
            if (e.Action == DataRowAction.Add && _documentModel.FindByTerm(term) == null)
            {
                ITerm t = null;
                if (Project.Vocabulary.ContainsKey(term))
                    t = Project.Vocabulary[term];
                else
                {
                    t = new Term { Text = term, Frequency = 1, DocNumber = 1 };
                    Project.Vocabulary.Add(term, t);
                }
                IDocumentTerm dt = new DocumentTerm();
                dt.Term = t;
                dt.Frequency = 1;
                dt.Weight = 1;
                dt.Enabled = true;
                _documentModel.Add(dt);
            }
            if (_documentModel.FindByTerm(term) == null)
            {
                return;
            }

            // For every action, the term's Enabled value follows Include. Include defaults to
            // true, so a new row enables its term.
            _documentModel.FindByTerm(term).Enabled = (bool)e.Row["Include"];
        }

        public virtual RetroDocument Project
        {
            get { return _project; }
            set { _project = value; }
        }

        public KeywordDialog()
        {
            InitializeComponent();

            _docTerms = new DataTable();
            DataColumn dc;
            dc = _docTerms.Columns.Add("Include", typeof(Boolean));
            // Mono's grid does not raise DefaultValuesNeeded for a new row, so Include has its own
            // default.
            dc.DefaultValue = true;
            dc = _docTerms.Columns.Add("Keyword", typeof(String));
            dc = _docTerms.Columns.Add("Frequency", typeof(int));
            // Frequency and Weight are display-only; the grid columns copy this ReadOnly flag
            // below.
            dc.ReadOnly = true;
            dc = _docTerms.Columns.Add("Weight", typeof(float));
            dc.ReadOnly = true;
            _docTerms.TableName = "docTerms";
            // The grid gets a column for each table column but is not bound to the table: Mono's
            // grid, bound to a list, cancels the row it begins for a new keyword when Enter or a
            // click leaves it, and fails. dgKeywords_CellValueChanged copies the edits instead.
            foreach (DataColumn column in _docTerms.Columns)
            {
                // The Boolean Include column becomes a checkbox column, and the others become text
                // columns.
                DataGridViewColumn gridColumn = column.DataType == typeof(Boolean) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                gridColumn.Name = gridColumn.HeaderText = column.ColumnName;
                gridColumn.ReadOnly = column.ReadOnly;
                this.dgKeywords.Columns.Add(gridColumn);
            }

            // Add some predefined settings
            this.dgKeywords.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.dgKeywords_DefaultValuesNeeded);
            this.dgKeywords.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgKeywords.CellValidating +=new DataGridViewCellValidatingEventHandler(dgKeywords_CellValidating);
            this.dgKeywords.CellValueChanged += new DataGridViewCellEventHandler(this.dgKeywords_CellValueChanged);
            docTermsChangingEventHandler = new DataRowChangeEventHandler(_docTerms_RowChanging);
        }

        protected override bool OnOk()
        {
            // An edit still in progress when OK is pressed is committed rather than lost, a new
            // row included.
            this.dgKeywords.CommitEdit(DataGridViewDataErrorContexts.Commit);
            return base.OnOk();
        }
    }
}
