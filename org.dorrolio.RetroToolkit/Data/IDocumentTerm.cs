/*
 * One term's occurrence in a document: its count, weight and an on/off switch.
 */
namespace org.dorrolio.RetroToolkit.Data
{
    public interface IDocumentTerm
    {

        ITerm Term { get; set; }
        int Frequency { get; set; }
        double Weight { get; set; }

        bool Enabled { get; set; }
    }
}
