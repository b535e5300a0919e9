/*
 * Offers a checklist of requirement-tracing reports and, on OK, writes the checked ones as plain
 * text and shows the result in a separate text window. The list entries are the ReportType member
 * names with underscores turned into spaces, and OnOk turns them back into enum values by the
 * reverse replacement, so each member name serves as both label and key. WriteReportTo walks the
 * document's high-level or low-level requirements and their candidate links, and it counts every
 * link whose status is anything other than "Not A Link" as a real trace. Each report starts with
 * the same banner of asterisks, project name and report title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.Retro.UI
{
    public class ReportDialog : CustomDialog.BaseDialog
    {
        private CheckedListBox chklstReports;
        /// <summary>
        /// Requirement set that every report reads; the constructor supplies it once.
        /// </summary>
        private RetroDocument _document;

        /// <summary>
        /// Members start at 1 and rise in declaration order, and Enum.GetNames returns them in
        /// value order, so the checklist lists them as declared; a new member's name must still
        /// read as a label once its underscores become spaces.
        /// </summary>
        public enum ReportType
        {
            RTM = 1,
            RTM_With_Text,
            Parents_with_no_children,
            Parents_with_no_children_with_text,
            Children_with_no_parents,
            Children_with_no_parents_with_text,
            Not_Satisfied,
            Not_Satisfied_with_Text,
        }

        /// <summary>
        /// Writes the reports in the order given and repeats any that appear twice. It closes
        /// reportWriter afterwards even when the array is empty, so the caller cannot write to it
        /// again.
        /// </summary>
        public void WriteReportTo(ReportType[] option, TextWriter reportWriter)
        {
            for (int i = 0; i < option.Length; i++)
            {
                switch (option[i])
                {
                    case ReportType.RTM:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : RTM");
                        reportWriter.WriteLine("*********************************************");
                        // Writes one line per high-level requirement: its ID and then the ID of
                        // each real link, with a tab after every ID, e.g. H1, tab, L3, tab, L7,
                        // tab.
                        foreach (IDocument r in _document.HighLevelRequirements)
                        {
                            reportWriter.Write(r.ID);
                            reportWriter.Write("\t");

                            foreach (ICandidateLink l in r.CandidateLinks)
                            {
                                // The status is compared exactly, so any other spelling or letter
                                // case counts as a real link.
                                if (l.LinkStatus != "Not A Link")
                                {
                                    reportWriter.Write(l.ID);
                                    reportWriter.Write("\t");
                                }
                            }
                            reportWriter.Write(Environment.NewLine);
                        }
                        // A blank line closes this report; most of the other reports end directly
                        // after their last row.
                        reportWriter.Write(Environment.NewLine);
                        break;
                    case ReportType.RTM_With_Text:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : RTM with text");
                        reportWriter.WriteLine("*********************************************");
                        foreach (IDocument r in _document.HighLevelRequirements)
                        {
                            reportWriter.Write(r.ID);
                            reportWriter.Write("\t");
                            reportWriter.Write(r.Status);
                            reportWriter.Write(Environment.NewLine);
                            // Carriage returns are dropped and line feeds become spaces, so a
                            // two-line description prints on a single line with its parts joined
                            // by a space.
                            reportWriter.Write(r.Description.Replace("\r", "").Replace("\n", " "));
                            reportWriter.Write(Environment.NewLine);

                            // Each real link gets its ID and status on one line and its flattened
                            // description on the next.
                            foreach (ICandidateLink l in r.CandidateLinks)
                            {
                                if (l.LinkStatus != "Not A Link")
                                {
                                    reportWriter.Write(l.ID);
                                    reportWriter.Write("\t");
                                    reportWriter.Write(l.LinkStatus);
                                    reportWriter.Write(Environment.NewLine);
                                    reportWriter.Write(l.Description.Replace("\r", "").Replace("\n", " "));
                                    reportWriter.Write(Environment.NewLine);
                                }
                            }
                            // A blank line separates one requirement's block from the next.
                            reportWriter.Write(Environment.NewLine);
                        }

                        break;
                    case ReportType.Parents_with_no_children:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : Parents With No Children");
                        reportWriter.WriteLine("*********************************************");
                        foreach (IDocument r in _document.HighLevelRequirements)
                        {
                            // Counts real links only; a requirement with no candidate links at all
                            // also ends at zero and is listed.
                            int found = 0;

                            foreach (ICandidateLink l in r.CandidateLinks)
                            {
                                if (l.LinkStatus != "Not A Link")
                                {
                                    found++;
                                }
                            }
                            if (found == 0)
                            {
                                reportWriter.Write(r.ID);
                                reportWriter.Write(Environment.NewLine);
                            }
                        }
                        break;
                    case ReportType.Parents_with_no_children_with_text:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : Parents With No Children With Text");
                        reportWriter.WriteLine("*********************************************");
                        // Repeats the same count as the plain variant and adds the status and
                        // flattened description of each listed requirement.
                        foreach (IDocument r in _document.HighLevelRequirements)
                        {
                            int found = 0;

                            foreach (ICandidateLink l in r.CandidateLinks)
                            {
                                if (l.LinkStatus != "Not A Link")
                                {
                                    found++;
                                }
                            }
                            if (found == 0)
                            {
                                reportWriter.Write(r.ID);
                                reportWriter.Write("\t");
                                reportWriter.Write(r.Status);
                                reportWriter.Write(Environment.NewLine);
                                reportWriter.Write(r.Description.Replace("\r", "").Replace("\n", " "));
                                reportWriter.Write(Environment.NewLine);
                            }
                        }
                        break;
                    case ReportType.Children_with_no_parents:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : List of children without parents");
                        reportWriter.WriteLine("*********************************************");
                        // The same test runs over low-level requirements, so a child is listed
                        // when none of its own candidate links is a real one.
                        foreach (IDocument r in _document.LowLevelRequirements)
                        {
                            int found = 0;

                            foreach (ICandidateLink l in r.CandidateLinks)
                            {
                                if (l.LinkStatus != "Not A Link")
                                {
                                    found++;
                                }
                            }
                            if (found == 0)
                            {
                                // Unlike the plain parents report, which prints only the ID, this
                                // plain report already prints the status.
                                reportWriter.Write(r.ID);
                                reportWriter.Write("\t");
                                reportWriter.Write(r.Status);
                                reportWriter.Write(Environment.NewLine);
                            }
                        }
                        break;
                    case ReportType.Children_with_no_parents_with_text:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : List of children without parents with text");
                        reportWriter.WriteLine("*********************************************");
                        foreach (IDocument r in _document.LowLevelRequirements)
                        {
                            int found = 0;

                            foreach (ICandidateLink l in r.CandidateLinks)
                            {
                                if (l.LinkStatus != "Not A Link")
                                {
                                    found++;
                                }
                            }
                            if (found == 0)
                            {
                                reportWriter.Write(r.ID);
                                reportWriter.Write("\t");
                                reportWriter.Write(r.Status);
                                reportWriter.Write(Environment.NewLine);
                                reportWriter.Write(r.Description.Replace("\r", "").Replace("\n", " "));
                                reportWriter.Write(Environment.NewLine);
                            }
                        }
                        break;
                    case ReportType.Not_Satisfied:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : List of not satisfied requirements");
                        reportWriter.WriteLine("*********************************************");

                        foreach (IDocument r in _document.HighLevelRequirements)
                        {
                            // Only high-level requirements are checked, and the status must match
                            // "Not Satisfied" exactly, letter case included.
                            if (r.Status == "Not Satisfied")
                            {
                                reportWriter.Write(r.ID);
                                reportWriter.Write("\t");
                                reportWriter.Write(r.Status);
                                reportWriter.Write(Environment.NewLine);
                            }
                        }
                        break;
                    case ReportType.Not_Satisfied_with_Text:
                        reportWriter.WriteLine("*********************************************");
                        reportWriter.Write("Project Name : ");
                        reportWriter.WriteLine(_document.Name);
                        reportWriter.WriteLine("Report Name : List of not satisfied requirements with text");
                        reportWriter.WriteLine("*********************************************");
                        foreach (IDocument r in _document.HighLevelRequirements)
                        {
                            if (r.Status == "Not Satisfied")
                            {
                                reportWriter.Write(r.ID);
                                reportWriter.Write("\t");
                                reportWriter.Write(r.Status);
                                reportWriter.Write(Environment.NewLine);
                                reportWriter.Write(r.Description.Replace("\r", "").Replace("\n", " "));
                                reportWriter.Write(Environment.NewLine);
                            }
                        }
                        break;


                }
            }
            // A StringWriter keeps its text after closing, and OnOk reads the report back from it
            // only after this call.
            reportWriter.Close();
        }

        public ReportDialog(RetroDocument document)
        {
            InitializeComponent();
            _document = document;

            cbCancel.Visible = false;
            Text = "Generate Reports";

            foreach (string s in Enum.GetNames(typeof(ReportType)))
            {
                // The labels are the member names with underscores as spaces; OnOk depends on
                // reversing exactly this replacement.
                chklstReports.Items.Add(s.Replace('_', ' '));
            }

            // Gives the checklist the focus so it takes keyboard input at once.
            chklstReports.Select();
        }

        protected override bool OnOk()
        {
            // CheckedItems follows list order, so reports come out in declaration order whatever
            // order they were ticked in; with none ticked, the shown report is empty.
            ReportType[] reportTypes = new ReportType[chklstReports.CheckedItems.Count];
            for (int i = 0; i < reportTypes.Length; i++)
            {
                // Spaces go back to underscores, e.g. "Parents with no children" becomes
                // Parents_with_no_children. Enum.Parse matches letter case by default, which works
                // because the label keeps the member's case.
                reportTypes[i] = (ReportType)Enum.Parse(typeof(ReportType), chklstReports.CheckedItems[i].ToString().Replace(" ", "_"));
            }

            // The whole report is built in memory and then handed to the text dialog as one
            // string.
            StringWriter writer = new StringWriter();
            WriteReportTo(reportTypes, writer);
            ShowTextDialog report = new ShowTextDialog();
            report.Text = "Report";
            report.Show(writer.ToString());

            // The report is shown before the base OK handling runs.
            return base.OnOk();
        }

        /// <summary>
        /// Adds the checklist beside the inherited OK button, Cancel button and line, moves OK to
        /// fit, then sets each of the four to child index 0 in turn, so the last one set ends up
        /// frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.chklstReports = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // cbOk
            // 
            this.cbOk.Location = new System.Drawing.Point(194, 222);
            // 
            // chklstReports
            // 
            this.chklstReports.FormattingEnabled = true;
            this.chklstReports.Location = new System.Drawing.Point(6, 12);
            this.chklstReports.Name = "chklstReports";
            this.chklstReports.Size = new System.Drawing.Size(376, 199);
            this.chklstReports.TabIndex = 13;
            // 
            // ReportDialog
            // 
            this.ClientSize = new System.Drawing.Size(390, 251);
            this.Controls.Add(this.chklstReports);
            this.Name = "ReportDialog";
            this.Controls.SetChildIndex(this.chklstReports, 0);
            this.Controls.SetChildIndex(this.cbOk, 0);
            this.Controls.SetChildIndex(this.cbCancel, 0);
            this.Controls.SetChildIndex(this.Line1, 0);
            this.ResumeLayout(false);
        }
    }
}
