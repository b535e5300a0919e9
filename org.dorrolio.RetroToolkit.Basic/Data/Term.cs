/*
 * Holds one vocabulary entry as plain mutable properties with no validation: text, ID, occurrence
 * and document counts, a file base tag and a modifier. DocumentAnalyzerBasic creates one Term per
 * new stem, raises its counts and retags its file base, and TermCollection.ResetIDs numbers it
 * afterwards.
 */
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class Term : ITerm
    {
        #region ITerm Members
        /// <summary>
        /// Unnumbered terms hold int.MaxValue until TermCollection.ResetIDs assigns them.
        /// </summary>
        private int _id = int.MaxValue;
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        private int _frequency;

        public int Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }
        /// <summary>
        /// With Frequency, a term seen three times across two documents ends with Frequency 3 and
        /// DocNumber 2.
        /// </summary>
        private int _docNumber;

        public int DocNumber
        {
            get { return _docNumber; }
            set { _docNumber = value; }
        }
        /// <summary>
        /// New terms default to the Low_Level_Document_Only file base until the analyzer retags them.
        /// </summary>
        private DocFileBase _fileBase = DocFileBase.Low_Level_Document_Only;

        public DocFileBase FileBase
        {
            get { return _fileBase; }
            set { _fileBase = value; }
        }
        /// <summary>
        /// Modifier is stored only; nothing here reads it.
        /// </summary>
        private double _modifier;

        public double Modifier
        {
            get { return _modifier; }
            set { _modifier = value; }
        }
        #endregion

        #region Constructors
        public Term() { }
        /// <summary>
        /// The analyzer passes the stemmed token, which is also the term's key in the vocabulary.
        /// </summary>
        public Term(string text)
        {
            Text = text;
        }
        #endregion

        #region Additional Methods
        /// <summary>
        /// A null Text, which the setter or this constructor allows, yields an empty string instead
        /// of null.
        /// </summary>
        public override string ToString()
        {
            if (Text != null)
                return Text;
            else
                return string.Empty;
        }
        #endregion
    }
}
