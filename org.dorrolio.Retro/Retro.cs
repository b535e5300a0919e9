/*
 * Starts the main window with its saved state, size and position, falling back to defaults when
 * the stored values are unusable, and saves them again when the window closes.
 */
using System;
using org.dorrolio.Retro.Properties;
using System.Drawing;
using System.Windows.Forms;
using org.dorrolio.Retro.UI;

namespace org.dorrolio.Retro
{
	internal class Retro
	{

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Form app = new RetroApplication();
			app.WindowState = Settings.Default.WindowState;
			app.Size = Settings.Default.Size;
			// A height under 100 is treated as unusable and replaced with 750 by 550.
			if (app.Size.Height < 100)
				app.Size = new Size(750, 550);
			app.StartPosition = Settings.Default.StartPosition;
			app.Location = Settings.Default.Location;
			if (app.Location.X < 0 || app.Location.Y < 0)
				app.Location = new Point(25, 25);
			app.FormClosing += new FormClosingEventHandler(app_FormClosing);

			Application.Run(app);
		}
		static void app_FormClosing(object sender, FormClosingEventArgs e)
		{
			Form app = sender as Form;
			if (app == null)
				return;
			Settings.Default.WindowState = app.WindowState;
			Settings.Default.Size = app.Size;
			// Manual makes the next start honour the saved Location.
			Settings.Default.StartPosition = FormStartPosition.Manual;
			Settings.Default.Location = new Point(app.Left, app.Top);
			Settings.Default.Save();
		}
	}
}
