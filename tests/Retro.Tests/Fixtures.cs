using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using org.dorrolio.Retro.UI;
using org.dorrolio.RetroToolkit;
using org.dorrolio.RetroToolkit.Basic;
using org.dorrolio.RetroToolkit.Basic.Data;
using org.dorrolio.RetroToolkit.Basic.VocabularyFilters;
using org.dorrolio.RetroToolkit.VectorSpace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace org.dorrolio.Retro.Tests
{
    /// <summary>
    /// Folders of requirements made for a test, and the program's windows opened on them.
    /// </summary>
    static class Fixtures
    {
        public static string Folder(params string[] nameAndText)
        {
            string path = Path.Combine(Path.GetTempPath(), "retro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            for (int i = 0; i < nameAndText.Length; i += 2)
                File.WriteAllText(Path.Combine(path, nameAndText[i]), nameAndText[i + 1]);
            return path;
        }

        public static string High()
        {
            return Folder("REQ1", "The system shall encrypt stored passwords with a salted hash.",
                          "REQ2", "The user shall print the monthly billing report.");
        }

        public static string Low()
        {
            return Folder("PasswordHasher", "Hashes each password with a random salt before it is stored.",
                          "BillingReport", "Builds the monthly billing report for the printer.",
                          "ConfigLoader", "Reads configuration values from the settings file.");
        }

        /// <summary>
        /// A document with the basic plug-ins, loaded from the two folders but not traced.
        /// </summary>
        public static RetroDocument Project(string high, string low, string stopWordFile = null)
        {
            RetroDocument doc = new RetroDocument();
            doc.DataFactory = new DataFactory();
            doc.Serializer = new SerializerClassicRetroFileFormat(high, low, stopWordFile);
            doc.Stemmer = new VocabularyStemmerPorter();
            doc.Analyzer = new DocumentAnalyzerBasic();
            doc.VocabularyFilters.Add(new VocabularyFilterRemoveStopWords());
            doc.WeightMethod = new WeightCalculator_TF_IDF();
            doc.RankingMethod = new RankCalculatorBasic();
            doc.DocNormalizer = new DocumentNormalizerSquareNorm();
            doc.FeedbackMethod = new FeedbackCalculatorStandardRochio();
            doc.Serializer.loadDocument(doc);
            return doc;
        }

        public static RetroApplication App()
        {
            RetroApplication app = new RetroApplication();
            app.Show();
            return app;
        }

        /// <summary>
        /// New Project on the two folders, as the main window does it after its folder dialogs.
        /// </summary>
        public static RetroProjectForm NewProject(RetroApplication app, string high, string low, string stopWordFile = null)
        {
            app.NewProject(high, low, stopWordFile);
            return (RetroProjectForm)app.ActiveMdiChild;
        }

        /// <summary>
        /// A menu item found by its text, without the mnemonic ampersand, along a menu path.
        /// </summary>
        public static ToolStripMenuItem Menu(ToolStrip strip, params string[] path)
        {
            ToolStripItemCollection items = strip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>
        /// Acts on the next window of type T once it is open, as a user would on a modal dialog.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            EventHandler idle = null;
            idle = delegate
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault();
                if (form == null || !form.Visible)
                    return;
                Application.Idle -= idle;
                act(form);
            };
            Application.Idle += idle;
        }

        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
