/*
 * Draws a horizontal separator: a dark one-pixel line above a light one, spanning the width, with
 * the height pinned at six pixels. Painting and resizing both go through Redraw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomDialog
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class Line : System.Windows.Forms.Control
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.Name = "Line";
			this.Size = new System.Drawing.Size(264, 150);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose() ;
				}
			}
			base.Dispose( disposing );
		}
		public Line()
		{
			InitializeComponent();
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			this.Redraw(e.Graphics);
		}

		private void Redraw(Graphics g)
		{
			Pen penDark = new Pen(SystemColors.ControlDark, 1);
			// Dark line on row 2, inset one pixel from each side, e.g. x 1 to 262 at the default
			// width of 264.
			Point pt1 = new Point(1, 2);
			Point pt2 = new Point(this.Width - 2, 2);
			g.DrawLine(penDark, pt1, pt2);

			Pen penLight = new Pen(SystemColors.ControlLightLight, 1);
			pt1 = new Point(1, 3);
			pt2 = new Point(this.Width - 2, 3);
			g.DrawLine(penLight, pt1, pt2);
			// Joins the right ends with a light one-pixel stroke from row 2 down to row 3.
			pt1 = new Point(this.Width - 2, 2);
			g.DrawLine(penLight, pt1, pt2);
			penDark.Dispose();
			penLight.Dispose();
		}

		// Override so user can't change height
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Redraws at once so the lines follow the new width.
			this.Height = 6;
			using (Graphics g = this.CreateGraphics())
				this.Redraw(g);
		}
	}
}
