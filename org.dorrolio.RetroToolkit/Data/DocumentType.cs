/*
 * Marks a document as low or high level; Low is the zero default.
 */
namespace org.dorrolio.RetroToolkit.Data
{
    public enum DocumentType {
        Low,
        High
    }
}
