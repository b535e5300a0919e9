using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter removes links below a globsl High level percentile.
    /// </summary>
    public class ResultFilterTopPercentileGlobalRankHigh:IResultFilter
    {
        #region Variables

        /// <summary>
        /// The Percentile at which we want to remove links.
        /// Default is 75.
        /// </summary>
        public double Percentile = .75;

        #endregion 

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterTopPercentileGlobalRankHigh() { }

        /// <summary>
        /// Construcor taking a percentile.
        /// </summary>
        /// <param name="percentile">A double indicating the percentile value to use.</param>
        public ResultFilterTopPercentileGlobalRankHigh(double percentile)
        {
            Percentile = percentile;
        }

        #endregion

        #region IResultFilter Implementation

        /// <summary>
        /// Implements resultfilter for Top percentile.
        /// </summary>
        /// <param name="highDocs">High Documents</param>
        /// <param name="lowDocs">Low Documents</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            //sort the links based on:
            //if link is candidate so we are using that right here
            CandidateLinkCollection allLinks = new CandidateLinkCollection();
            // Pools Default links from all high documents so the percentile is taken over the
            // whole set.
            foreach (Document doc in highDocs)
            {
                foreach (CandidateLink candidateLink in doc.CandidateLinks)
                {
                    if (candidateLink.LinkStatus == "Default")
                    {
                        allLinks.Add(candidateLink);
                    }
                }
            }
            // The sort is on the pooled copy, so document link order is not changed.
            allLinks.SortByWeight(true);
            if (allLinks.Count > 0)
            {
                // The index is clamped to the last position, so the lowest link is always removed.
                // Example: 20 links at 0.75 give index 15, removing positions 15 to 19.
                int firstpoint = Math.Max(0, Math.Min(allLinks.Count - 1, (int)(allLinks.Count * Percentile)));
                //start the rank point at the designated point.
                for (int i = allLinks.Count - 1; i >= firstpoint; i--)
                {
                    ICandidateLink candidateLink = allLinks[i];
                    if (candidateLink.LinkStatus == "Default")
                    {
                        // The link is removed through its own reference, affecting its owning
                        // document.
                        candidateLink.Remove();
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
            return 1;
        }

        /// <summary>
        ///  Returns the name of the plugin.
        /// </summary>
        /// <returns>Name of plugin.</returns>
        public string getPluginName()
        {
            return "Top Percentile Global Filter (Percentile = " + Percentile + ")";
        }

        #endregion
    }
}
