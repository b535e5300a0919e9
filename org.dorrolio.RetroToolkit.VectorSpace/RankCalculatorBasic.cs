/*
 * Scores every pairing of a high-level and a low-level document by the dot product of their
 * enabled keyword weights, then creates, updates or removes the candidate link between them. Both
 * collections' keyword lists are sorted first, and a two-pointer walk over Term.ID finds the
 * shared terms. Pairs marked "Not A Link" keep their link with weight zero. "Default" links are
 * dropped when the score is at or below the cutoff, and new "Default" links are made only for
 * scores above it.
 */
using System;
using System.Collections.Generic;

using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;

namespace org.dorrolio.RetroToolkit.VectorSpace
{
    public class RankCalculatorBasic : ICandidateLinkRankCalculator, IPlugin
    {
        /// <summary>
        /// Score threshold: a new link needs a rank strictly above it, and a "Default" link at or
        /// below it is removed.
        /// </summary>
        private static double cutoff = .00001;
        public override String ToString()
        {
            return getPluginName();
        }
        public void calculateCandidateLinkRanks(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            ///sort the documents
            foreach (Document doc in highDocs)
            {
                doc.Keywords.SortByVocabulary();
            }
            foreach (Document doc in lowDocs)
            {
                doc.Keywords.SortByVocabulary();
            }
            ///calculate the ranks for the candidate links
            double rank, leftDocLength, rightDocLength;
            foreach (Document highDoc in highDocs)
            {
                foreach (Document lowDoc in lowDocs)
                {
                    /// check for an existing candidate link
                    ICandidateLink link = highDoc.CandidateLinks.FindByLowLevelID(lowDoc.ID);

                    /// if it already exits and it is not a link don't calculate the rank
                    if (link != null && link.LinkStatus == "Not A Link")
                    {
                        link.Weight = 0;
                        continue;
                    }

                    rank = 0;
                    leftDocLength = 0;
                    rightDocLength = 0;
                    // The walk advances whichever side has the smaller Term.ID, so it finds every
                    // shared term only if both lists are in ascending Term.ID order. Example: high
                    // IDs [2,5] and low IDs [5,7]: 2 vs 5 moves i, 5 vs 5 adds the weight product
                    // and moves i, and then the loop stops because i has reached the end.
                    for (int i = 0, j = 0; i < highDoc.Keywords.Count && j < lowDoc.Keywords.Count; )
                    {
                        //increment document length
                       leftDocLength += highDoc.Keywords[i].Weight;
                       rightDocLength += lowDoc.Keywords[j].Weight;

                       switch (highDoc.Keywords[i].Term.ID.CompareTo(lowDoc.Keywords[j].Term.ID))
                       {
                           case 0:
                               // A shared term adds to the rank only when it is enabled in both
                               // documents.
                               if (highDoc.Keywords[i].Enabled && lowDoc.Keywords[j].Enabled)
                                   rank += highDoc.Keywords[i].Weight * lowDoc.Keywords[j].Weight;
                               i++;
                               break;
                           case -1:
                               i++;
                               break;
                           case 1:
                               j++;
                               break;
                       }

                    }
                    if (link != null)
                    {
                        // Links with any status other than "Default" are kept and take the new
                        // rank, even a zero one.
                        if (rank <= cutoff && link.LinkStatus == "Default")
                        {
                            link.Remove();
                        }
                        else
                        {
                            link.Weight = rank;
                        }
                    }
                    else if (rank > cutoff)
                    {
                        link = new CandidateLink();
                        link.HighLevelDoc = highDocs.FindByID(highDoc.ID);
                        link.LowLevelDoc = lowDocs.FindByID(lowDoc.ID);
                        link.LinkStatus = "Default";
                        link.Weight = rank;
                        link.Add();
                    }
                }
            }
        }

        public int getPluginID()
        {
            return 1;
        }
        public String getPluginName()
        {
            return "Vector Space";
        }
    }
}
