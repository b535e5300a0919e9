using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter removes links below a local High level percentile.
    /// </summary>
    public class ResultFilterTopPercentileLocalRankHigh:IResultFilter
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
        public ResultFilterTopPercentileLocalRankHigh() { }

        /// <summary>
        /// Construcor taking a percentile.
        /// </summary>
        /// <param name="percentile">A double indicating the percentile value to use.</param>
        public ResultFilterTopPercentileLocalRankHigh(double percentile)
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
            foreach (Document doc in highDocs)
            {
                // Same cut as the low-level filter, but applied to each high document's list.
                links = doc.CandidateLinks.FindByStatus(null, true);
                if (links.Count > 0)
                {
                    // The clamp means a Percentile of 1 or more still removes the last link, and 0
                    // or less removes every Default link. Example: 4 links at 0.75 give index 3,
                    // removing only the last.
                    firstpoint = Math.Max(0, Math.Min(links.Count - 1, (int)(links.Count * Percentile)));
                    //start the rank point at the designated point.
                    for (i = links.Count-1; i >=firstpoint; i--)
                    {
                        // Non-Default links are kept and still occupy positions in the percentile
                        // count.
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
            return "Top Percentile Local (High) Filter (Percentile = " + Percentile + ")";
        }

        #endregion
    }
}
