/*
 * Shows a block of text in a modal dialog and lets the user save it to a file. Show fills the rich
 * text box and opens the dialog. The inherited Ok button is relabelled Save, so OnOk asks for a
 * file name and writes the box's text before handing over to the base OnOk.
 */
using System.IO;
using System.Windows.Forms;

namespace org.dorrolio.Retro.UI
{
    public class ShowTextDialog : CustomDialog.BaseDialog
    {

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbOutput = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // cbCancel
            this.cbCancel.Location = new System.Drawing.Point(499, 401);
            // cbOk
            this.cbOk.Location = new System.Drawing.Point(403, 401);
            // Line1
            this.Line1.Location = new System.Drawing.Point(6, 393);
            this.Line1.Size = new System.Drawing.Size(587, 6);
            // tbOutput
            this.tbOutput.Location = new System.Drawing.Point(6, 3);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(585, 384);
            this.tbOutput.TabIndex = 13;
            this.tbOutput.Text = "";
            // ShowTextDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 430);
            this.Controls.Add(this.tbOutput);
            this.Name = "ShowTextDialog";
            this.Controls.SetChildIndex(this.tbOutput, 0);
            this.Controls.SetChildIndex(this.cbOk, 0);
            this.Controls.SetChildIndex(this.cbCancel, 0);
            this.Controls.SetChildIndex(this.Line1, 0);
            this.ResumeLayout(false);
        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox tbOutput;

        public ShowTextDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the label is set on the finished layout.
            cbOk.Text = "Save";
        }

        protected override bool OnOk()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Text Files|*.txt";
            // The result is ignored because a cancelled picker leaves FileName empty, which the
            // check below catches.
            dialog.ShowDialog();
            if (dialog.FileName == null || dialog.FileName.Length <= 0)
                return false;

            // CreateText overwrites any existing file, and the text written includes any edits the
            // user made in the box.
            using (StreamWriter sw = File.CreateText(dialog.FileName))
            {
                sw.Write(tbOutput.Text);
            }

            return base.OnOk();
        }

        /// <summary>
        /// The text is assigned before ShowDialog because ShowDialog blocks until the dialog
        /// closes.
        /// </summary>
        public void Show(string text)
        {
            tbOutput.Text = text;
            ShowDialog();
        }

    }
}
