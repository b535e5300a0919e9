using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter removes links below a local Low level percentile.
    /// </summary>
    public class ResultFilterTopPercentileLocalRankLow : IResultFilter
    {
        #region Variables

        /// <summary>
        /// The Percentile at which we want to remove links.
        /// Default is 75
        /// </summary>
        public double Percentile = .75;

        #endregion 

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterTopPercentileLocalRankLow() { }

        /// <summary>
        /// Construcor taking a percentile.
        /// </summary>
        /// <param name="percentile">A double indicating the percentile value to use.</param>
        public ResultFilterTopPercentileLocalRankLow(double percentile)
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
            ICandidateLinkCollection links;
            int firstpoint, i;
            foreach (Document doc in lowDocs)
            {
                // The cut is applied within each low document's own list, which is taken to be
                // ordered by weight.
                links = doc.CandidateLinks.FindByStatus(null, true);
                if (links.Count > 0)
                {
                    // The cut index is clamped to the last position, so at least one link is
                    // always considered for removal and the top links up to it are kept. Example:
                    // 10 links at 0.75 give index 7, removing positions 7 to 9.
                    firstpoint = Math.Max(0, Math.Min(links.Count - 1, (int)(links.Count * Percentile)));
                    //start the rank point at the designated point.
                    for (i = links.Count - 1; i >= firstpoint; i--)
                    {
                        // Links with any status other than "Default" are left in place even when
                        // below the cut.
                        if (links[i].LinkStatus == "Default")
                        {
                            links[i].Remove();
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
            return 1;
        }

        /// <summary>
        ///  Returns the name of the plugin.
        /// </summary>
        /// <returns>Name of plugin.</returns>
        public string getPluginName()
        {
            return "Top Percentile Local (Low) Filter (Percentile = " + Percentile + ")";
        }

        #endregion
    }
}
