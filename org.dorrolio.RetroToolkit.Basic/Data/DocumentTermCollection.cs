/*
 * A list of document terms that can be searched by term text or by term ID, and sorted by term ID.
 * Each search scans the list in order and returns the first match, or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic.Data
{
  public class DocumentTermCollection : List<IDocumentTerm>, IDocumentTermCollection
  {
    private static VocabularyIDComparer idComparer = new VocabularyIDComparer();

    #region Private Classes

    /// <summary>
    /// Orders entries by ascending Term.ID, so terms with IDs 7, 2, 5 end up as 2, 5, 7.
    /// </summary>
    private class VocabularyIDComparer : Comparer<IDocumentTerm>
    {

      public override int Compare(IDocumentTerm x, IDocumentTerm y)
      {
        return x.Term.ID.CompareTo(y.Term.ID);
      }
    }

    #endregion



    #region IDocumentTermCollection Members

    /// <summary>
    /// Every entry whose term text matches is removed, not only the first one. The result is true
    /// if at least one entry was removed.
    /// </summary>
    public bool RemoveTerm(ITerm term)
    {
      bool result = false;
      for (int i = 0; i < this.Count; i++)
      {
        if (this[i].Term.Text == term.Text)
        {
          // The index steps back so the entry moved into this place is looked at too.
          this.RemoveAt(i--);
          result = true;
        }
      }
      return result;
    }

    public IDocumentTerm FindByTerm(ITerm term)
    {
      return FindByTerm(term.Text);
    }

    public IDocumentTerm FindByTerm(string termText)
    {
      for (int i = 0; i < base.Count; i++)
      {
        if (this[i].Term.Text == termText)
          return this[i];
      }
      return null;
    }

    public IDocumentTerm FindByID(int id)
    {
      for (int i = 0; i < this.Count; i++)
      {
        if (this[i].Term.ID == id)
          return this[i];
      }
      return null;
    }

    /// <summary>
    /// List.Sort is not stable, so entries with equal IDs may change their order relative to each
    /// other.
    /// </summary>
    public void SortByVocabulary()
    {
      base.Sort(idComparer);
    }

    #endregion
  }
}
