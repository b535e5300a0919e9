/*
 * Plugin that post-processes ranked links; TraceItems applies each one after ranking, in list
 * order.
 */
using org.dorrolio.RetroToolkit.Data;

namespace org.dorrolio.RetroToolkit
{
    public interface IResultFilter : IPlugin
    {
        void applyResultFilter(IDocumentCollection highDocs, IDocumentCollection lowDocs);
    }
}
