using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter chops off lower ranks after some percentile.
    /// </summary>
    public class ResultFilterDeltaChopperLow : IResultFilter
    {
        #region Variables

        /// <summary>
        /// The Percentile after which we want to chop off the low ranked links.
        /// </summary>
        public double Alpha = double.NaN;

        #endregion 

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterDeltaChopperLow() { }

        /// <summary>
        /// Construcor taking alpha.
        /// </summary>
        /// <param name="alpha">A double indicating the alpha value to use.</param>
        public ResultFilterDeltaChopperLow(double alpha)
        {
            Alpha = alpha;
        }

        #endregion

        #region IResultFilter Implementation

        /// <summary>
        /// Implements resultfilter for DeltaChopper
        /// </summary>
        /// <param name="highDocs">High Docs</param>
        /// <param name="lowDocs">Low Docs</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            //sort the links based on:
            //if link is candidate so we are using that right here
            double maxDelta, delta;
            int highPoint;
            ICandidateLinkCollection links;
            foreach (Document lowDoc in lowDocs)
            {
                // Assumed to return this document's links ordered by weight, since the cut below
                // relies on neighbouring scores.
                links = lowDoc.CandidateLinks.FindByStatus(null, true);
                if (links.Count > 0)
                {
                    // With no Alpha the loop finds the single largest relative drop; with Alpha it
                    // stops at the first drop above Alpha. Example: weights 0.9, 0.6, 0.2 give
                    // drops 0.5 and 2.0, so the cut falls after 0.6.
                    maxDelta = double.IsNaN(Alpha) ? 0 : Alpha;
                    // If no drop beats the threshold, highPoint stays at Count and nothing is
                    // removed.
                    highPoint = links.Count;
                    //start the rank point at the designated point.
                    for (int i = 0; i < links.Count - 1; i++)
                    {
                        // A zero weight on the lower link divides by zero and yields infinity or
                        // NaN; NaN never compares greater, so it is skipped.
                        delta = (links[i].Weight - links[i + 1].Weight) / links[i + 1].Weight;
                        if (delta > maxDelta)
                        {
                            maxDelta = delta;
                            highPoint = i;
                            if (!double.IsNaN(Alpha)) { break; }
                        }
                    }
                    // Links at positions up to and including highPoint are kept.
                    for (int i = links.Count - 1; i > highPoint; i--)
                    {
                        ICandidateLink candidateLink = links[i];
                        // Only links whose high document is in the given high set are cut, so
                        // links to other high documents survive.
                        if (candidateLink.LinkStatus == "Default" && highDocs.Contains(candidateLink.HighLevelDoc))
                        {
                            candidateLink.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns ID of Result Filter.
        /// </summary>
        /// <returns>An int representing the plug-in ID.</returns>
        public int getPluginID()
        {
            return 0;
        }

        /// <summary>
        ///  Returns the name of the plugin.
        /// </summary>
        /// <returns>Name of plugin.</returns>
        public string getPluginName()
        {
            return "Result Relative Delta Chopper (Low Level) (Chop Point=" + (Double.IsNaN(Alpha) ? "Max Delta" : Alpha.ToString()) + ")";
        }

        #endregion
    }
}
