using System;
using System.Windows.Forms;

namespace org.dorrolio.Retro.UI
{
    class RequirementRichTextBox : RichTextBox
    {
        private ContextMenu mnuContext = new ContextMenu();

        public int FontSize
        {
	        get { return _fontSize; }
	        set 
			{
				if (this.Rtf != null)
				{
					// Every size marker, that of text just appended at the default size included
					// (\fs17 on Windows, \fs16 on Mono, which also rounds sizes to whole points), is
					// set to the new size. \fs counts half-points, so 25 is 12.5 pt.
					this.Rtf = System.Text.RegularExpressions.Regex.Replace(this.Rtf, @"\\fs\d+", @"\fs" + value.ToString());
				}
				_fontSize = value; 
			}
        }
        private int _fontSize = 25;

		public string HighlightText
		{
			get { return _highlightText; }
			set
			{
				_highlightText = value;
				this.Highlight(value);
			}
		}
		private string _highlightText;


		public RequirementRichTextBox()
        {
            this.BackColor = System.Drawing.Color.White;
			this.MouseDown += new MouseEventHandler(RequirementRichTextBox_MouseDown);

			mnuContext.MenuItems.Add("Text Bigger", new EventHandler(this.TextBiggerAction));
			mnuContext.MenuItems.Add("Text Smaller", new EventHandler(this.TextSmallerAction));
		}

		public void AppendRequirement(string reqID, string reqDesc)
		{
			string idformat = @"\b\f0 " + reqID + @"\b0 \par\par ";
			// The ID is inserted one character before the last closing brace, which keeps it
			// inside the RTF group.
			this.Rtf = this.Rtf.Insert(this.Rtf.LastIndexOf(@"}") - 1, idformat);
			this.AppendText(Environment.NewLine);
			this.AppendText(reqDesc);
			// Assigning the same size runs the setter again, so the size marker of the text just
			// appended is raised to the current size.
			this.FontSize = this.FontSize;
			this.Highlight(this.HighlightText);
		}

		private void RequirementRichTextBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				mnuContext.Show(this, new System.Drawing.Point(e.X, e.Y));
		}


		private void TextBiggerAction(object sender, EventArgs e)
        {
            // Each step adds 3 half-points, which is 1.5 pt.
            this.FontSize = this.FontSize + 3;
        }


        private void TextSmallerAction(object sender, EventArgs e)
        {
            // The text never shrinks below 2 pt, so it stays visible and its size marker valid.
            if (this.FontSize > 4)
                this.FontSize = this.FontSize - 3;
        }

	 
	    public void Highlight(String findText)
	    {
		    // this keeps track of the cursor position
		    int selectStart = this.SelectionStart;
		    int selectLenght = this.SelectionLength;

		    // just in case somebody tris to do something while we are messing with the text
		    this.SuspendLayout();
		    try
		    {
			    // All text is reset to white first, so terms from an earlier search lose their
			    // highlight.
			    this.SelectAll();
			    // clear any previous highlighting
			    this.SelectionBackColor = System.Drawing.Color.White;

			    if (findText != null && findText.Length > 0)
			    {
				    // handle multi-term mode.
				    foreach (String term in findText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				    {
					    // highlight all the matches
					    int lastIndex, found;
					    // Each match is selected from the index Find returns, and the next search
					    // resumes right after it, so every occurrence of a term gets a yellow
					    // background.
					    for (lastIndex = 0; (found = this.Find(term, lastIndex, RichTextBoxFinds.None)) > -1; lastIndex = found + term.Length)
					    {
						    // This stops the loop once the search position has reached the end of
						    // the text.
						    if (lastIndex == this.Text.Length)
							    break;

						    this.Select(found, term.Length);
						    this.SelectionBackColor = System.Drawing.Color.Yellow;
					    }

				    }
			    }
    		
			    // restore cursor place
			    this.SelectionStart = selectStart;
			    this.SelectionLength = selectLenght;
		    }
		    finally
		    {
			    this.ResumeLayout();
		    }
	    }
    }
}
