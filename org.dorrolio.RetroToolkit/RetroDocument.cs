/*
 * Holds a project's high- and low-level requirement documents, its vocabulary and the plugins that
 * process them, and drives the tracing pipeline. Initialize runs once: analyze all documents
 * together, apply vocabulary filters, compute term weights, normalize, apply term filters,
 * normalize again, then reset term IDs. TraceItems calls Initialize, then the optional feedback
 * step, normalization, ranking and the result filters. The DataFactory must be assigned before
 * anything else, because only its setter creates the requirement collections and the vocabulary.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;
using System.ComponentModel;
using System.Collections.Specialized;

namespace org.dorrolio.RetroToolkit
{
    public class RetroDocument : System.ICloneable
    {
        // allocate the logger instance for documents.

        public static Logger ActionLogger = new Logger();
        public enum DocMode { Trace, multilevel, Assess, COTS, original }

        private IDataFactory _dataFactory;

        /// <summary>
        /// Document name.
        /// </summary>
        private string _name;

        private IRetroDocumentSerializer _serializer;

        /// <summary>
        /// Parsing stemmer.
        /// </summary>
        private IVocabularyStemmer _stemmer;

        /// <summary>
        /// Document analysis method.
        /// </summary>
        private IDocumentLexicalAnalyzer _analyzer;

        /// <summary>
        /// Document vocabulary filters.
        /// </summary>
        private List<IVocabularyFilter> _vocabularyFilters;

        /// <summary>
        /// Weight calculation method.
        /// </summary>
        private ITermWeightCalculator _weightMethod;

        /// <summary>
        /// Document term filters.
        /// </summary>
        private List<IDocumentTermFilter> _termFilters;

        /// <summary>
        /// Feedback method.
        /// </summary>
        private ICandidateLinkFeedbackCalculator _feedbackMethod;

        /// <summary>
        /// Required by both Initialize and TraceItems; neither checks it for null.
        /// </summary>
        private IDocumentTermWeightNormalizer _docNormalizer;
        /// <summary>
        /// RankCalculator.
        /// </summary>
        private ICandidateLinkRankCalculator _rankingMethod;

        /// <summary>
        /// Result filtering method.
        /// </summary>
        private List<IResultFilter> _resultFilters;

        /// <summary>
        /// Collection to hold all of the high level requirements
        /// </summary>
        private IDocumentCollection _highLevelRequirements;

        /// <summary>
        /// Collection to hold all of the low level requirements
        /// </summary>
        private IDocumentCollection _lowLevelRequirements;

        /// <summary>
        /// Collection of stop words for the retro document
        /// </summary>   
        protected StringCollection _stopWords;

        /// <summary>
        /// Collection of document vocabulary terms.
        /// </summary>
        protected ITermCollection _vocabulary;

        #region Public properties

        public IDataFactory DataFactory
        {
            get { return _dataFactory; }
            // Each assignment rebuilds both requirement collections and the vocabulary through the
            // new factory, passing the current instance, null on the first assignment, to the
            // overload that takes an existing collection. These three members have no setters, so
            // this is the only place they are created; until a factory is set they read as null.
            set
            {
                _dataFactory = value;
                _highLevelRequirements = _dataFactory.CreateDocumentCollection(_highLevelRequirements);
                _lowLevelRequirements = _dataFactory.CreateDocumentCollection(_lowLevelRequirements);
                _vocabulary = _dataFactory.CreateTermCollection(_vocabulary);
            }
        }

        [Description("Document Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [Description("Serialization Method")]
        public IRetroDocumentSerializer Serializer
        {
            get { return _serializer; }
            set { _serializer = value; }
        }

        [Description("Parsing Stemmer")]
        public IVocabularyStemmer Stemmer
        {
            get { return _stemmer; }
            set { _stemmer = value; }
        }

        [Description("Document Analysis Method")]
        public IDocumentLexicalAnalyzer Analyzer
        {
            get { return _analyzer; }
            set { _analyzer = value; }
        }

        [Description("Document Vocabulary Filters")]
        public List<IVocabularyFilter> VocabularyFilters
        {
            // Created empty on first read, so callers add filters through the getter; Clone gives
            // the copy its own list.
            get
            {
                if (_vocabularyFilters == null)
                {
                    _vocabularyFilters = new List<IVocabularyFilter>();
                }
                return _vocabularyFilters;
            }
        }

        [Description("Weight Calculation Method")]
        public ITermWeightCalculator WeightMethod
        {
            get { return _weightMethod; }
            set { _weightMethod = value; }
        }

        [Description("Document Term Filters")]
        public List<IDocumentTermFilter> TermFilters
        {
            // Created empty on first read; unlike the other two filter lists, Clone hands the copy
            // this same list, so adding a filter to one affects both.
            get
            {
                if (_termFilters == null)
                {
                    _termFilters = new List<IDocumentTermFilter>();
                }
                return _termFilters;
            }
        }

        [Description("Feedback Method")]
        public ICandidateLinkFeedbackCalculator FeedbackMethod
        {
            get { return _feedbackMethod; }
            set { _feedbackMethod = value; }
        }

        [Description("Normalization Method")]
        public IDocumentTermWeightNormalizer DocNormalizer
        {
            get { return _docNormalizer; }
            set { _docNormalizer = value; }
        }

        [Description("Rank Calculation Method")]
        public ICandidateLinkRankCalculator RankingMethod
        {
            get { return _rankingMethod; }
            set { _rankingMethod = value; }
        }

        [Description("Result Filtering Method")]
        public List<IResultFilter> ResultFilters
        {
            // Created empty on first read; applied by TraceItems in list order.
            get
            {
                if (_resultFilters == null)
                {
                    _resultFilters = new List<IResultFilter>();
                }
                return _resultFilters;
            }
        }

        [Description("Collection to hold all of the high level requirements")]
        public IDocumentCollection HighLevelRequirements
        {
            // Read-only; null until DataFactory is assigned, and replaced by a new factory-built
            // collection on each assignment.
            get { return _highLevelRequirements; }
        }

        [Description("Collection to hold all of the low level requirements")]
        public IDocumentCollection LowLevelRequirements
        {
            get { return _lowLevelRequirements; }
        }

        [Description("Collection of stop words")]
        public StringCollection StopWords
        {
            // Created empty on first read; Clone passes the field on as it stands, so once created
            // the instance is shared.
            get
            {
                if (_stopWords == null)
                {
                    _stopWords = new StringCollection();
                }
                return _stopWords;
            }
        }

        [Description("Collection of document vocabulary terms")]
        public ITermCollection Vocabulary
        {
            get { return _vocabulary; }
        }

        /// <summary>
        /// A public field rather than a property; a new document starts in Trace, the enum's zero
        /// value.
        /// </summary>
        [Description("Mode in which Retro will run")]
        public DocMode Mode;

        #endregion Public properties

        #region Protected Members

        /// <summary>
        /// Set only after every Initialize step has returned, so an exception leaves it false and
        /// the next call starts again from analysis.
        /// </summary>
        protected bool _initialized;

        #endregion Protected Members

        #region Constructors

        /// <summary>
        /// Leaves every component null; DataFactory, Analyzer, WeightMethod, DocNormalizer and
        /// RankingMethod must be set before tracing, since the pipeline calls them without null
        /// checks.
        /// </summary>
        public RetroDocument()
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Traces the given high-level documents, or all of them when null is passed, against every
        /// low-level document.
        /// </summary>
        public void TraceItems(IDocumentCollection traceDocs)
        {
            if (traceDocs == null)
            {
                traceDocs = this.HighLevelRequirements;
            }
            TraceItems(traceDocs, this.LowLevelRequirements);
        }


        /// <summary>
        /// Feedback, ranking and result filters see only highDocs and lowDocs, but normalization
        /// always covers the full high and low collections whatever subsets are passed. Only
        /// FeedbackMethod is optional; a null DocNormalizer or RankingMethod throws
        /// NullReferenceException.
        /// </summary>
        public void TraceItems(IDocumentCollection highDocs, IDocumentCollection lowDocs)
        {
            Initialize();

            if (FeedbackMethod != null)
            {
                FeedbackMethod.calculateCandidateLinkFeedback(highDocs, lowDocs);
            }

            // Normalizing after feedback and before ranking means ranks are computed on normalized
            // weights.
            DocNormalizer.normalizeTermWeights(this.HighLevelRequirements);
            DocNormalizer.normalizeTermWeights(this.LowLevelRequirements);
            RankingMethod.calculateCandidateLinkRanks(highDocs, lowDocs);

            // Filters run in list order, each after the previous one has finished with the same
            // documents.
            foreach (IResultFilter filter in ResultFilters)
            {
                filter.applyResultFilter(highDocs, lowDocs);
            }


        }

        /// <summary>
        /// Builds the term model once per instance; later calls return at once, so documents or
        /// plugins changed afterwards are not reanalyzed by this instance.
        /// </summary>
        public void Initialize()
        {
            if (_initialized)
            {
                return;
            }

            // The combined set is built from the low-level collection through the factory, then
            // high-level documents are appended, so analysis, weighting and term filtering see
            // low-level documents first. With 3 low and 2 high documents the set holds 5, indices
            // 0 to 2 low and 3 to 4 high.
            IDocumentCollection initialSetOfDocs = this.DataFactory.CreateDocumentCollection(this.LowLevelRequirements);
            initialSetOfDocs.AddRange(this.HighLevelRequirements);

            // Stemmer is passed as it stands and may be null here.
            Analyzer.analyzeDocumentCollection(initialSetOfDocs, this.Vocabulary, Stemmer);

            foreach (IVocabularyFilter filter in VocabularyFilters)
            {
                // Each vocabulary filter gets the whole document, so it can reach the stop words,
                // the vocabulary and both requirement collections.
                filter.applyVocabularyFilter(this);
            }

            // Weights are computed over the vocabulary as the filters left it, using the combined
            // document set.
            WeightMethod.calculateTermWeights(this.Vocabulary, initialSetOfDocs);

            //Normalize term weights after vocab filters before document term filters because some filters
            //use these weights to determine pass/fail. Must be done to all documents.

            DocNormalizer.normalizeTermWeights(this.HighLevelRequirements);
            DocNormalizer.normalizeTermWeights(this.LowLevelRequirements);

            foreach (IDocumentTermFilter filter in TermFilters)
            {
                // Term filters get the combined set and the vocabulary, one after another in list
                // order.
                filter.applyDocumentTermFilter(initialSetOfDocs, Vocabulary);
            }

            //Normalize again at the end of term filters because a document term filter
            //may need the weights to be normalized if the vocab filters are not doing it.
            DocNormalizer.normalizeTermWeights(this.HighLevelRequirements);
            DocNormalizer.normalizeTermWeights(this.LowLevelRequirements);

            // ResetIDs runs only after every filter, on the final vocabulary.
            this.Vocabulary.ResetIDs();
            _initialized = true;
        }

        #endregion Public Methods

        #region Cloneable Members

        /// <summary>
        /// Shallow clone of the retrodocument; collections are shared except the result and vocabulary filter lists
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy gets neither Name, Mode nor the initialized flag; with the flag false,
            // Initialize on the copy runs the whole pipeline again over the shared collections and
            // vocabulary.
            RetroDocument clone = new RetroDocument();
            clone._analyzer = this._analyzer;
            clone._lowLevelRequirements = this._lowLevelRequirements;
            clone._highLevelRequirements = this._highLevelRequirements;
            clone._feedbackMethod = this._feedbackMethod;
            clone._rankingMethod = this._rankingMethod;
            clone._serializer = this._serializer;
            clone._stemmer = this._stemmer;
            clone._stopWords = this._stopWords;
            clone._vocabulary = this._vocabulary;
            clone._weightMethod = this._weightMethod;
            clone._dataFactory = this._dataFactory;
            // A null list on the original stays null on the copy and is created on its first read.
            if (_resultFilters != null)
                clone._resultFilters = new List<IResultFilter>(_resultFilters);
            if (_vocabularyFilters != null)
                clone._vocabularyFilters = new List<IVocabularyFilter>(_vocabularyFilters);
            clone._docNormalizer = _docNormalizer;
            clone._termFilters = _termFilters;

            return clone;
        }

        #endregion Cloneable Members

    }
}
