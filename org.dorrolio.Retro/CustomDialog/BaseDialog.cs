/*
 * A fixed, parent-centered dialog with OK and Cancel. OK is the Enter button and the only path to
 * DialogResult.OK, while Cancel and Escape close with DialogResult.Cancel without any check.
 */
using System;
using System.Windows.Forms;

namespace CustomDialog
{
	/// <summary>
	/// Dialog with OK and Cancel buttons below a separator line. OK closes the dialog only when
	/// OnOk returns true.
	/// </summary>
	public class BaseDialog : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button cbOk;
		protected System.Windows.Forms.Button cbCancel;
		protected Line Line1;

		private void InitializeComponent()
		{
			this.cbOk = new System.Windows.Forms.Button();
			this.cbCancel = new System.Windows.Forms.Button();
			this.Line1 = new Line();
			this.SuspendLayout();
			// 
			// cbOk
			// 
			this.cbOk.Name = "cbOk";
			this.cbOk.TabIndex = 10;
			this.cbOk.Text = "OK";
			this.cbOk.Click += new System.EventHandler(this.cbOk_Click);
			// 
			// cbCancel
			// 
			this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cbCancel.Name = "cbCancel";
			this.cbCancel.TabIndex = 11;
			this.cbCancel.Text = "Cancel";
			// 
			// Line1
			// 
			this.Line1.Name = "Line1";
			this.Line1.TabIndex = 12;
			// 
			// BaseDialog
			// 
			this.AcceptButton = this.cbOk;
			this.CancelButton = this.cbCancel;
			this.Controls.Add(this.cbOk);
			this.Controls.Add(this.cbCancel);
			this.Controls.Add(this.Line1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		public BaseDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Subclasses validate here; the base always accepts.
		/// </summary>
		protected virtual bool OnOk()
		{
			return true;
		}

		private void cbOk_Click(object sender, EventArgs e)
		{
			if (OnOk())
				this.DialogResult = DialogResult.OK;
		}
	}
}
