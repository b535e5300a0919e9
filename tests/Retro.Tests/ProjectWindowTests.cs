/*
 * Exercises a project window through its panes, menus and dialogs. Every test gets a fresh main
 * window holding one new project built from the fixture folders, and the constructor finds its
 * high- and low-level requirement panes once. xUnit makes a new instance for each test and calls
 * Dispose after it, so no window carries over between tests. The private helpers act for the user:
 * Select makes a row current by its ID, Tab switches a pane's tab by caption, Search types into
 * the keyword box and presses Enter, Shown reads the IDs of visible rows, and Log reads the action
 * log. Protected or private event methods are called through reflection wherever a real mouse or
 * key event would be needed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using org.dorrolio.Retro.UI;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Data;
using Xunit;

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// The project window's panes, menus and dialogs, used through the main window.
    /// </summary>
    public class ProjectWindowTests : IDisposable
    {
        /// <summary>
        /// The field is created before the constructor body runs, so the constructor can open a
        /// project in it.
        /// </summary>
        private readonly RetroApplication app = Fixtures.App();
        private readonly RetroProjectForm form;
        private readonly RequirementsPaneHigh high;
        private readonly RequirementsPaneLow low;

        public ProjectWindowTests()
        {
            form = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low());
            high = Fixtures.Find<RequirementsPaneHigh>(form);
            low = Fixtures.Find<RequirementsPaneLow>(form);
        }

        /// <summary>
        /// Runs after each test and disposes that test's main window.
        /// </summary>
        public void Dispose()
        {
            app.Dispose();
        }

        /// <summary>
        /// Rows are matched on the pane's own ID column, whose name differs between the two panes.
        /// First throws when no row has the ID, which fails the test.
        /// </summary>
        private static DataGridViewRow Row(RequirementsPane pane, string id)
        {
            return pane.Requirements.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[pane.IDColumnName].Value == id);
        }

        private static void Select(RequirementsPane pane, string id)
        {
            // Making the ID cell current selects the requirement, as a click on it would.
            pane.Requirements.CurrentCell = Row(pane, id).Cells[pane.IDColumnName];
        }

        private static TabPage Tab(RequirementsPane pane, string text)
        {
            // Setting SelectedTab on the pane's first TabControl runs the same tab change that a
            // click does.
            TabControl tabs = Fixtures.Find<TabControl>(pane);
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == text);
            return tabs.SelectedTab;
        }

        private static void Search(RequirementsPane pane, string text, bool boolean)
        {
            TabPage page = Tab(pane, "By Keyword");
            // The check box on the By Keyword tab chooses between a word search and a Boolean
            // expression.
            Fixtures.Find<CheckBox>(page).Checked = boolean;
            TextBox box = Fixtures.Find<TextBox>(page);
            box.Text = text;
            // Enter in the search box searches.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        private static string[] Shown(RequirementsPane pane)
        {
            // Only visible rows count, because searches and filters hide rows. The IDs are sorted
            // so the checks do not depend on grid order.
            return pane.Requirements.Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
                .Select(r => (string)r.Cells[pane.IDColumnName].Value).OrderBy(id => id).ToArray();
        }

        private static string[] Log()
        {
            // Each line of the log is time, element and action, as
            // LoggerWritesAHeaderAndATimedRowPerAction checks.
            return File.ReadAllLines(RetroDocument.ActionLogger.filePath);
        }

        [Fact]
        public void SelectingARequirementShowsItsTextAndItsLinksByWeightAndLogsIt()
        {
            // Selecting REQ2 shows its text, refills the low-level grid with its candidate links,
            // and writes a Selected line to the log.
            Select(high, "REQ2");

            Assert.Contains("The user shall print the monthly billing report.", high.Descriptions.Text);
            double[] weights = low.Requirements.Rows.Cast<DataGridViewRow>().Select(r => (double)r.Cells["Weight"].Value).ToArray();
            Assert.Equal("BillingReport", low.Requirements.Rows[0].Cells["LowLevelID"].Value);
            // The weights read in grid order must equal themselves sorted from high to low, which
            // proves the grid is ranked by weight.
            Assert.Equal(weights.OrderByDescending(w => w), weights);
            // The last log line naming a requirement must be REQ2's selection.
            Assert.EndsWith(",REQ2,Selected", Log().Last(l => l.Contains(",REQ")));

            Tab(low, "All");
            // The All tab lists every low-level element, ConfigLoader included, and shows its
            // status as Default.
            Assert.Equal(new[] { "BillingReport", "ConfigLoader", "PasswordHasher" }, Shown(low));
            Assert.Equal("Default", Row(low, "ConfigLoader").Cells["LowLevelStatus"].Value);

            // A click on a row header, or on the top-left cell, is on no column and is passed over.
            foreach (RequirementsPane pane in new RequirementsPane[] { high, low })
                foreach (int row in new[] { 0, -1 })
                    pane.GetType().GetMethod("Requirements_CellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pane,
                        new object[] { pane.Requirements, new DataGridViewCellMouseEventArgs(-1, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        [Fact]
        public void KeywordSearchHidesRowsThatDoNotMatchByWordsOrByExpression()
        {
            Select(high, "REQ2");
            // With REQ2 selected, searching the low-level pane for printer leaves only
            // BillingReport visible.
            Search(low, "printer", false);
            Assert.Equal(new[] { "BillingReport" }, Shown(low));

            // Word search ignores case, so monthly REPORT matches REQ2 alone.
            Search(high, "monthly REPORT", false);
            Assert.Equal(new[] { "REQ2" }, Shown(high));
            // Coming back to the tab searches again and keeps the search terms highlighted.
            Tab(high, "All");
            Tab(high, "By Keyword");
            Assert.Equal(new[] { "REQ2" }, Shown(high));
            // HighlightText is read through reflection from the description box, and it must still
            // hold the terms after the tab round trip.
            Assert.Equal("monthly REPORT", high.Descriptions.GetType().GetProperty("HighlightText").GetValue(high.Descriptions));

            // With the box ticked, the text is parsed as a Boolean expression. REQ2 contains user,
            // so only REQ1 remains, and the search is logged under the HighLevelID column name.
            Search(high, "(print or hash) and not user", true);
            Assert.Equal(new[] { "REQ1" }, Shown(high));
            Assert.Contains(Log(), l => l.EndsWith(",HighLevelID,Boolean Keyword search: (print or hash) and not user"));

        }
        [Fact]
        public void ScoreFilterNarrowsTheRowsAndGivesThemBackInACommaDecimalCulture()
        {
            // The filter is tried on its own grid, bound to a table of three float weights, so the
            // counts do not depend on any project's scores.
            System.Data.DataTable scores = new System.Data.DataTable();
            scores.Columns.Add("Weight", typeof(float));
            foreach (float weight in new[] { 0.75f, 0.5f, 0.25f })
                scores.Rows.Add(weight);
            FilterDataGridView filter = new FilterDataGridView { FilterColumnName = "Weight", TargetDataGrid = new DataGridView { DataSource = scores } };
            // Reads one of the filter's private controls by its field name.
            Func<string, Control> input = name => (Control)typeof(FilterDataGridView).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filter);
            // The thread culture is switched to German, whose decimal separator is a comma. The
            // finally block restores it so later tests on this thread see the old culture.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The slider is moved to 50, then back to 0.
                TrackBar slider = (TrackBar)input("tbarFilter");
                foreach (int value in new[] { 50, 0 })
                {
                    slider.Value = value;
                    // Setting Value raises ValueChanged but not Scroll, so OnScroll is called to
                    // stand in for a drag. The DefaultView count is the number of rows the filter
                    // leaves: one of three at 50, all three at 0.
                    typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slider, new object[] { EventArgs.Empty });
                    Assert.Equal(value == 0 ? 3 : 1, scores.DefaultView.Count);
                }

                ((RadioButton)input("rbFilterTopN")).Checked = true;
                // In top-N mode the row count follows the text box: 1 keeps one row and 2 keeps
                // two.
                input("tbFilterTopN").Text = "1";
                Assert.Equal(1, scores.DefaultView.Count);
                input("tbFilterTopN").Text = "2";
                Assert.Equal(2, scores.DefaultView.Count);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StatusesAreMarkedInTheGridsColouredAndLogged()
        {
            DataGridViewCell status = Row(high, "REQ1").Cells["HighLevelStatus"];
            // The status cell is edited the way a user does it: begin the edit, pick an item in
            // the combo box, then end the edit.
            high.Requirements.CurrentCell = status;
            high.Requirements.BeginEdit(true);
            ((ComboBox)high.Requirements.EditingControl).SelectedItem = "Satisfied";
            high.Requirements.EndEdit();
            // Ending the edit writes the status into the document and logs the mark.
            Assert.Equal("Satisfied", form.Project.HighLevelRequirements.FindByID("REQ1").Status);
            Assert.Contains(Log(), l => l.EndsWith(",REQ1,Marked Satisfied"));
            // The reused combo can report a change while it holds no item; nothing is marked then.
            typeof(RequirementsPaneHigh).GetMethod("comboBox_SelectedValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(high, new object[] { new ComboBox(), EventArgs.Empty });

            // In the All tab a link is made when a row marked off Default loses the selection.
            Tab(low, "All");
            low.Requirements.CurrentCell = Row(low, "ConfigLoader").Cells["LowLevelStatus"];
            low.Requirements.BeginEdit(true);
            ((ComboBox)low.Requirements.EditingControl).SelectedItem = "Link";
            low.Requirements.EndEdit();
            // Selecting BillingReport moves the selection off ConfigLoader, which is the moment
            // its Link mark is applied. The link is then found under REQ1.
            Select(low, "BillingReport");
            ICandidateLink link = form.Project.HighLevelRequirements.FindByID("REQ1").CandidateLinks.FindByLowLevelID("ConfigLoader");
            Assert.Equal("Link", link.LinkStatus);

            link.LinkStatus = "Not A Link";
            Tab(low, "By Recommendation");
            System.Drawing.Color colour = System.Drawing.Color.Empty;
            low.Requirements.CellFormatting += (sender, e) => colour = e.CellStyle.BackColor;
            // Reading FormattedValue raises CellFormatting, which records the row's back colour. A
            // Not A Link row must show red in the By Recommendation tab.
            object value = Row(low, "ConfigLoader").Cells["LowLevelID"].FormattedValue;
            Assert.Equal(System.Drawing.Color.Red, colour);
        }

        [Fact]
        public void KeywordsDialogUnticksAndAddsStemmedKeywordsAndLogsThem()
        {
            IDocument req1 = form.Project.HighLevelRequirements.FindByID("REQ1");
            // The dialog's steps are registered before the click that opens it, and they run once
            // the dialog shows.
            Fixtures.WhenShown<KeywordDialog>(dialog =>
            {
                DataGridView keywords = Fixtures.Find<DataGridView>(dialog);
                DataGridViewRow salt = keywords.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Keyword"].Value == "salt");
                // The first blank row under the keywords is clicked, typed into and left with Enter.
                keywords.CurrentCell = keywords.Rows[req1.Keywords.Count].Cells["Keyword"];
                keywords.BeginEdit(true);
                keywords.EditingControl.Text = "Encryption";
                // ProcessDialogKey with Enter commits the typed cell, as pressing the Enter key
                // would.
                typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(keywords, new object[] { Keys.Enter });
                // salt is unticked, and OK pressed without leaving its row.
                keywords.CurrentCell = salt.Cells["Include"];
                keywords.BeginEdit(true);
                ((DataGridViewCheckBoxCell)keywords.CurrentCell).EditingCellFormattedValue = false;
                // Setting EditingCellFormattedValue changed the tick only inside the open edit, so
                // pressing OK must commit it.
                dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });

            // A click on REQ1's Keywords cell opens the keyword dialog. OnCellMouseClick is
            // protected, so it is called through reflection.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(high.Requirements,
                new object[] { new DataGridViewCellMouseEventArgs(high.Requirements.Columns["Keywords"].Index, Row(high, "REQ1").Index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });

            // The typed Encryption is kept as its stem encrypt, is enabled, and is added to the
            // project vocabulary.
            Assert.True(req1.Keywords.FindByTerm("encrypt").Enabled);
            Assert.False(req1.Keywords.FindByTerm("salt").Enabled);
            Assert.True(form.Project.Vocabulary.ContainsKey("encrypt"));
            Assert.Contains(Log(), l => l.EndsWith(",REQ1,Keyword: 'salt' unchecked"));
            Assert.Contains(Log(), l => l.EndsWith(",REQ1,Keyword: 'encrypt' added"));
        }
        [Fact]
        public void AutolinkTurnsDefaultLinksAtTheThresholdIntoAutoLinksAndBack()
        {
            Select(high, "REQ1");
            ICandidateLink[] links = form.Project.HighLevelRequirements.SelectMany(d => d.CandidateLinks).ToArray();
            // These two asserts make sure some weights lie on each side of 0.6, so the threshold
            // really splits the links.
            Assert.Contains(links, l => l.Weight >= 0.6);
            Assert.Contains(links, l => l.Weight < 0.6);
            ToolStripMenuItem sixty = Fixtures.Menu(app.MainMenuStrip, "Actions", "Autolink", "> 60%");

            // The first click marks every link at or above 0.6 as AutoLink and leaves the rest
            // Default. With REQ1 selected, the grid's top row shows the new status.
            sixty.PerformClick();
            Assert.All(links, l => Assert.Equal(l.Weight >= 0.6 ? "AutoLink" : "Default", l.LinkStatus));
            Assert.Equal("AutoLink", low.Requirements.Rows[0].Cells["LowLevelStatus"].Value);

            // A second click on the same item returns every AutoLink to Default.
            sixty.PerformClick();
            Assert.All(links, l => Assert.Equal("Default", l.LinkStatus));
        }

        [Fact]
        public void IncludeNumbersTurnsNumericKeywordsOffAndOn()
        {
            // Both levels contain the number 3, and Retry and Retries are both kept as the stem
            // retri.
            RetroProjectForm numbered = Fixtures.NewProject(app, Fixtures.Folder("R", "Retry 3 times"), Fixtures.Folder("L", "Retries 3 times"));
            IDocumentTerm three = numbered.Project.LowLevelRequirements[0].Keywords.FindByTerm("3");
            ToolStripMenuItem numbers = Fixtures.Menu(app.MainMenuStrip, "Actions", "Include Numbers in Trace");

            // The first click turns off numeric keywords while word keywords stay enabled; the
            // second click turns them back on.
            numbers.PerformClick();
            Assert.False(three.Enabled);
            Assert.True(numbered.Project.LowLevelRequirements[0].Keywords.FindByTerm("retri").Enabled);
            numbers.PerformClick();
            Assert.True(three.Enabled);
        }

        [Fact]
        public void SwitchMatchesSwapsTheLevelsAndKeepsDecidedLinksReversed()
        {
            IDocument req1 = form.Project.HighLevelRequirements.FindByID("REQ1");
            ICandidateLink decided = req1.CandidateLinks.FindByLowLevelID("PasswordHasher");
            // Only this link is decided; the REQ2 link left at Default is not.
            decided.LinkStatus = "Link";
            ICandidateLink undecided = form.Project.HighLevelRequirements.FindByID("REQ2").CandidateLinks.FindByLowLevelID("BillingReport");

            // After the switch, the former low-level documents are the high-level ones, as the
            // very same objects. The decided link is kept with its ends reversed, and undecided
            // links are dropped.
            Fixtures.Menu(app.MainMenuStrip, "Actions", "Switch Matches").PerformClick();

            Assert.Equal(new[] { "BillingReport", "ConfigLoader", "PasswordHasher" }, Shown(high));
            IDocument hasher = form.Project.HighLevelRequirements.FindByID("PasswordHasher");
            Assert.Same(req1, form.Project.LowLevelRequirements.FindByID("REQ1"));
            Assert.Same(req1, decided.LowLevelDoc);
            Assert.Same(decided, hasher.CandidateLinks.FindByLowLevelID("REQ1"));
            Assert.DoesNotContain(form.Project.HighLevelRequirements.SelectMany(d => d.CandidateLinks), l => l == undecided);

            // Switching back, when the level that moves up is the smaller one, restores the levels and the link.
            Fixtures.Menu(app.MainMenuStrip, "Actions", "Switch Matches").PerformClick();
            Assert.Equal(new[] { "REQ1", "REQ2" }, Shown(high));
            Assert.Same(hasher, form.Project.LowLevelRequirements.FindByID("PasswordHasher"));
            Assert.Same(decided, req1.CandidateLinks.FindByLowLevelID("PasswordHasher"));
            Assert.Same(hasher, decided.LowLevelDoc);

            // A project with no high-level requirement switches too.
            RetroProjectForm empty = Fixtures.NewProject(app, Fixtures.Folder(), Fixtures.Low());
            // The menu acts on the newest window, the empty project, whose three low-level
            // elements move up.
            Fixtures.Menu(app.MainMenuStrip, "Actions", "Switch Matches").PerformClick();
            Assert.Equal(3, empty.Project.HighLevelRequirements.Count);
        }

        [Fact]
        public void ShowXmlListsEachLinkWithItsStatusAndWeight()
        {
            ICandidateLink link = form.Project.HighLevelRequirements.FindByID("REQ2").CandidateLinks.FindByLowLevelID("BillingReport");
            link.LinkStatus = "Not A Link";
            string shown = null;
            // The dialog's text is read when it shows, and the dialog is then closed so the menu
            // click can return.
            Fixtures.WhenShown<ShowTextDialog>(dialog =>
            {
                shown = Fixtures.Find<RichTextBox>(dialog).Text;
                dialog.Close();
            });

            Fixtures.Menu(app.MainMenuStrip, "Actions", "Show XML").PerformClick();

            // Each requirement is written with its status in freeze, which is Not Satisfied by
            // default. Each link is written with its status in change and its weight as text.
            Assert.Contains("<high id=\"REQ2\" freeze=\"Not Satisfied\">", shown);
            Assert.Contains("<low id=\"BillingReport\"><weight change=\"Not A Link\">" + link.Weight + "</weight></low>", shown);
        }

        [Fact]
        public void CopyAndSelectAllWorkOnTheFocusedTextOrGrid()
        {
            Select(high, "REQ2");
            // Select All and Copy act on whichever control has focus: first the description box,
            // then the low-level grid, whose copy gives BillingReport.
            high.Descriptions.Focus();
            Fixtures.Menu(app.MainMenuStrip, "Edit", "Select All").PerformClick();
            Assert.Equal(high.Descriptions.Text, high.Descriptions.SelectedText);
            Fixtures.Menu(app.MainMenuStrip, "Edit", "Copy").PerformClick();
            Assert.Contains("The user shall print the monthly billing report.", Clipboard.GetText());

            low.Requirements.Focus();
            Fixtures.Menu(app.MainMenuStrip, "Edit", "Copy").PerformClick();
            Assert.Equal("BillingReport", Clipboard.GetText().Trim());

            // After a dialog of the window has closed, the text is clicked into again: the click
            // selects it and puts the caret in it.
            Fixtures.WhenShown<KeywordDialog>(dialog => dialog.Close());
            // The Keywords click opens the dialog, which closes at once. The description box is
            // then focused and clicked with a mouse down and up at 20,20 before Select All and
            // Copy run.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(high.Requirements,
                new object[] { new DataGridViewCellMouseEventArgs(high.Requirements.Columns["Keywords"].Index, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            high.Descriptions.Select();
            foreach (string mouse in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(mouse, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(high.Descriptions, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0) });
            Fixtures.Menu(app.MainMenuStrip, "Edit", "Select All").PerformClick();
            Fixtures.Menu(app.MainMenuStrip, "Edit", "Copy").PerformClick();
            Assert.Equal(high.Descriptions.Text, Clipboard.GetText());
        }

        [Fact]
        public void TextBiggerAndSmallerChangeTheRequirementTextSize()
        {
            Select(high, "REQ1");
            RichTextBox text = high.Descriptions;
            // The context menu is the description box's private mnuContext field.
            ContextMenu menu = (ContextMenu)text.GetType().GetField("mnuContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(text);
            // The size is read from the font of the whole selection, so it measures all of the
            // text.
            Func<float> size = () => { text.SelectAll(); return text.SelectionFont.Size; };
            float before = size();

            menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Text Bigger").PerformClick();
            Assert.True(size() > before);
            menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Text Smaller").PerformClick();
            // Bigger followed by Smaller must return to exactly the starting size.
            Assert.Equal(before, size());
        }

        [Fact]
        public void CloseAsksFirstTheWindowMenuListsTheProjectsAndExitEnds()
        {
            RetroProjectForm second = Fixtures.NewProject(app, Fixtures.High(), Fixtures.Low());
            ToolStripMenuItem window = Fixtures.Menu(app.MainMenuStrip, "Window");
            window.ShowDropDown();
            // The Window drop-down is opened so its list is filled as on a real click; it must
            // show one item for each of the two project windows.
            Assert.Equal(2, window.DropDownItems.Count);
            window.HideDropDown();

            // Close asks for confirmation. The Yes button is found with its mnemonic & stripped,
            // and it is clicked when the box shows.
            Fixtures.WhenShown<Form>(box => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            Fixtures.Menu(app.MainMenuStrip, "File", "Close").PerformClick();
            // Close acts on the second, active project window and leaves the first one open.
            Assert.True(second.IsDisposed);
            Assert.Equal(new[] { form }, app.MdiChildren);

            Fixtures.Menu(app.MainMenuStrip, "File", "Exit").PerformClick();
            Assert.True(app.IsDisposed);
        }
    }
}
