/*
 * Checks the toolkit underneath the windows: tracing and cloning a RetroDocument built from
 * fixture folders, the classic file serializer, the CSV and Java loaders, the analyzer, tokenizer
 * and Porter stemmer, the plug-in lists, the Boolean search expression and the action logger. Most
 * tests build a document with Fixtures.Project and call the toolkit directly, with no window open.
 * Stems such as report appear in the checks because the vocabulary is keyed by stems.
 */
using System.IO;
using System.Linq;
using org.dorrolio.Retro.UI;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Basic.ResultFilters;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.VectorSpace;
using Xunit;

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// The document, its serializer, the analyzer and stemmer, and the plug-in lists.
    /// </summary>
    public class ToolkitTests
    {
        [Fact]
        public void TraceItemsRanksTheChosenSetOrAllAndInitializesOnce()
        {
            RetroDocument doc = Fixtures.Project(Fixtures.High(), Fixtures.Low());
            IDocument req1 = doc.HighLevelRequirements.FindByID("REQ1");
            IDocument req2 = doc.HighLevelRequirements.FindByID("REQ2");

            // Tracing a collection that holds only REQ2 ranks REQ2 alone, so REQ1 gets no
            // candidate links.
            doc.TraceItems(new DocumentCollection { req2 });
            Assert.Empty(req1.CandidateLinks);
            Assert.Equal("BillingReport", req2.CandidateLinks.FindByStatus(null, true)[0].ID);

            // Initialize ran with the first trace, so a later one needs no weight method.
            int terms = doc.Vocabulary.Count;
            // With the weight method cleared, TraceItems(null) traces every requirement. The
            // vocabulary keeps its size because it is not built again.
            doc.WeightMethod = null;
            doc.TraceItems(null);
            Assert.Equal("PasswordHasher", req1.CandidateLinks.FindByStatus(null, true)[0].ID);
            Assert.Equal(terms, doc.Vocabulary.Count);
        }

        [Fact]
        public void CloneSharesTheCollectionsButNotTheFilterLists()
        {
            RetroDocument doc = Fixtures.Project(Fixtures.High(), Fixtures.Low());
            doc.Mode = RetroDocument.DocMode.multilevel;

            // Clone shares the requirement collections and the vocabulary by reference but gets
            // its own filter list, so clearing that list leaves the original with its one filter.
            // The mode is not copied and reads Trace.
            RetroDocument clone = (RetroDocument)doc.Clone();
            clone.VocabularyFilters.Clear();

            Assert.Single(doc.VocabularyFilters);
            Assert.Same(doc.HighLevelRequirements, clone.HighLevelRequirements);
            Assert.Same(doc.Vocabulary, clone.Vocabulary);
            Assert.Equal(RetroDocument.DocMode.Trace, clone.Mode);
        }

        [Fact]
        public void SaveThenLoadFromFileBringsBackStatusesLinksWeightsAndMode()
        {
            string folder = Path.Combine(Fixtures.Folder(), "beta");
            Directory.CreateDirectory(folder);
            // IDs with a character XML escapes and one outside ASCII.
            string low = Fixtures.Low();
            // The extra low-level files give an ID that XML must escape, one outside ASCII, and
            // Printer, which is deleted after the save.
            File.WriteAllText(Path.Combine(low, "Billing&Report"), "Monthly billing report.");
            File.WriteAllText(Path.Combine(low, "Größe"), "Report size of the monthly billing.");
            File.WriteAllText(Path.Combine(low, "Printer"), "Sends the monthly report to the printer.");
            RetroDocument doc = Fixtures.Project(Fixtures.High(), low);
            doc.TraceItems(null);
            IDocument req2 = doc.HighLevelRequirements.FindByID("REQ2");
            req2.Status = "Partially Satisfied";
            ICandidateLink billing = req2.CandidateLinks.FindByLowLevelID("BillingReport");
            billing.LinkStatus = "AutoLink";
            doc.Mode = RetroDocument.DocMode.multilevel;
            SerializerClassicRetroFileFormat saver = (SerializerClassicRetroFileFormat)doc.Serializer;
            saver.ProjectFileName = Path.Combine(folder, "project.txt");
            // Saving writes the elements under high and low inside the beta folder. Deleting REQ1
            // and Printer there afterwards makes the load meet links to elements that no longer
            // exist.
            saver.saveDocument(doc);

            // Elements removed since the save drop their links, and the rest load.
            File.Delete(Path.Combine(folder, "high", "REQ1"));
            File.Delete(Path.Combine(folder, "low", "Printer"));
            RetroDocument loaded = Fixtures.Project(Fixtures.High(), Fixtures.Low());
            // A fresh serializer loads into a new document, so nothing carries over from the saved
            // document in memory.
            new SerializerClassicRetroFileFormat().LoadFromFile(saver.ProjectFileName, loaded);

            IDocument loadedReq2 = loaded.HighLevelRequirements.FindByID("REQ2");
            ICandidateLink loadedBilling = loadedReq2.CandidateLinks.FindByLowLevelID("BillingReport");
            // The project name comes from the folder that holds project.txt.
            Assert.Equal("beta", loaded.Name);
            Assert.Equal("Partially Satisfied", loadedReq2.Status);
            // An automatic link is written, and so comes back, as a Link.
            Assert.Equal("Link", loadedBilling.LinkStatus);
            // The weight must survive the round trip to ten decimal places.
            Assert.Equal(billing.Weight, loadedBilling.Weight, 10);
            Assert.Equal(RetroDocument.DocMode.multilevel, loaded.Mode);
            // The loaded REQ2 has one link fewer, the one to the deleted Printer.
            Assert.Equal(req2.CandidateLinks.Count - 1, loadedReq2.CandidateLinks.Count);
            Assert.NotNull(loadedReq2.CandidateLinks.FindByLowLevelID("Billing&Report"));
            Assert.NotNull(loadedReq2.CandidateLinks.FindByLowLevelID("Größe"));

            // reloadDocument puts the saved status back over the one in memory.
            req2.Status = "Postponed";
            int links = req2.CandidateLinks.Count;
            // reloadDocument reads the saved file over the live document, restoring the status
            // without adding links.
            saver.reloadDocument(doc, new System.Collections.ArrayList());
            Assert.Equal("Partially Satisfied", req2.Status);
            Assert.Equal(links, req2.CandidateLinks.Count);
        }

        [Fact]
        public void WriteRequirementsXMLToListsEachRequirementWithItsLinks()
        {
            RetroDocument doc = Fixtures.Project(Fixtures.High(), Fixtures.Low());
            doc.TraceItems(null);
            ICandidateLink link = doc.HighLevelRequirements.FindByID("REQ1").CandidateLinks.FindByLowLevelID("PasswordHasher");
            link.LinkStatus = "Not A Link";
            // A weight of 0.25 must appear as 0.25 in the XML.
            link.Weight = 0.25;
            StringWriter writer = new StringWriter();

            doc.Serializer.WriteRequirementsXMLTo(doc.HighLevelRequirements, writer);

            Assert.Contains("<high id=\"REQ1\" freeze=\"Not Satisfied\">", writer.ToString());
            Assert.Contains("<low id=\"PasswordHasher\"><weight change=\"Not A Link\">0.25</weight></low>", writer.ToString());
        }

        [Fact]
        public void CsvFolderLoadsOneRequirementPerRowWithQuotedLinesJoined()
        {
            // An empty quoted description, one ending in a doubled quote, and a blank last line.
            string csv = "id,description\nR1,\"Encrypt, then store\nthe \"\"secret\"\" key\"\nR2,Print the report\nR3,\"\"\nR4,\"Say \"\"done\"\"\"\n\n";

            // The same CSV feeds both levels: a header row, then one requirement per row. Quoted
            // fields stay whole across newlines and commas, doubled quotes become one, and the
            // blank last line is skipped, giving four requirements.
            RetroDocument doc = Fixtures.Project(Fixtures.Folder("reqs.csv", csv), Fixtures.Folder("parts.csv", csv));

            foreach (IDocumentCollection level in new[] { doc.HighLevelRequirements, doc.LowLevelRequirements })
            {
                Assert.Equal(4, level.Count);
                Assert.Equal("Encrypt, then store\nthe \"secret\" key", level.FindByID("R1").Description);
                Assert.Equal("Print the report", level.FindByID("R2").Description);
                Assert.Equal("", level.FindByID("R3").Description);
                Assert.Equal("Say \"done\"", level.FindByID("R4").Description);
            }
        }

        [Fact]
        public void JavaFolderLoadsEachMethodWithItsJavadocAndSplitNames()
        {
            string low = Fixtures.Folder("Meter.java",
                "public class Meter {\n" +
                "    private int total;\n" +
                "    public Meter(int start) { total = start; }\n" +
                "    /** Converts the reading into kilowatt hours. */\n" +
                "    public double methodOne(int reading) { double hourFactor = 0.001; return reading * hourFactor; }\n" +
                "    public void methodTwo() { total = 0; }\n" +
                "}\n");
            string high = Fixtures.Folder("ENERGY", "Report the reading in kilowatt hours.");

            // The temp folder's file count must be the same before and after the trace, so every
            // temporary file is removed.
            int tempFiles = Directory.GetFiles(Path.GetTempPath()).Length;
            RetroDocument doc = Fixtures.Project(high, low);
            doc.TraceItems(null);

            // The converter's temporary files are all gone.
            Assert.Equal(tempFiles, Directory.GetFiles(Path.GetTempPath()).Length);
            // The constructor and each method become an element named class dot member, while the
            // field total does not.
            Assert.Equal(new[] { "Meter.Meter", "Meter.methodOne", "Meter.methodTwo" }, doc.LowLevelRequirements.Select(d => d.ID).OrderBy(id => id));
            string one = doc.LowLevelRequirements.FindByID("Meter.methodOne").Description;
            Assert.Contains("Converts the reading into kilowatt hours.", one);
            // camelCase names are split into words, so hourFactor and methodOne can match ordinary
            // text.
            Assert.Contains("hour Factor", one);
            Assert.Contains("method One", one);
            // ENERGY shares reading, kilowatt and hours with methodOne's Javadoc, so methodOne
            // ranks first.
            Assert.Equal("Meter.methodOne", doc.HighLevelRequirements[0].CandidateLinks.FindByStatus(null, true)[0].ID);
        }

        [Fact]
        public void StopWordsComeFromTheBundledFileAfterItsFirstTokenAndFromTheUsersFile()
        {
            // The user's file holds Reports, which enters the stop list as its stem report.
            string stopWords = Path.Combine(Fixtures.Folder("stop.txt", "Reports\n"), "stop.txt");

            RetroDocument doc = Fixtures.Project(Fixtures.High(), Fixtures.Low(), stopWords);

            // the comes from the bundled list, and b must not be among the stop words.
            Assert.Contains("the", doc.StopWords.Cast<string>());
            Assert.DoesNotContain("b", doc.StopWords.Cast<string>());
            Assert.Contains("report", doc.StopWords.Cast<string>());
        }

        [Fact]
        public void AnalyzerAddsHighLevelTermsOnlyWhenBothDocumentsFeedTheVocabulary()
        {
            Document low = new Document { ID = "L", Type = DocumentType.Low, Description = "Hashing the passwords" };
            Document high = new Document { ID = "H", Type = DocumentType.High, Description = "Audit passwords!" };
            TermCollection vocabulary = new TermCollection();

            // By default only low-level documents add terms: Hashing gives hash, passwords gives
            // password, and the is kept because no stop words apply. The keys are expected in
            // alphabetical order, and Audit is left out.
            new DocumentAnalyzerBasic().analyzeDocumentCollection(new DocumentCollection { low, high }, vocabulary, new VocabularyStemmerPorter());

            Assert.Equal(new[] { "hash", "password", "the" }, vocabulary.Keys);
            // password occurs in both documents, so it is marked Both_Documents with a document
            // count of 2.
            Assert.Equal(DocFileBase.Both_Documents, vocabulary["password"].FileBase);
            Assert.Equal(2, vocabulary["password"].DocNumber);
            Assert.Equal(DocFileBase.Low_Level_Document_Only, vocabulary["hash"].FileBase);

            // The keywords are cleared so the second analysis starts from the same documents.
            low.Keywords.Clear();
            high.Keywords.Clear();
            vocabulary = new TermCollection();
            // When built with Both_Documents, the analyzer also adds high-only terms, so audit
            // appears, marked High_Level_Document_Only.
            new DocumentAnalyzerBasic(DocFileBase.Both_Documents).analyzeDocumentCollection(new DocumentCollection { low, high }, vocabulary, new VocabularyStemmerPorter());
            Assert.Equal(DocFileBase.High_Level_Document_Only, vocabulary["audit"].FileBase);
        }

        [Fact]
        public void TokenizeTextSplitsOnPunctuationAndUnderscoreInLowerCase()
        {
            // Underscores, parentheses, commas and semicolons all split words, and every token is
            // lowered. Input of only whitespace gives no token.
            Assert.Equal(new[] { "max", "count", "a", "b" }, DocumentAnalyzerBasic.tokenizeText("Max_Count(a, b);"));
            Assert.Empty(DocumentAnalyzerBasic.tokenizeText(" \r\n"));
        }

        [Fact]
        public void PluginListFindsThePluginsBesideTheProgramByInterfaceAndID()
        {
            PluginList<ITermWeightCalculator> weights = PluginList<ITermWeightCalculator>.GetPlugins();

            // Three weight calculators are found, the one with ID 2 is Okapi, and an unknown ID
            // gives null.
            Assert.Equal(3, weights.Count);
            Assert.IsType<WeightCalculator_Okapi>(weights.FindID(2));
            Assert.Null(weights.FindID(9));
            // Asked for by interface type, eleven result filters are found, the global top-N
            // filter among them.
            PluginList<IPlugin> filters = PluginList<IResultFilter>.GetPlugins(typeof(IResultFilter));
            Assert.Equal(11, filters.Count);
            Assert.IsType<ResultFilterTopNRankGlobal>(filters.Single(f => f.getPluginName().StartsWith("Top N Global")));
            // Asked for every plug-in, the interfaces deriving from IPlugin are passed over, not created.
            Assert.Contains(PluginList<IPlugin>.GetPlugins(), p => p is ResultFilterTopNRankGlobal);
        }
        [Fact]
        public void BooleanExpressionMatchesWordsByAndOrNotAndParentheses()
        {
            string text = "The user shall print the monthly billing report.";

            // Words match regardless of case, and bill matches billing.
            Assert.True(BooleanExpression.IsMatch(text, "print and REPORT"));
            Assert.False(BooleanExpression.IsMatch(text, "print and hash"));
            Assert.True(BooleanExpression.IsMatch(text, "hash or bill"));
            Assert.False(BooleanExpression.IsMatch(text, "not user"));
            // not binds tighter than and, and and tighter than or.
            Assert.True(BooleanExpression.IsMatch(text, "hash or print and not salt"));
            // Without parentheses, the line above reads as hash or (print and not salt), which is
            // false or (true and true), so true. Here, (false or true) and not true gives false.
            Assert.False(BooleanExpression.IsMatch(text, "(hash or print) and not (user)"));
            // Two words with no operator between them do not match.
            Assert.False(BooleanExpression.IsMatch(text, "print report"));
        }

        [Fact]
        public void LoggerWritesAHeaderAndATimedRowPerAction()
        {
            // The log folder is static, so it is pointed at a fixture folder and restored in
            // finally.
            string desktop = Logger.dirPath;
            Logger.dirPath = Fixtures.Folder();
            try
            {
                Logger logger = new Logger();
                logger.Write("REQ1,Selected");

                string[] lines = File.ReadAllLines(logger.filePath);
                // The first line is the header, and each action gets a row that starts with the
                // time as two-digit hours, minutes and seconds.
                Assert.Equal("Time,Element,Action", lines[0]);
                Assert.Matches(@"^\d\d:\d\d:\d\d,REQ1,Selected$", lines[1]);
            }
            finally
            {
                Logger.dirPath = desktop;
            }
        }
    }
}
