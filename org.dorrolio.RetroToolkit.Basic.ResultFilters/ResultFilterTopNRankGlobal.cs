using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter removes links below a global N.
    /// </summary>
    public class ResultFilterTopNRankGlobal:IResultFilter
    {
        #region Variables

        /// <summary>
        /// Return the top N links globally.
        /// </summary>
        public int TopN = int.MaxValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterTopNRankGlobal() { }

        /// <summary>
        /// Constructor taking a global N.
        /// </summary>
        /// <param name="topN">An int that indicates how many global links should be returned.</param>
        public ResultFilterTopNRankGlobal(int topN)
        {
            TopN = topN;
        }

        #endregion

        #region IResultFilter implementation

        /// <summary>
        /// Implements resultfilter for Top N Global
        /// </summary>
        /// <param name="highDocs">High Docs</param>
        /// <param name="lowDocs">Low Docs</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            // Only Default links from the high documents are pooled; the pool is sorted so N
            // applies across all documents together.
            CandidateLinkCollection allLinks = new CandidateLinkCollection();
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
            // The sort is on the pooled copy, so each document's own link order is not changed.
            allLinks.SortByWeight(true);
            if (allLinks.Count > 0)
            {
                int count = 0;
                for (int i = 0; i < allLinks.Count; i++)
                {
                    ICandidateLink candidateLink = allLinks[i];
                    if (candidateLink.LinkStatus == "Default")
                    {
                        // The first N Default links in weight order are kept. Example: N of 3 over
                        // 10 pooled links removes the 7 lowest.
                        if (count < TopN)
                        {
                            count++;
                        }
                        else
                        {
                            // The link is removed through its own reference, which affects its
                            // owning document.
                            candidateLink.Remove();
                        }
                    }
                }
            }
        }

        #endregion

        #region IPlugin implementation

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
            return "Top N Global Filter (N = " + TopN +")";
        }

        #endregion
    }
}
