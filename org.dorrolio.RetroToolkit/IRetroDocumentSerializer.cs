using org.dorrolio.RetroToolkit.Data;
using System.Collections;
using System.IO;

namespace org.dorrolio.RetroToolkit
{
    /// <summary>
    /// Persists a RetroDocument and can reload chosen high-level requirements by ID.
    /// </summary>
    public interface IRetroDocumentSerializer : IPlugin
    {
        /// <summary>
        /// loads the document from the serialized form 
        /// </summary>
        /// <param name="doc"></param>
        void loadDocument(RetroDocument doc);
        /// <summary>
        /// Serializes the document
        /// </summary>
        /// <param name="doc"></param>
        void saveDocument(RetroDocument doc);
        /// <summary>
        /// Reloads the specified high level requirements
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="highLevelIDs"></param>
        void reloadDocument(RetroDocument doc, ArrayList highLevelIDs);
        /// <summary>
        /// Write the requirements docs as XML to the writer's location
        /// </summary>
        /// <param name="docs"></param>
        /// <param name="writer"></param>
        void WriteRequirementsXMLTo(IDocumentCollection docs, TextWriter writer);
    }
}
