using System;
using System.Drawing;
using System.Drawing.Text;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Data;
using System.Drawing.Printing;

namespace org.dorrolio.Retro.UI
{
    public class RetroPrintDocument : PrintDocument
    {
        private RetroDocument _project;
        /// <summary>
        /// Page position carried between OnPrintPage calls: the first high-level row and first
        /// low-level column still to print.
        /// </summary>
        private int startrow, startcol;
        /// <summary>
        /// Both symbols are drawn in the symbol font set below, so their printed shape comes from
        /// that font, not the letter.
        /// </summary>
        private static string acceptSymbol = "P";
        private static string rejectSymbol = "X";

        public RetroDocument Project
        {
            get { return _project; }
            set { _project = value; }
        }
 
        public RetroPrintDocument()
            : base()
        {
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Reset here so a second print or preview starts again at the first cell.
            startrow = 0;
            startcol = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            if (Project == null)
                return;
            Graphics g = e.Graphics;
            Font fnt = new Font("Arial", 11, GraphicsUnit.Point);

            float rowHeight = fnt.Height + 4;

            float maxLow = 0.0f;
            // Find header column
            int i = startcol;
            // Low-level IDs are drawn vertically, so the widest one from startcol sets the header
            // height; adding the top margin makes maxLow the y where the grid rows start.
            for (; i < Project.LowLevelRequirements.Count; i++)
            {
                maxLow = Math.Max(maxLow, g.MeasureString(Project.LowLevelRequirements[i].ID, fnt).Width);
            }
            maxLow += e.MarginBounds.Top;

            float width = 0;
            float height = 0;
            i = startrow;
            for (; i < Project.HighLevelRequirements.Count; i++)
            {

                IDocument hld = Project.HighLevelRequirements[i];
                if (height + maxLow + (fnt.Height + 4.0f) > e.MarginBounds.Bottom)
                    break;
                SizeF msize = g.MeasureString(hld.ID, fnt);
                width = Math.Max(width, msize.Width);
                height += fnt.Height + 4;
            }
            Rectangle exSize = e.MarginBounds;
            // The number of columns that fit. With a margin width of 650, header width 80 and a
            // 22-unit cell, (650-80-8)/22 gives 25 columns.
            int columns = (int)((exSize.Width - width - 8) / (fnt.Height + 4));
            // Clamped to the columns still left in this row band.
            columns = Math.Min(columns, Project.LowLevelRequirements.Count - startcol);
            float columnsWidth = columns * (fnt.Height + 4) + 2;

            width += e.MarginBounds.Left;
            height -= 8;
            float yHPos = maxLow;
            int rows = 0;

            // Draw the Row Header
            for (i = startrow; i < Project.HighLevelRequirements.Count; i++)
            {
                IDocument hld = Project.HighLevelRequirements[i];
                rows++;
                g.DrawString(hld.ID, fnt, Brushes.Black, e.MarginBounds.Left, yHPos, new StringFormat(StringFormatFlags.NoClip));
                yHPos += rowHeight;
                if (yHPos > maxLow + height)        // Have more rows then page can handle force new page
                    break;
                g.DrawLine(Pens.Black, e.MarginBounds.Left, yHPos - 2, width + columnsWidth, yHPos - 2);
            }
            // Box around row set
            g.DrawRectangle(Pens.Black, e.MarginBounds.Left, maxLow - 2, width - e.MarginBounds.Left + columnsWidth, yHPos - maxLow - 2);

            float xHPos = width + 2;

            // Draw the column headers
            for (i = startcol; i < Project.LowLevelRequirements.Count && i < startcol + columns; i++)
            {
                // draw vertical line
                g.DrawLine(Pens.Black, xHPos - 2, e.MarginBounds.Top, xHPos - 2, (maxLow + height + 4));

                IDocument lld = Project.LowLevelRequirements[i];
                string st = lld.ID;
                g.DrawString(st, fnt, Brushes.Black, xHPos, e.MarginBounds.Top, new StringFormat(StringFormatFlags.DirectionVertical));
                if (xHPos > e.MarginBounds.Right)
                    break;
                xHPos += rowHeight;
            }
            // Box around column set
            g.DrawRectangle(Pens.Black, width, e.MarginBounds.Top, columnsWidth, maxLow - e.MarginBounds.Top + height + 4);

            // Each font made for the page is disposed when it is no longer drawn with.
            fnt.Dispose();
            using (Font symbols = new Font("Wingdings 2", 14, GraphicsUnit.Point))
                fnt = new Font(symbols, FontStyle.Bold);

            for (i = startcol; i < Project.LowLevelRequirements.Count && i < startcol + columns; i++)
            {
                // Only the rows whose headers were drawn on this page get cells.
                for (int j = startrow; j < Project.HighLevelRequirements.Count && j - startrow < rows; j++)
                {
                    ICandidateLink cl = Project.HighLevelRequirements[j].CandidateLinks.FindByHighLevelDocLowLevelDoc(Project.HighLevelRequirements[j],Project.LowLevelRequirements[i]);
                    if (cl != null)
                    {
                        // Statuses are compared exactly; any status other than "Link" or "Not A
                        // Link" leaves the cell blank.
                        if (cl.LinkStatus.Equals("Link"))
                            g.DrawString(acceptSymbol, fnt, Brushes.Green, (i - startcol) * rowHeight + width, (j - startrow) * rowHeight + maxLow + 2);
                        else if (cl.LinkStatus.Equals("Not A Link"))
                            g.DrawString(rejectSymbol, fnt, Brushes.Red, (i - startcol) * rowHeight + width - 2, (j - startrow) * rowHeight + maxLow);
                    }
                }
            }
            fnt.Dispose();
            // Pages run across all column bands of a row band before moving down. With 30
            // low-level items and 25 columns per page, page 1 prints columns 0-24 and page 2
            // prints 25-29. Then startrow advances by rows and startcol returns to 0.
            startcol += columns;
            if (startcol >= Project.LowLevelRequirements.Count)
            {
                startrow += rows;
                startcol = 0;
            }
            if (startcol == 0)
                e.HasMorePages = startrow < Project.HighLevelRequirements.Count;
            else
                e.HasMorePages = startcol < Project.LowLevelRequirements.Count;
        }
    }
}
