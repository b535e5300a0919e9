/*
 * One term's entry within a document: the term, its frequency in that document and its current
 * weight, plus public fields for the original weight and the positive and negative weight sums and
 * counts.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class DocumentTerm : IDocumentTerm
    {
        private ITerm _term;

        public ITerm Term
        {
            get { return _term; }
            set { _term = value; }
        }
        private int _frequency;

        public int Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }
        private double _weight;

        public double Weight
        {
            get { return _weight; }
            set 
            { 
                _weight = value;
                // Captures the first nonzero weight as OriginalWeight. Setting 0.4 and then 0.9
                // leaves OriginalWeight at 0.4, while setting 0 first leaves it at 0 until a
                // nonzero value arrives.
                if (OriginalWeight == 0)
                    OriginalWeight = value;
            }
        }

        public double OriginalWeight;
        public double PositiveWeightModifiers;
        public double PositiveWeightNormalizer;
        public double NegativeWeightModifiers;
        public double NegativeWeightNormalizer;

        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }



        public DocumentTerm() { }
        public DocumentTerm(ITerm term)
        {
            this.Term = term;
        }
        /// <summary>
        /// Gives an empty string when no term or text is set, so display code never gets null.
        /// </summary>
        public override string ToString()
        {
            if (Term != null && Term.Text != null)
                return Term.Text;
            else
                return string.Empty;
        }
    }
}
