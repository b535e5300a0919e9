/*
 * Builds a shared vocabulary and per-document keyword counts from document descriptions. Each
 * description is lowercased and split on punctuation and whitespace. Each token is stemmed, and
 * the result updates both the vocabulary term and the document's keyword entry, subject to the
 * file base setting.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit.Basic
{
	public class DocumentAnalyzerBasic : IDocumentLexicalAnalyzer 
	{
		#region Pre-defined delimiters
		/// <summary>
		/// Hyphen and underscore are delimiters too, so "high-level" yields the two tokens "high"
		/// and "level".
		/// </summary>
		protected static char[] delims = new char[]{
			'!', '?', '[', ']', '{', '}', '+', '-', 
			'`', '"', ' ', '<', '>', ',', ':', 
			';', '#', '=', '/', '\t', '\n', '\r', '*', '.',
			'(', ')', '\\', '\'','_'};
		#endregion

        DocFileBase _fileBase = DocFileBase.Low_Level_Document_Only;
        public DocumentAnalyzerBasic()
        { }
        public DocumentAnalyzerBasic(DocFileBase fileBase)
        {
            _fileBase = fileBase;
        }
        public DocFileBase FileBase
        {
            get { return _fileBase; }
            set { _fileBase = value; }
        }

		public void analyzeDocumentCollection(IDocumentCollection docs, ITermCollection vocabulary, IVocabularyStemmer stemmer)
		{
			foreach(Document doc in docs)
			{
				foreach(string token in tokenizeText(doc.Description))
				{
					string s = stemmer.stemTerm(token);
                    // With the Low_Level_Document_Only file base, high-level documents only count
                    // tokens already in the vocabulary; low-level documents, and any other file
                    // base, may add new terms.
                    if (vocabulary.ContainsKey(s) || doc.Type != DocumentType.High || _fileBase != DocFileBase.Low_Level_Document_Only)
					{
                        if (!vocabulary.ContainsKey(s))
                        {
                            vocabulary.Add(s, new Term(s));
                            // A new term is marked by the side it was first seen on: low-level
                            // only for low-level documents, high-level only otherwise.
                            vocabulary[s].FileBase = doc.Type == DocumentType.Low ? DocFileBase.Low_Level_Document_Only : DocFileBase.High_Level_Document_Only;
                        }
						ITerm term = vocabulary[s];
                        // Once a term appears in documents of both types it becomes
                        // Both_Documents, and nothing here changes it back.
                        if (term.FileBase == DocFileBase.Low_Level_Document_Only && doc.Type == DocumentType.High ||
                            term.FileBase == DocFileBase.High_Level_Document_Only && doc.Type == DocumentType.Low)
                            term.FileBase = DocFileBase.Both_Documents;

						// Term.Frequency counts every occurrence across all documents, while
						// DocNumber below grows once for each document that contains the term.
						term.Frequency += 1;

						IDocumentTerm dt = doc.Keywords.FindByTerm(s);
						if (dt == null)
						{
							dt = new DocumentTerm(term);
							doc.Keywords.Add(dt);

							term.DocNumber += 1;
						}
						// Counts occurrences within this document. With a stemmer that leaves
						// tokens unchanged, "Load, load data." gives load, load, data, so load
						// ends at frequency 2 here while its DocNumber rises by one.
						dt.Frequency += 1;

					}
				}
			}
		}
		
		#region IPlugin Members
		
		public int getPluginID()
		{
			return 0; //Basic Statistical Analysis
		}

		public string getPluginName()
		{
			return "Basic Statistical Analysis";
		}
		#endregion


		public static ICollection<string> tokenizeText(string text)
		{
            return text.ToLower().Split(delims, StringSplitOptions.RemoveEmptyEntries);
		}


        
	}
}
