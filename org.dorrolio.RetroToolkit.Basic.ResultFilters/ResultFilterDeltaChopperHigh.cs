using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter chops off lower ranks after some percentile.
    /// </summary>
    public class ResultFilterDeltaChopperHigh : IResultFilter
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
        public ResultFilterDeltaChopperHigh() { }

        /// <summary>
        /// Construcor taking alpha.
        /// </summary>
        /// <param name="alpha">A double that indicates the alpha value to use.</param>
        public ResultFilterDeltaChopperHigh(double alpha)
        {
            Alpha = alpha;
        }
        #endregion

        #region IResultFilter Implementation

        /// <summary>
        /// Implements resultfilter for DeltaChopper.
        /// </summary>
        /// <param name="highDocs">High Documents</param>
        /// <param name="lowDocs">Low Documents</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            //sort the links based on:
            //if link is candidate so we are using that right here
            double maxDelta, delta;
            int highPoint;
            ICandidateLinkCollection links;
            foreach (Document highDoc in highDocs)
            {
                // Assumed to return this high document's links ordered by weight, since the
                // relative drop compares neighbours.
                links = highDoc.CandidateLinks.FindByStatus(null, true);
                if (links.Count > 0)
                {
                    // Without Alpha the largest relative drop is chosen; with Alpha the first drop
                    // above Alpha ends the scan. Example: weights 1.0, 0.8, 0.2 give drops 0.25
                    // and 3.0; Alpha of 0.1 cuts after 1.0.
                    maxDelta = double.IsNaN(Alpha) ? 0 : Alpha;
                    // When no drop exceeds the threshold, nothing is removed.
                    highPoint = links.Count;
                    //start the rank point at the designated point.
                    for (int i = 0; i < links.Count - 1; i++)
                    {
                        // A zero weight on the lower link gives infinity or NaN; NaN is never
                        // chosen.
                        delta = (links[i].Weight - links[i + 1].Weight) / links[i + 1].Weight;
                        if (delta > maxDelta)
                        {
                            maxDelta = delta;
                            highPoint = i;
                            if (!double.IsNaN(Alpha)) { break; }
                        }
                    }
                    // Positions up to and including highPoint are kept; unlike the low-level
                    // version, no high-document membership check is made.
                    for (int i = links.Count - 1; i > highPoint; i--)
                    {
                        ICandidateLink candidateLink = links[i];
                        if (candidateLink.LinkStatus == "Default")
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
            return "Result Relative Delta Chopper (High Level) (Chop Point=" + (Double.IsNaN(Alpha) ? "Max Delta" : Alpha.ToString()) + ")";
        }

        #endregion
    }
}
