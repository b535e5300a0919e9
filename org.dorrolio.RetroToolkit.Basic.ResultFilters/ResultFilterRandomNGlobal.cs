using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter keeps a random selection of N links globally.
    /// </summary>
    public class ResultFilterRandomNGlobal:IResultFilter
    {
        #region Variables

        /// <summary>
        /// Randomly select N links globally.
        /// </summary>
        public int RandomN = int.MaxValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterRandomNGlobal() { }

        /// <summary>
        /// Constructor taking a global N.
        /// </summary>
        /// <param name="randomN">An int that indicates how many global links should be returned.</param>
        public ResultFilterRandomNGlobal(int randomN)
        {
            RandomN = randomN;
        }

        #endregion

        #region IResultFilter implementation

        /// <summary>
        /// Implements resultfilter for Random N Global
        /// </summary>
        /// <param name="highDocs">High Docs</param>
        /// <param name="lowDocs">Low Docs</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            // A new Random per call is seeded from the clock, so two calls made very close
            // together can draw the same weights.
            System.Random rand = new Random();
            CandidateLinkCollection allLinks = new CandidateLinkCollection();
            foreach (Document doc in highDocs)
            {
                foreach (CandidateLink candidateLink in doc.CandidateLinks)
                {
                    // The stored score is overwritten with a random value, so any earlier ranking
                    // is lost and later filters see these random weights.
                    candidateLink.Weight = rand.NextDouble();
                    // Only links still at "Default" status compete for the N slots; links with any
                    // other status keep their place.
                    if (candidateLink.LinkStatus == "Default")
                    {
                        allLinks.Add(candidateLink);
                    }
                }
            }
            // Links from every high document are pooled and sorted together, so N bounds the total
            // kept across all documents, not per document.
            allLinks.SortByWeight(true);
            if (allLinks.Count > 0)
            {
                int count = 0;
                for (int i = 0; i < allLinks.Count; i++)
                {
                    ICandidateLink candidateLink = allLinks[i];
                    if (candidateLink.LinkStatus == "Default")
                    {
                        // With the default of int.MaxValue nothing is removed; with N of zero or
                        // less every Default link is removed.
                        if (count < RandomN)
                        {
                            count++;
                        }
                        else
                        {
                            // Removal happens on the pooled reference, so it affects the link in
                            // its owning document.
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
            return "Random N Global Filter (N = " + RandomN +")";
        }

        #endregion
    }
}
