/*
 * Holds candidate links as a list and offers filtering by status, sorting by weight or rank, and
 * lookup by low-level ID or by document pair. The three comparers at the end drive these sorts:
 * weight descending, rank ascending, and high-level then low-level ID. The pair lookup re-sorts
 * the list itself before a binary search, so it changes the order later readers see.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;
using System.ComponentModel;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
    public class CandidateLinkCollection : List<ICandidateLink>, ICandidateLinkCollection, IBindingList
    {
        private static CandidateLinkWeightDescComparison WeightSorter =
            new CandidateLinkWeightDescComparison();
        private static CandidateLinkRankAscComparison RankSorter =
            new CandidateLinkRankAscComparison();
        private static CandidateLinkIDComparison linkIDComparer =
            new CandidateLinkIDComparison();

        /// <summary>
        /// Copies matching links into a new collection and leaves this one unchanged; a null or
        /// empty status matches every link, so FindByStatus(null, true) returns all links with the
        /// highest weight first.
        /// </summary>
        public ICandidateLinkCollection FindByStatus(string LinkStatus, bool SortByWeightDesc)
        {
            CandidateLinkCollection result = new CandidateLinkCollection();
            foreach (CandidateLink link in this)
            {
                if (LinkStatus == null || LinkStatus == string.Empty || LinkStatus == link.LinkStatus)
                {
                    result.Add(link);
                }
            }
            if (SortByWeightDesc)
                result.SortByWeight(true);
            return result;
        }
        /// <summary>
        /// True sorts in place by weight, highest first; false sorts by rank, lowest first, rather
        /// than by weight ascending.
        /// </summary>
        public void SortByWeight(bool decendingOrder)
        {
            if (decendingOrder)
                Sort(WeightSorter);
            else
                Sort(RankSorter);
        }
        /// <summary>
        /// Linear scan that returns the first link whose low-level document ID equals the given ID,
        /// or null when none does.
        /// </summary>
        public ICandidateLink FindByLowLevelID(string lowLevelID)
        {
            if (this.Count <= 0)
                return null;

            foreach (CandidateLink link in this)
                if (link.LowLevelDoc.ID == lowLevelID)
                    return link;
            return null;
        }

        public ICandidateLink FindByHighLevelDocLowLevelDoc(IDocument highDoc, IDocument lowDoc)
        {
            if (this.Count == 0)
                return null;
            // BinarySearch only works on a list ordered by the same comparer, so the list is
            // re-sorted by high-level then low-level ID on each call, replacing any weight or rank
            // order.
            this.Sort(linkIDComparer);
            CandidateLink link = new CandidateLink();
            link.HighLevelDoc = highDoc;
            link.LowLevelDoc = lowDoc;

            // A negative index means no link has that ID pair; with duplicate pairs, any one of
            // the equal entries may be returned.
            int index = this.BinarySearch(0, this.Count, link, linkIDComparer);
            return index < 0 ? null : this[index];
        }


        #region IBindingList Implementation

        public void AddIndex(PropertyDescriptor property)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public object AddNew()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool AllowEdit
        {
            get { return true; }
        }

        public bool AllowNew
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return false; }
        }

        /// <summary>
        /// Stores the property and direction for SortProperty and SortDirection, sorts in place by
        /// that property's value read through reflection, then marks the list as sorted.
        /// </summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            _sortProperty = property;
            _sortDirection = direction;

            PropertyComparer<ICandidateLink> pc =
                new PropertyComparer<ICandidateLink>(property, direction);
            base.Sort(pc);

            _isSorted = true;
        }

        private bool _isSorted;

        public bool IsSorted
        {
            get { return _isSorted; }
        }

        private ListSortDirection _sortDirection;

        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
        }

        public void RemoveSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public event ListChangedEventHandler ListChanged;

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private PropertyDescriptor _sortProperty;

        public PropertyDescriptor SortProperty
        {
            get { return _sortProperty; }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return true; }
        }
        #endregion
    }

    internal class CandidateLinkRankAscComparison : Comparer<ICandidateLink>
    {
        public override int Compare(ICandidateLink x, ICandidateLink y)
        {
            return x.Rank.CompareTo(y.Rank);
        }
    }

    internal class CandidateLinkWeightDescComparison : Comparer<ICandidateLink>
    {
        public override int Compare(ICandidateLink x, ICandidateLink y)
        {
            // The arguments are swapped so larger weights sort first: for weights 0.9 and 0.4,
            // comparing gives 0.4.CompareTo(0.9) = -1, which puts 0.9 ahead.
            return y.Weight.CompareTo(x.Weight);
        }
    }

    internal class CandidateLinkIDComparison : Comparer<ICandidateLink>
    {
        public override int Compare(ICandidateLink x, ICandidateLink y)
        {
            // Orders by high-level document ID and breaks ties by low-level ID, giving each
            // document pair one place in the order.
            int result = x.HighLevelDoc.ID.CompareTo(y.HighLevelDoc.ID);
            if (result != 0)
                return result;
            else
                return x.LowLevelDoc.ID.CompareTo(y.LowLevelDoc.ID);
        }

    }
}
