/*
 * Loads and saves a project made of a plain-text settings file, folders of high-level and
 * low-level requirements, stop-word lists and a result.xml file of candidate links. Loading reads
 * the settings file first, because it sets the requirement folders and the mode. It then reads the
 * stop words and the two requirement sets, and reads the links last, because each link is matched
 * by ID against both loaded sets. Requirements come from one CSV file, from one document per file,
 * or, for Java files, from the methods that the external src2srcml program parses out. Saving
 * writes the settings file in the nine-line layout that LoadProjectFile reads, writes the
 * requirement texts when their folders are new, and rewrites the links file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using org.dorrolio.RetroToolkit.Data;
using org.dorrolio.RetroToolkit.Basic.Data;
using System.IO;
using System.Xml;
using System.Collections;




namespace org.dorrolio.RetroToolkit.Basic
{

	public class SerializerClassicRetroFileFormat : IRetroDocumentSerializer
	{
		/// <summary>
		/// Separator used to split the lines of the built-in stop-word file into words.
		/// </summary>
		protected static char[] space = { ' ' };

		public string LowDocFileName;
		public string HighDocFileName;

		private string _projectFileName = "";
		private string _thesaurusFileName = "";
		private string _stopWordFileName = "";

		/// <summary>
		/// A null name is stored as "", so the Length checks made on these names elsewhere never
		/// meet null.
		/// </summary>
		public string ProjectFileName
		{
			set { _projectFileName = value == null ? "" : value; }
			get { return _projectFileName; }
		}

		public string ThesaurusFileName
		{
			set { _thesaurusFileName = value == null ? "" : value; }
			get { return _thesaurusFileName; }
		}

		public string StopWordFileName
		{
			set { _stopWordFileName = value == null ? "" : value; }
			get { return _stopWordFileName; }
		}

		/// <summary>
		/// The links file is result.xml beside the project file. It is "" when there is no project,
		/// and File.Exists reports "" as absent, so LoadRTM then reads nothing.
		/// </summary>
		public string RTMFileName
		{
			get
			{
				if (ProjectFileName != null && ProjectFileName.Length > 0)
				{
					return Path.GetDirectoryName(ProjectFileName) + "/result.xml";
				}
				else
				{
					return "";
				}
			}
		}

		public SerializerClassicRetroFileFormat()
		{
		}

		public SerializerClassicRetroFileFormat(string highFileName, string lowFileName)
		{
			HighDocFileName = highFileName;
			LowDocFileName = lowFileName;
		}

		/// <summary>
		/// StopWordFileName is set through its property, so a null argument becomes "".
		/// </summary>
		public SerializerClassicRetroFileFormat(string highFileName, string lowFileName, string stopWordFileName)
		{
			HighDocFileName = highFileName;
			LowDocFileName = lowFileName;
			StopWordFileName = stopWordFileName;
		}

		public void LoadFromFile(string projectFileName, RetroDocument doc)
		{
			ProjectFileName = projectFileName == null ? "" : projectFileName;
            if(ProjectFileName.Length > 0)
            {
                // The document is named after the folder that holds the project file: for
                // projects\Alpha\a.prj the name becomes Alpha.
                doc.Name = Path.GetFileName(Path.GetDirectoryName(ProjectFileName));
            }
			loadDocument(doc);
		}

		

		/// <summary>
		/// Writes documents to stream in legacy format
		/// </summary>
		/// <param name="docs">IDocumentCollection containing documents that will be written to the stream</param>
		/// <param name="writer">output stream</param>
		public void WriteRequirementsXMLTo(IDocumentCollection docs, TextWriter writer)
		{
			writer.WriteLine("<?xml version=\"1.0\"?>");
			writer.WriteLine("<!DOCTYPE req SYSTEM \"masterDTD.dtd\">");
			writer.WriteLine("<req>");
			// Each element of docs is cast to Document, so another IDocument implementation raises
			// InvalidCastException here.
			foreach (Document doc in docs)
			{
				// write the links
				writer.Write("<high id=\"");
				// IDs come from file names, so characters such as & and < are escaped.
				writer.Write(System.Security.SecurityElement.Escape(doc.ID));
				writer.Write("\" freeze=\"");
				writer.Write(doc.Status);
				writer.WriteLine("\">");

				if (doc.CandidateLinks != null)
				{
					foreach (CandidateLink link in doc.CandidateLinks)
					{
						writer.Write("<low id=\"");
						writer.Write(System.Security.SecurityElement.Escape(link.LowLevelDoc.ID));
						writer.Write("\"><weight change=\"");
						// AutoLink is written as Link, so after a save and a reload such a link
						// has the status Link.
						writer.Write(link.LinkStatus.Equals("AutoLink") ? "Link" : link.LinkStatus);
						writer.Write("\">");
						// The weight is written in the writer's number format and read back by
						// LoadRTM with double.Parse.
						writer.Write(link.Weight);
						writer.WriteLine("</weight></low>");
					}
				}
				writer.WriteLine("</high>");
			}
			writer.WriteLine("</req>");
		}

		public void loadDocument(RetroDocument doc)
		{
			// This call comes first because it sets LowDocFileName, HighDocFileName,
			// ThesaurusFileName and doc.Mode, which the steps below use. Without a project file,
			// the names given to the constructor stay.
			LoadProjectFile(doc);

			//Load stop words
			doc.StopWords.Clear();
			String appRoot = AppDomain.CurrentDomain.BaseDirectory;
			String fn = appRoot + @"stopword_fox.dat";
			if (File.Exists(fn))
			{
				using (StreamReader reader = new StreamReader(File.OpenRead(fn)))
				{
					while (!reader.EndOfStream)
					{
						string[] words = reader.ReadLine().Split(space);
						// The first word of each line is skipped. For the line "x about above",
						// the stems of about and above are added, each only once.
						for (int i = 1; i < words.Length; i++)
						{
							String w = doc.Stemmer.stemTerm(words[i]);
							if (!doc.StopWords.Contains(w))
							{
								doc.StopWords.Add(w);
							}
						}
					}
				}
			}

			fn = StopWordFileName;
			if (File.Exists(fn))
			{
				using (StreamReader reader = new StreamReader(File.OpenRead(fn)))
				{
					while (!reader.EndOfStream)
					{
						// The user's list holds one word per line, which is trimmed and lowercased
						// before stemming, so " The " adds the stem of "the".
						String w = doc.Stemmer.stemTerm(reader.ReadLine().Trim().ToLower());
						if (!doc.StopWords.Contains(w))
						{
							doc.StopWords.Add(w);
						}
					}
				}
			}

			doc.HighLevelRequirements.Clear();

			if (ProjectFileName != null && ProjectFileName.Length > 0)
			{
				// If the stored high folder is missing, a high folder beside the project file is
				// used in its place. If neither exists, Directory.GetFiles below throws.
				string alternativeHighPath = Path.GetDirectoryName(ProjectFileName) + "\\high";
				if (!Directory.Exists(HighDocFileName) && Directory.Exists(alternativeHighPath))
				{
					HighDocFileName = alternativeHighPath;
				}
			}

			string[] highFileArray = Directory.GetFiles(HighDocFileName);

			// Check for a CSV
			if (highFileArray.Length > 0 && highFileArray[0].EndsWith(".csv"))
			{
				// Only the first path returned is read, and only when it ends in .csv; any other
				// files in the folder are then ignored.
				StreamReader fileIn = new StreamReader(highFileArray[0]);
				// read first line of identifying information, unimportant contents
				fileIn.ReadLine();
				string current = fileIn.ReadLine();
				while (current != null)
				{
					// The ID runs up to the first comma and the rest of the line is the
					// description. So R1,"a, b" gives the ID R1 and the description "a, b" before
					// the quotes are handled.
					int index = current.IndexOf(',');
					// A blank line, or one with no comma, holds no requirement and is passed over.
					if (index < 0)
					{
						current = fileIn.ReadLine();
						continue;
					}
					string id = current.Substring(0, index);
					int readLength = current.Length - (index + 1);
					string description = current.Substring(index + 1, readLength);
					// deal with quoted fields
					if (description.StartsWith("\""))
					{
						// A quoted description keeps taking the following lines, joined with "\n",
						// until its quotes pair up, so that its closing quote has been read, or the file ends.
						for (int i = description.Split('"').Length;
							i % 2 == 0 && !fileIn.EndOfStream;
							i = description.Split('"').Length)
						{
							// For a first line "abc, the split gives 2 pieces, an even count, so
							// the next line is joined on. Once the text reads "abc\ndef", the
							// split gives 3 pieces and the loop stops.
							string add = fileIn.ReadLine();
							description += "\n";
							description += add;
						}
					}
					if (description.StartsWith("\""))
					{
						// The first and last characters are dropped as the enclosing quotes, so
						// "a, b" becomes a, b.
						description = description.Substring(1, description.Length - 1);
						description = description.Remove(description.Length - 1);
					}
					// A doubled quote inside is one quote.
					description = description.Replace("\"\"", "\"");

					Document reqRec = new Document();
					reqRec.Type = DocumentType.High;
					reqRec.ID = id;
					reqRec.Description = description;
					// High requirements start out Not Satisfied; LoadRTM may replace this with the
					// saved freeze value.
					reqRec.Status = "Not Satisfied";
					reqRec.DocType = "Text";

					doc.HighLevelRequirements.Add(reqRec);
					current = fileIn.ReadLine();
				}
				fileIn.Close();
			}
			else
			{
				// In this case each file is one requirement: its file name is the ID and its whole
				// text is the description.
				for (int i = 0; i < highFileArray.Length; i++)
				{
					Document reqRec = new Document();
					reqRec.Type = DocumentType.High;
					reqRec.ID = Path.GetFileName(highFileArray[i]);
					reqRec.Description = File.ReadAllText(highFileArray[i]);
					reqRec.Status = "Not Satisfied";
					reqRec.DocType = "Text";

					doc.HighLevelRequirements.Add(reqRec);
				}
			}

			doc.LowLevelRequirements.Clear();

			if (ProjectFileName != null && ProjectFileName.Length > 0)
			{
				// The same fallback as for high requirements, here to a Low folder beside the
				// project file.
				string alternativeLowPath = Path.GetDirectoryName(ProjectFileName) + "\\Low";
				if (!Directory.Exists(LowDocFileName) && Directory.Exists(alternativeLowPath))
				{
					LowDocFileName = alternativeLowPath;
				}
			}

			string[] lowFileArray = Directory.GetFiles(LowDocFileName);

			// Check for a CSV
			if (lowFileArray.Length > 0 && lowFileArray[0].EndsWith(".csv"))
			{
				// Parsed the same way as the high-level CSV above, but the documents are marked
				// Low.
				StreamReader fileIn = new StreamReader(lowFileArray[0]);
				// read first line of identifying information, unimportant contents
				fileIn.ReadLine();
				string current = fileIn.ReadLine();
				while (current != null)
				{
					int index = current.IndexOf(',');
					if (index < 0)
					{
						current = fileIn.ReadLine();
						continue;
					}
					string id = current.Substring(0, index);
					int readLength = current.Length - (index + 1);
					string description = current.Substring(index + 1, readLength);
					// deal with quoted fields
					if (description.StartsWith("\""))
					{
						for (int i = description.Split('"').Length;
							i % 2 == 0 && !fileIn.EndOfStream;
							i = description.Split('"').Length)
						{
							string add = fileIn.ReadLine();
							description += "\n";
							description += add;
						}
					}
					if (description.StartsWith("\""))
					{
						description = description.Substring(1, description.Length - 1);
						description = description.Remove(description.Length - 1);
					}
					description = description.Replace("\"\"", "\"");

					Document reqRec = new Document();
					reqRec.Type = DocumentType.Low;
					reqRec.ID = id;
					reqRec.Description = description;
					reqRec.Status = "Not Satisfied";
					reqRec.DocType = "Text";
					doc.LowLevelRequirements.Add(reqRec);
					current = fileIn.ReadLine();
				}
				fileIn.Close();
			}
			else
			{
				// src2srcml.exe runs in an exes folder under the application's base directory,
				// which is also its working directory.
				string exePath = AppDomain.CurrentDomain.BaseDirectory + "exes";

				for (int i = 0; i < lowFileArray.Length; i++)
				{
					if (lowFileArray[i].EndsWith(".java"))
					{
						// Each Java file gets its own temporary XML output, which is deleted in
						// the finally block even if parsing fails, with the empty file that
						// reserved its name.
						string tempFile = Path.GetTempFileName();
						// The XML output takes the temporary file's name with .tmp changed to
						// .xml, so it is a second file next to the reserved one.
						string exeOutput = tempFile.Replace(".tmp", ".xml");
						System.Diagnostics.Process process = new System.Diagnostics.Process();
						process.EnableRaisingEvents = false;
						process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
						process.StartInfo.WorkingDirectory = exePath;
						process.StartInfo.FileName = "src2srcml.exe";
						// The input and output paths are quoted so that paths containing spaces
						// stay single arguments.
						process.StartInfo.Arguments = "--encoding UTF-8 --language=Java \"" + lowFileArray[i] + "\" \"" + exeOutput + "\"";

						try
						{
							process.Start();
							process.WaitForExit();
							// The exit code is not checked. A failed run shows up as an exception
							// from Load, which is not caught here.
							XmlDocument xmlDoc = new XmlDocument();
							xmlDoc.XmlResolver = null;
							// register the srcml namespace
							XmlNamespaceManager xnm = new XmlNamespaceManager(xmlDoc.NameTable);
							xnm.AddNamespace("src", "http://www.sdml.info/srcML/src");
							xmlDoc.Load(exeOutput);
							// Only methods and constructors that sit directly in a class block
							// under the unit match; members of nested classes fall outside these
							// paths.
							XmlNodeList functs = xmlDoc.SelectNodes("//src:unit/src:class/src:block/src:function | //src:unit/src:class/src:block/src:constructor", xnm);
							foreach (XmlNode functNode in functs)
							{
								// Two levels up from the function is the class element, whose name
								// element gives the class name.
								string className = functNode.SelectSingleNode("./../../src:name", xnm).InnerText;
								string functName = functNode.SelectSingleNode("./src:name", xnm).InnerText;
								StringBuilder sb = new StringBuilder();
								int offset = 0;
								// needs to figure out where this nodes is at relative to its parent
								for (int j = 0; j < functNode.ParentNode.ChildNodes.Count; j++)
								{
									if (functNode.ParentNode.ChildNodes[j] == functNode)
									{
										offset = j;
										break;
									}
								}
								sb.Append(Environment.NewLine);
								// for javadocs directly above functions
								sb.Append(functNode.InnerXml);
								// offset is the function's index among its parent's child nodes.
								// When the node just before it is a comment element, that
								// comment's markup is put in front of the function text.
								if (functNode.ParentNode.ChildNodes[offset - 1].Name.Equals("comment"))
								{
									sb.Insert(0, functNode.ParentNode.ChildNodes[offset - 1].InnerXml);
								}

								// A closing block lists each declared name that splits into words,
								// then the split method name, all inside comment markers.
								sb.Append(Environment.NewLine);
								sb.Append("/*");
								sb.Append(Environment.NewLine);
								foreach (XmlNode declNode in functNode.SelectNodes(".//src:decl/src:name", xnm))
								{
									string declName = declNode.InnerText;
									// Names are split where a lowercase letter meets an uppercase
									// one and at underscores: maxCount gives max Count and
									// MAX_VALUE gives MAX VALUE. The name count is unchanged, so
									// it is not listed.
									string splitName = System.Text.RegularExpressions.Regex.Replace(declName, "([a-z])([A-Z])", "$1 $2").Replace("_", " ");
									if (!declName.Equals(splitName))
									{
										sb.Append(splitName);
										sb.Append(Environment.NewLine);
									}
								}
								// to segment for camel case
								sb.Append(System.Text.RegularExpressions.Regex.Replace(functName, "([a-z])([A-Z])", "$1 $2").Replace("_", " "));
								sb.Append(Environment.NewLine);
								sb.Append("*/");
								sb.Append(Environment.NewLine);

								Document reqRec = new Document();
								reqRec.Type = DocumentType.Low;
								// Overloads share the ID class.method, so the check below keeps
								// only the first one found.
								reqRec.ID = className + "." + functName;
								// StripXML turns the collected srcML markup back into plain source
								// text.
								reqRec.Description = StripXML(sb.ToString());
								reqRec.DocType = "Java";
								// ignore duplicates
								if (doc.LowLevelRequirements.FindByID(reqRec.ID) == null)
								{
									doc.LowLevelRequirements.Add(reqRec);
								}
							}
						}
						finally
						{
							File.Delete(exeOutput);
							File.Delete(tempFile);
							process.Dispose();
						}
					}
					else
					{
						// A file that is not .java becomes one text document, with its file name
						// as the ID.
						Document reqRec = new Document();
						reqRec.Type = DocumentType.Low;
						reqRec.ID = Path.GetFileName(lowFileArray[i]);
						reqRec.Description = File.ReadAllText(lowFileArray[i]);
						reqRec.DocType = "Text";
						doc.LowLevelRequirements.Add(reqRec);
					}
				}

			}

			// Keywords and links come last because both need the requirement lists to be filled;
			// links are matched to documents by ID.
			LoadKeywords(doc);

			//  Load candidate links from result.xml file
			LoadRTM(doc, RTMFileName, new ArrayList());
		}

		// regular expression approach that is far from ideal for arbitrary xml
		private static string StripXML(string source)
		{
			try
			{
				string result = source;
				// Each tag becomes a space, runs of spaces shrink to one, &lt and &gt turn back
				// into < and >, " . " closes up to ".", and a line break follows each semicolon.
				// For example, <name>a</name> . <name>b</name> becomes " a.b ".
				result = System.Text.RegularExpressions.Regex.Replace(result, @"<[^>]*>", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				result = System.Text.RegularExpressions.Regex.Replace(result, @"( )+", " ");
				result = result.Replace("&lt", "<").Replace("&gt", ">").Replace(" . ", ".").Replace(";", ";" + Environment.NewLine);
				return result;
			}
			catch
			{
				// If any exception occurs, the text is returned as it came in.
				return source;
			}
		}


		protected void LoadProjectFile(RetroDocument doc)
		{
			// The settings file is read as nine lines: the low folder, the high folder, an ignored
			// line, the thesaurus, two ignored lines, a number that must parse as an int and is
			// then discarded, an ignored line, and the mode. A mode of 1 selects multilevel, and
			// any other number selects original.
			if (File.Exists(ProjectFileName))
			{
				using (TextReader reader = new StreamReader(ProjectFileName))
				{
					LowDocFileName = reader.ReadLine();
					HighDocFileName = reader.ReadLine();
					reader.ReadLine();
					ThesaurusFileName = reader.ReadLine();
					reader.ReadLine();
					reader.ReadLine();
					int.Parse(reader.ReadLine());
					reader.ReadLine();
					short modeType = short.Parse(reader.ReadLine());
					if (modeType == 1) { doc.Mode = RetroDocument.DocMode.multilevel; }
					else { doc.Mode = RetroDocument.DocMode.original; }
				}
			}
		}

		protected void LoadRTM(RetroDocument doc, string rtmFileName, ArrayList highLevelIDs)
		{
			// The file is read as a stream of elements. A high element sets the current high ID
			// and that requirement's status, a low element creates a link, a weight element sets
			// that link's status, and the text inside weight sets its number.
			if (File.Exists(rtmFileName))
			{
				using (XmlTextReader xmlReader = new XmlTextReader(rtmFileName))
				{
					xmlReader.XmlResolver = null;
					List<CandidateLink> lastLowLinks = new List<CandidateLink>();
					string highID = "";
					while (xmlReader.Read())
					{
						if (xmlReader.NodeType == XmlNodeType.Element)
						{
							if (xmlReader.Name.Equals("high"))
							{
								highID = xmlReader["id"];
								// An ID that is no longer among the loaded documents, renamed or
								// removed since the save, is passed over with its links.
								if (doc.HighLevelRequirements.FindByID(highID) != null)
									doc.HighLevelRequirements.FindByID(highID).Status = xmlReader["freeze"];
							}
							else if (xmlReader.Name.Equals("low"))
							{
								CandidateLink link = new CandidateLink();
								link.HighLevelDoc = doc.HighLevelRequirements.FindByID(highID);
								link.LowLevelDoc = doc.LowLevelRequirements.FindByID(xmlReader["id"]);
								// A link to a missing document still takes the weight that follows,
								// but is not kept.
								if (link.HighLevelDoc != null && link.LowLevelDoc != null)
									link.HighLevelDoc.CandidateLinks.Add(link);
								// Every link is pushed onto the list, whether or not it is kept,
								// so the weight and text that follow always update the link just
								// opened.
								lastLowLinks.Add(link);
							}
							else if (xmlReader.Name.Equals("weight"))
							{
								CandidateLink link = lastLowLinks[lastLowLinks.Count - 1];
								link.LinkStatus = xmlReader["change"];
							}
						}
						else if (xmlReader.NodeType == XmlNodeType.Text)
						{
							CandidateLink link = lastLowLinks[lastLowLinks.Count - 1];
							// For <low id="A.b"><weight change="Link">0.42</weight></low> under
							// high R1, the link from R1 to A.b gets the status Link and the weight
							// 0.42.
							link.Weight = double.Parse(xmlReader.Value);
						}
					}
					lastLowLinks.Clear();
				}
			}
		}


		protected void LoadDocumentModel(RetroDocument doc, string vocabularyFilename, string docindexFileName, string docmodelFilename, string querynameFilename, string querymodelFilename)
		{ }

		protected static ASCIIEncoding utility = new ASCIIEncoding();
		//Loads a document-term index and applies it to the requirements
		//It can be assumed that the requirements are already loaded
		protected void LoadKeywords(RetroDocument doc)
		{
			// The model files are looked for in the docs and queryvectors folders beside the
			// project file, and all five must exist.
			if (ProjectFileName.Length > 0)
			{
				string vocabularyFilename = Path.GetDirectoryName(ProjectFileName) + "\\docs\\vocabulary";
				string docindexFileName = Path.GetDirectoryName(ProjectFileName) + "\\docs\\docindex";
				string docmodelFilename = Path.GetDirectoryName(ProjectFileName) + "\\docs\\model";
				string querymodelFilename = Path.GetDirectoryName(ProjectFileName) + "\\queryvectors\\vector.001";
				string querynameFilename = Path.GetDirectoryName(ProjectFileName) + "\\queryname.txt";

				if (File.Exists(vocabularyFilename) && File.Exists(docindexFileName) && File.Exists(docmodelFilename) && File.Exists(querynameFilename) && File.Exists(querymodelFilename))
				{
					LoadDocumentModel(doc, vocabularyFilename, docindexFileName, docmodelFilename, querynameFilename, querymodelFilename);
				}
			}
		}

		public void saveDocument(RetroDocument doc)
		{
			if (ProjectFileName.Length > 0)
			{
				// Names the document after the project's folder, as LoadFromFile does.
				doc.Name = Path.GetFileName(Path.GetDirectoryName(ProjectFileName));
			}
			try
			{
				string parentPath = Path.GetDirectoryName(ProjectFileName);

				// Texts are written into a low folder only when that folder does not exist yet. An
				// existing folder is left as it is, and LowDocFileName keeps its value.
				string newLowDocFileName = parentPath + "\\low";
				if (!Directory.Exists(newLowDocFileName))
				{
					Directory.CreateDirectory(newLowDocFileName);
					foreach (Document lowDoc in doc.LowLevelRequirements)
					{
						// Each document's ID becomes its file name and its description becomes the
						// file's contents.
						using (StreamWriter writer = File.CreateText(newLowDocFileName + "\\" + lowDoc.ID))
						{
							writer.Write(lowDoc.Description);
						}
					}
					LowDocFileName = newLowDocFileName;
				}

				string newHighDocFileName = parentPath + "\\high";
				if (!Directory.Exists(newHighDocFileName))
				{
					Directory.CreateDirectory(newHighDocFileName);
					foreach (Document highDoc in doc.HighLevelRequirements)
					{
						using (StreamWriter writer = File.CreateText(newHighDocFileName + "\\" + highDoc.ID))
						{
							writer.Write(highDoc.Description);
						}
					}
					HighDocFileName = newHighDocFileName;
				}


				// The nine lines follow the order LoadProjectFile reads. The plugin ID goes on
				// lines three and seven, and an empty thesaurus name is saved as none, which is
				// read back as that text.
				using (StreamWriter writer = new StreamWriter(ProjectFileName, false))
				{
					writer.WriteLine(LowDocFileName);
					writer.WriteLine(HighDocFileName);
					writer.WriteLine(doc.RankingMethod.getPluginID());
					writer.WriteLine((ThesaurusFileName == null || ThesaurusFileName.Trim().Length <= 0) ? "none" : ThesaurusFileName);
					writer.WriteLine("0");
					writer.WriteLine("false");
					writer.WriteLine(doc.RankingMethod.getPluginID());
					writer.WriteLine("0");
					writer.WriteLine((int)doc.Mode);
				}

				// The old links file is deleted before the new one is written. The delete is
				// retried every 25 ms while it throws IOException; any other error ends the save.
				while (File.Exists(RTMFileName))
				{
					try
					{
						File.Delete(RTMFileName);
					}
					catch (IOException)
					{
						System.Threading.Thread.Sleep(25);
					}
				}


				// The links file is written in UTF-8, the XML default, with a 2 MB buffer, so IDs
				// outside ASCII come back as they were.
				using (StreamWriter writer = new StreamWriter(File.Create(RTMFileName), new UTF8Encoding(false), 2097152))
				{
					WriteRequirementsXMLTo(doc.HighLevelRequirements, writer);
				}

				// check for masterDTD.dtd
				if (!File.Exists(parentPath + "\\masterDTD.dtd"))
				{
					// The DTD named in the links file's DOCTYPE is written only if it is absent,
					// so an existing DTD is kept.
					using (StreamWriter masterDTD = new StreamWriter(parentPath + "\\masterDTD.dtd", false))
					{
						masterDTD.WriteLine("<!ELEMENT req (high*)>");
						masterDTD.WriteLine("");
						masterDTD.WriteLine("<!ELEMENT high (low*)>");
						masterDTD.WriteLine("<!ATTLIST high id ");
						masterDTD.WriteLine("     ID #REQUIRED freeze ID #IMPLIED>");
						masterDTD.WriteLine("<!ELEMENT low (weight*)>");
						masterDTD.WriteLine("<!ATTLIST low id ID #REQUIRED>");
						masterDTD.WriteLine("<!ELEMENT weight (#PCDATA)>");
						masterDTD.WriteLine("<!ATTLIST weight change CDATA #IMPLIED>");
					}
				}

				if (!Directory.Exists(parentPath + "\\batchfiles"))
				{
					Directory.CreateDirectory(parentPath + "\\batchfiles");
				}

				// docs and queryvectors are the folders where LoadKeywords looks for model files.
				if (!Directory.Exists(parentPath + "\\docs"))
				{
					Directory.CreateDirectory(parentPath + "\\docs");
				}

				if (!Directory.Exists(parentPath + "\\queryvectors"))
				{
					Directory.CreateDirectory(parentPath + "\\queryvectors");
				}
			}
			finally
			{
				// Runs whether the save succeeds or throws.
				GC.Collect();
			}
		}

		public void reloadDocument(RetroDocument doc, ArrayList highLevelIDs)
		{
			// Only the settings, links and keywords are read again; the requirement lists already
			// in doc are kept, and everything is then saved back.
			LoadProjectFile(doc);
			// The saved links replace those in memory, so none is held twice.
			foreach (IDocument highDoc in doc.HighLevelRequirements)
				highDoc.CandidateLinks.Clear();
			LoadRTM(doc, RTMFileName, highLevelIDs);
			LoadKeywords(doc);
			saveDocument(doc);
		}

		#region IPlugin Members

		public int getPluginID()
		{
			return 0;
		}

		public string getPluginName()
		{
			return "Classic Retro File Format";
		}

		#endregion

		#region Private Methods

		protected static int hash(String s)
		{
			int o = 0;
			// Each character is folded in as o*128 + c modulo 30011. For "ab": 'a' gives 97, then
			// 97*128+98 = 12514, which stays below 30011.
			foreach (char c in s.ToCharArray()) { o = (o * 128 + c) % 30011; }
			return o;
		}

		#endregion

		public override string ToString()
		{
			return GetType().Name + "(HighDoc=" + HighDocFileName + ", LowDoc=" + LowDocFileName + ")";
		}

	}
}
