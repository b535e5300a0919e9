/*
 * Checks report text, the printed matrix and the File menu's print commands. ReportDialog writes
 * every report type into a StringWriter that is matched against text joined with
 * Environment.NewLine. RetroPrintDocument's protected handlers draw pages into bitmaps. A running
 * application's Print and Print Preview are driven with their dialogs cancelled from an
 * Application.Idle handler, which is removed again before the application fixture is disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using org.dorrolio.Retro.UI;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;
using Xunit;

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// Reports and the printed traceability matrix.
    /// </summary>
    public class OutputTests
    {
        [Fact]
        public void ReportsListLinksParentsChildrenAndUnsatisfiedRequirements()
        {
            RetroDocument doc = Fixtures.Project(Fixtures.High(), Fixtures.Low());
            doc.Name = "gamma";
            doc.TraceItems(null);
            // REQ1 becomes satisfied and REQ2's link to BillingReport is rejected; the expected
            // reports below follow from these two edits.
            doc.HighLevelRequirements.FindByID("REQ1").Status = "Satisfied";
            doc.HighLevelRequirements.FindByID("REQ2").CandidateLinks.FindByLowLevelID("BillingReport").LinkStatus = "Not A Link";
            StringWriter writer = new StringWriter();
            string n = Environment.NewLine;

            new ReportDialog(doc).WriteReportTo((ReportDialog.ReportType[])Enum.GetValues(typeof(ReportDialog.ReportType)), writer);

            // Every report opens with a banner ending in "Report Name : ", so the split leaves the
            // first banner's start in reports[0] and one report in each later part; 9 parts means
            // eight reports.
            string[] reports = writer.ToString().Split(new[] { "Report Name : " }, StringSplitOptions.None);
            Assert.Equal(9, reports.Length);
            Assert.StartsWith("*********************************************" + n + "Project Name : gamma" + n, reports[0]);
            // REQ2's row ends at its tab, listing no element once its BillingReport link is marked
            // Not A Link.
            Assert.Contains(n + "REQ1\tPasswordHasher\t" + n + "REQ2\t" + n, reports[1]);
            Assert.Contains(n + "REQ1\tSatisfied" + n + "The system shall encrypt stored passwords with a salted hash." + n
                + "PasswordHasher\tDefault" + n + "Hashes each password with a random salt before it is stored." + n, reports[2]);
            // A report's text runs on into the next report's banner, so its end is checked just
            // before that banner.
            Assert.EndsWith("*" + n + "REQ2" + n + "*********************************************" + n + "Project Name : gamma" + n, reports[3]);
            Assert.Contains(n + "REQ2\tNot Satisfied" + n + "The user shall print the monthly billing report." + n, reports[4]);
            Assert.Contains(n + "BillingReport\t" + n + "ConfigLoader\t" + n, reports[5]);
            // PasswordHasher, listed under REQ1 in the first report, is kept out of this one.
            Assert.DoesNotContain("PasswordHasher", reports[5]);
            Assert.Contains(n + "ConfigLoader\t" + n + "Reads configuration values from the settings file." + n, reports[6]);
            Assert.EndsWith("*" + n + "REQ2\tNot Satisfied" + n + "*********************************************" + n + "Project Name : gamma" + n, reports[7]);
            Assert.EndsWith("*" + n + "REQ2\tNot Satisfied" + n + "The user shall print the monthly billing report." + n, reports[8]);
        }

        [Fact]
        public void PrintDocumentDrawsTheMatrixOverAsManyPagesAsTheColumnsNeed()
        {
            RetroDocument doc = new RetroDocument();
            doc.DataFactory = new DataFactory();
            for (int i = 0; i < 2; i++)
                doc.HighLevelRequirements.Add(new Document { ID = "R" + i });
            // Forty element columns need exactly two pages at this size, as the HasMorePages
            // values below show.
            for (int i = 0; i < 40; i++)
                doc.LowLevelRequirements.Add(new Document { ID = "Element" + i });
            new CandidateLink { HighLevelDoc = doc.HighLevelRequirements[0], LowLevelDoc = doc.LowLevelRequirements[0], LinkStatus = "Link" }.Add();
            RetroPrintDocument print = new RetroPrintDocument { Project = doc };
            // The handlers are protected, so they are called through reflection in the order
            // PrintDocument.Print would use: begin once, then one page at a time.
            MethodInfo begin = typeof(RetroPrintDocument).GetMethod("OnBeginPrint", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo page = typeof(RetroPrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);

            begin.Invoke(print, new object[] { new PrintEventArgs() });
            bool[] more = new bool[2];
            for (int p = 0; p < 2; p++)
            {
                using (Bitmap bitmap = new Bitmap(1100, 850))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 900, 650), new Rectangle(0, 0, 1100, 850), null);
                    page.Invoke(print, new object[] { e });
                    more[p] = e.HasMorePages;
                    // The box around the column headers starts at the top margin.
                    Assert.Contains(Enumerable.Range(100, 900), x => bitmap.GetPixel(x, 100).ToArgb() != Color.White.ToArgb());
                }
            }
            // The first page asks for another and the second ends the job.
            Assert.Equal(new[] { true, false }, more);
        }

        [Fact]
        public void PrintAndPrintPreviewEachPrintThroughTheirOwnControllerInOneWindow()
        {
            using (RetroApplication app = Fixtures.App())
            {
                RetroProjectForm form = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low());
                // The print document is handed in, as the window's own setup needs a printer for
                // its paper sizes.
                form.PrintDoc = new RetroPrintDocument { Project = form.Project };
                ToolStripMenuItem preview = Fixtures.Menu(app.MainMenuStrip, "File", "Print Preview");
                Func<bool> previewed = () =>
                {
                    // The preview prints its pages when it is drawn; then it is closed.
                    PrintPreviewDialog dialog = Application.OpenForms.OfType<PrintPreviewDialog>().Last();
                    dialog.PrintPreviewControl.Refresh();
                    dialog.Close();
                    return form.PrintDoc.PrintController.IsPreview;
                };
                // Print's dialog, or the message that there is no printer, is cancelled once it shows.
                bool? printPreviewing = null;
                // Runs each time the message loop goes idle, including inside a modal dialog's
                // loop; with no visible modal form it does nothing.
                EventHandler cancel = delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (dialog == null)
                        return;
                    // Only the first modal form seen after a reset is recorded.
                    if (!printPreviewing.HasValue)
                        printPreviewing = form.PrintDoc.PrintController.IsPreview;
                    dialog.DialogResult = DialogResult.Cancel;
                };
                Application.Idle += cancel;
                try
                {
                    preview.PerformClick();
                    Assert.True(previewed());
                    // Reset so the value comes from Print's own dialog; it stays null, and fails
                    // Assert.False, if no modal dialog shows.
                    printPreviewing = null;
                    Fixtures.Menu(app.MainMenuStrip, "File", "Print").PerformClick();
                    Assert.False(printPreviewing);

                    // A Print that went to the printer leaves it wrapped in a status dialog.
                    form.PrintDoc.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
                    // PrintControllerWithStatusDialog reports the IsPreview of the
                    // StandardPrintController it wraps, which is false, so this passes only if
                    // Print Preview puts its own preview controller in place.
                    preview.PerformClick();
                    Assert.True(previewed());
                }
                finally
                {
                    // Unhooked even on failure, so the handler cannot cancel dialogs after this
                    // test.
                    Application.Idle -= cancel;
                }
            }
        }
    }
}
