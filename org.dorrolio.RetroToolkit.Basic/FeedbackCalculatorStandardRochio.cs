using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic
{
    /// <summary>
    /// Rocchio relevance feedback: new weight = alpha*original + beta*mean weight in linked docs -
    /// gamma*mean weight in rejected docs.
    /// </summary>
    public class FeedbackCalculatorStandardRochio : ICandidateLinkFeedbackCalculator
    {
        #region Private Instance Variables
        private double _alpha = 1.0;
        private double _beta = 1.75;
        private double _gamma = 1.0;
        #endregion

        public FeedbackCalculatorStandardRochio()
        {
        }

        public FeedbackCalculatorStandardRochio(double alpha, double beta, double gamma)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
        }

        public void calculateCandidateLinkFeedback(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            //first calculate the W(t, q) for each high level document rejecting defaults
            foreach (Document d in highDocs)
            {
                foreach (DocumentTerm dt in d.Keywords)
                {
                    dt.NegativeWeightModifiers = 0;
                    dt.NegativeWeightNormalizer = 0;
                    dt.PositiveWeightModifiers = 0;
                    dt.PositiveWeightNormalizer = 0;
                }
                //the notion here is to add up all weights for all terms in the document 
                //and average over all the relevant and non-relevant low level docs w(t,d)
                foreach (CandidateLink cl in d.CandidateLinks)
                {
                    // Default links carry no reviewer decision and are ignored; any status other
                    // than Default or Not A Link counts as relevant.
                    if (cl.LinkStatus == "Default")
                        continue;
                    IDocumentTermCollection keywords = cl.HighLevelDoc.Keywords;
                    DocumentTerm dt = null;

                    foreach (DocumentTerm ldt in cl.LowLevelDoc.Keywords)
                    {
                        dt = keywords.FindByTerm(ldt.Term) as DocumentTerm;

                        if (cl.LinkStatus == "Not A Link")
                        {
                            // Rejected links only penalise terms already in the high-level
                            // document; relevant links can add new terms.
                            if (dt != null)
                            {
                                dt.NegativeWeightModifiers += ldt.Weight;
                                dt.NegativeWeightNormalizer++;
                            }
                        }
                        else
                        {
                            if (dt == null)
                            {
                                // The new term has no original weight, so its weight becomes beta
                                // times its mean positive weight.
                                dt = new DocumentTerm();
                                dt.Term = ldt.Term;
                                keywords.Add(dt);
                            }

                            dt.PositiveWeightModifiers += ldt.Weight;
                            dt.PositiveWeightNormalizer++;
                        }
                    }
                }
                //now we have the normalized values for dt.PositiveWeightModifier,dt.PositiveWeightNormalizer
                //and for dt.NegativeWeightModifier, dt.NegativeWeightNormalizer
                //now we apply the standard Rochio algorithm for each term in the document
                foreach (DocumentTerm dt in d.Keywords)
                {
                    // Example with defaults: original 0.5, positive mean 0.4, negative mean 0.2
                    // gives 0.5 + 0.7 - 0.2 = 1.0.
                    dt.Weight = _alpha * dt.OriginalWeight +
                        (dt.PositiveWeightNormalizer != 0 ? _beta * (dt.PositiveWeightModifiers / dt.PositiveWeightNormalizer) : 0) -
                        (dt.NegativeWeightNormalizer != 0 ? _gamma * (dt.NegativeWeightModifiers / dt.NegativeWeightNormalizer) : 0);
                }
                //now the document weight vector should be updated based on user input
            }
        }

        #region IPlugin Members
        public int getPluginID()
        {
            return 1; //Standard Rochio
        }

        public string getPluginName()
        {
            return "Standard Rochio (" + _alpha + ", " + _beta + ", " + _gamma + ")";
        }

        public override string ToString()
        {
            return getPluginName();
        }
        #endregion

    }
}
