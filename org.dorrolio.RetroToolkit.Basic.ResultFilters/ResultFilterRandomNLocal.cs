using System;
using System.Collections.Generic;
using System.Linq;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.ResultFilters
{
    /// <summary>
    /// This filter keeps a random selection of links for each high level document.
    /// </summary>
    public class ResultFilterRandomNLocal:IResultFilter
    {
        #region Variables

        /// <summary>
        /// Return N random links spread locally; with a fixed global maximum links returned.
        /// </summary>
        public int RandomN = int.MaxValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ResultFilterRandomNLocal() { }

        /// <summary>
        /// Constructor taking a global N.
        /// </summary>
        /// <param name="randomN">An int that indicates how many links should be returned.</param>
        public ResultFilterRandomNLocal(int randomN)
        {
            RandomN = randomN;
        }

        #endregion

        #region IResultFilter implementation

        /// <summary>
        /// Implements resultfilter for Random N Local
        /// </summary>
        /// <param name="highDocs">High Docs</param>
        /// <param name="lowDocs">Low Docs</param>
        public void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            // Integer division divides N across high documents, plus one so a small N still gives
            // each document a slot. Example: N of 10 over 4 documents gives 3 each. An empty high
            // set has nothing to divide.
            int avgTopN = (RandomN / Math.Max(highDocs.Count, 1)) + 1;
            // Count carries across documents to cap the global total at N.
            int count = 0;
            // One generator serves every document, so their draws are independent.
            Random rand = new Random();
            foreach (Document doc in highDocs)
            {
                if (doc.CandidateLinks.Count > 0)
                {
                    foreach (CandidateLink cl in doc.CandidateLinks)
                    {
                        // Every link, whatever its status, gets a random weight that replaces its
                        // score.
                        cl.Weight = rand.NextDouble();
                    }
                    doc.CandidateLinks.SortByWeight(true);
                    int numLinks = 0;
                    int topPoint = doc.CandidateLinks.Count;
                    for (int i = 0; i < doc.CandidateLinks.Count; i++)
                    {
                        if (doc.CandidateLinks[i].LinkStatus == "Default")
                        {
                            count++;
                            // The cut comes at the per-document share or when the running total
                            // passes N, whichever comes first.
                            if (numLinks++ >= avgTopN || count > RandomN)
                            {
                                topPoint = i;
                                break;
                            }
                        }
                    }
                    // Links after the cut are removed from the end so earlier indexes stay valid.
                    for (int i = doc.CandidateLinks.Count - 1; i >= topPoint; i--)
                    {
                        if (doc.CandidateLinks[i].LinkStatus == "Default")
                        {
                            doc.CandidateLinks[i].Remove();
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
            return 5; 
        }

        /// <summary>
        ///  Returns the name of the plugin.
        /// </summary>
        /// <returns>Name of plugin.</returns>
        public string getPluginName()
        {
            return "Random N Local (High) Filter (N = " + RandomN+")";
        }

        #endregion
    }
}
