/*
 * Drives the program end to end through its real windows. The entry point is called by reflection,
 * and the other tests build a RetroApplication with Fixtures and act on it through its main menu,
 * so each action takes the same path a click would. Each test checks a visible result: a window's
 * size, a grid's rows, files written beside a project file, the recent-projects list, or link
 * weights after a trace. Settings.Default is process-wide, and the startup and open tests both
 * write to it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using org.dorrolio.Retro.Properties;
using org.dorrolio.Retro.UI;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Data;
using Xunit;

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// The main window and its project windows: start, new, open, save and trace.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void MainWindowOpensAtTheKeptSizeAndPlaceAndKeepsThemOnClose()
        {
            // The kept size, start position and place are set first, because Main reads them when
            // it builds the main window. The Manual start position makes the stored Location take
            // effect.
            Settings.Default.Size = new Size(800, 600);
            Settings.Default.StartPosition = FormStartPosition.Manual;
            Settings.Default.Location = new Point(40, 30);
            Size openedSize = Size.Empty;
            Point openedLocation = Point.Empty;
            // Main runs the message loop and returns only after the window closes, so the checks
            // run from an Idle handler, which fires once the window is up. The handler removes
            // itself first so that later idle events do not run it again.
            EventHandler idle = null;
            idle = delegate
            {
                Application.Idle -= idle;
                // Last picks the most recently opened main window among any listed in OpenForms.
                Form app = Application.OpenForms.OfType<RetroApplication>().Last();
                openedSize = app.Size;
                openedLocation = app.Location;
                // The size is changed just before Close, so the settings must end up holding 820
                // by 610 from the closing window, not the size it opened with.
                app.Size = new Size(820, 610);
                app.Close();
            };
            Application.Idle += idle;

            // Main is static and non-public, so it is reached through reflection. Invoke blocks
            // until the Idle handler has closed the window.
            typeof(RetroApplication).Assembly.GetType("org.dorrolio.Retro.Retro")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            Assert.Equal(new Size(800, 600), openedSize);
            Assert.Equal(new Point(40, 30), openedLocation);
            Assert.Equal(new Size(820, 610), Settings.Default.Size);
        }

        [Fact]
        public void NewProjectOpensTracedWithTheSharedWordsFirstAndNoStopWords()
        {
            string stopWords = Path.Combine(Fixtures.Folder("stop.txt", "Monthly\n"), "stop.txt");
            using (RetroApplication app = Fixtures.App())
            {
                // The path of stop.txt, which holds Monthly, is passed as the user's stop word
                // file.
                RetroProjectForm form = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low(), stopWords);

                IDocument req1 = form.Project.HighLevelRequirements.FindByID("REQ1");
                // The first of REQ1's candidate links still marked Default must be PasswordHasher.
                Assert.Equal("PasswordHasher", req1.CandidateLinks.FindByStatus("Default", true)[0].ID);
                Assert.NotNull(req1.Keywords.FindByTerm("password"));
                // "the" is in stopword_fox.dat, "monthly" in the user's file.
                Assert.DoesNotContain("the", form.Project.Vocabulary.Keys);
                // Vocabulary keys are stems, so monthly is looked for as monthli.
                Assert.DoesNotContain("monthli", form.Project.Vocabulary.Keys);
                DataGridView low = Fixtures.Find<RequirementsPaneLow>(form).Requirements;
                Assert.True(low.Rows.Count > 0);
                // The low-level grid opens already filled, with a positive weight in its top row.
                Assert.True((double)low.Rows[0].Cells["Weight"].Value > 0);
            }
        }

        [Fact]
        public void SaveWritesTheProjectFilesAndSaysSo()
        {
            // The folder's name, alpha, is the project name that appears in the status text, and
            // the saved files are written next to project.txt.
            string folder = Path.Combine(Fixtures.Folder(), "alpha");
            Directory.CreateDirectory(folder);
            string projectFile = Path.Combine(folder, "project.txt");
            File.WriteAllText(projectFile, "");
            using (RetroApplication app = Fixtures.App())
            {
                RetroProjectForm form = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low());
                ((SerializerClassicRetroFileFormat)form.Project.Serializer).ProjectFileName = projectFile;

                // Save is run from the menu; it writes result.xml, the DTD, and one file per
                // element under high and low.
                Fixtures.Menu(app.MainMenuStrip, "File", "Save").PerformClick();

                Assert.Contains("<high id=\"REQ1\"", File.ReadAllText(Path.Combine(folder, "result.xml")));
                Assert.True(File.Exists(Path.Combine(folder, "masterDTD.dtd")));
                Assert.True(File.Exists(Path.Combine(folder, "high", "REQ1")));
                Assert.True(File.Exists(Path.Combine(folder, "low", "PasswordHasher")));
                Assert.Equal("Project alpha saved", app.Controls.OfType<StatusStrip>().First().Items[0].Text);
            }
        }

        [Fact]
        public void OpenProjectBringsBackStatusesLinksAndModeAndReopensFromRecent()
        {
            string projectFile = Path.Combine(Fixtures.Folder(), "project.txt");
            using (RetroApplication app = Fixtures.App())
            {
                // The project is saved straight through its serializer, with REQ1's status, a REQ2
                // link and the mode changed from their defaults, so the reopened copy has values
                // to bring back.
                RetroDocument saved = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low()).Project;
                saved.HighLevelRequirements.FindByID("REQ1").Status = "Satisfied";
                saved.HighLevelRequirements.FindByID("REQ2").CandidateLinks.FindByLowLevelID("BillingReport").LinkStatus = "Link";
                saved.Mode = RetroDocument.DocMode.multilevel;
                SerializerClassicRetroFileFormat serializer = (SerializerClassicRetroFileFormat)saved.Serializer;
                serializer.ProjectFileName = projectFile;
                serializer.saveDocument(saved);

                // OpenProject builds a new document and window from the file instead of reusing
                // the one in memory, which NotSame checks.
                app.OpenProject(projectFile);

                RetroDocument opened = ((RetroProjectForm)app.ActiveMdiChild).Project;
                Assert.NotSame(saved, opened);
                Assert.Equal("Satisfied", opened.HighLevelRequirements.FindByID("REQ1").Status);
                Assert.Equal("Link", opened.HighLevelRequirements.FindByID("REQ2").CandidateLinks.FindByLowLevelID("BillingReport").LinkStatus);
                Assert.Equal(RetroDocument.DocMode.multilevel, opened.Mode);
                Assert.Equal(projectFile, Settings.Default.RecentlyOpened[0]);

                // Reopening from Recent Projects opens a third window, but the path must appear in
                // the recent list only once.
                Fixtures.Menu(app.MainMenuStrip, "File", "Recent Projects", projectFile).PerformClick();
                Assert.Equal(3, app.MdiChildren.Length);
                Assert.Equal(1, Settings.Default.RecentlyOpened.Cast<string>().Count(f => f == projectFile));
            }
        }

        [Fact]
        public void TraceFeedsMarkedLinksBackIntoTheWeights()
        {
            using (RetroApplication app = Fixtures.App())
            {
                RetroProjectForm form = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low());
                ICandidateLinkCollection links = form.Project.HighLevelRequirements.FindByID("REQ2").CandidateLinks;
                ICandidateLink billing = links.FindByLowLevelID("BillingReport");
                // The weight before the trace is kept so the effect of the Link mark can be
                // measured.
                double before = billing.Weight;
                billing.LinkStatus = "Link";

                // Trace All reranks every requirement, and the link marked Link must gain weight.
                Fixtures.Menu(app.MainMenuStrip, "Actions", "Trace All").PerformClick();
                Assert.True(billing.Weight > before);

                ICandidateLink password = form.Project.HighLevelRequirements.FindByID("REQ1").CandidateLinks.FindByLowLevelID("PasswordHasher");
                password.LinkStatus = "Not A Link";
                // Trace Selection acts on the selected high-level rows, so REQ1's row is selected
                // first. Its link marked Not A Link then gets weight 0.
                Fixtures.Find<RequirementsPaneHigh>(form).Requirements.Rows.Cast<DataGridViewRow>()
                    .First(r => (string)r.Cells["HighLevelID"].Value == "REQ1").Selected = true;
                Fixtures.Menu(app.MainMenuStrip, "Actions", "Trace Selection").PerformClick();
                Assert.Equal(0, password.Weight);

                // A retrace that drops the selected last candidate lists the others alone, then and after reselection.
                RetroProjectForm login = Fixtures.NewProject(app, Fixtures.Folder("R1", "Weekly sales.", "R2", "Lock an account after three failed login attempts."),
                    Fixtures.Folder("LoginGuard", "Counts failed login attempts and locks the account on the third one.",
                                    "PasswordReset", "Resets the password of a locked account after the login fails.",
                                    "WeeklyReport", "Prints the weekly report of each account that failed a login."));
                // Of R2's words, WeeklyReport shares only account, fail and login. Once those
                // keywords are off it has no match and drops out, while LoginGuard and
                // PasswordReset still share lock with R2. WeeklyReport, the third low row, is made
                // current before the retrace.
                DataGridView high = Fixtures.Find<RequirementsPaneHigh>(login).Requirements, low = Fixtures.Find<RequirementsPaneLow>(login).Requirements;
                DataGridViewCell r1 = high.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "R1").Cells[0];
                DataGridViewCell r2 = high.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "R2").Cells[0];
                high.CurrentCell = r2;
                low.CurrentCell = low.Rows[2].Cells[0];
                Assert.Equal("WeeklyReport", low.CurrentCell.Value);
                foreach (string term in new[] { "account", "fail", "login" })
                    login.Project.HighLevelRequirements.FindByID("R2").Keywords.FindByTerm(term).Enabled = false;
                Fixtures.Menu(app.MainMenuStrip, "Actions", "Trace All").PerformClick();
                Assert.Equal(new object[] { "LoginGuard", "PasswordReset" }, low.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Moving to R1 and back to R2 refills the low-level grid, which must still leave
                // WeeklyReport out.
                high.CurrentCell = r1;
                high.CurrentCell = r2;
                Assert.Equal(new object[] { "LoginGuard", "PasswordReset" }, low.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            }
        }
    }
}
