/*
 * Describes a proposed trace link pairing one high-level and one low-level document, with a
 * status, a weight and a rank.
 */
namespace org.dorrolio.RetroToolkit.Data
{
 public interface ICandidateLink
    {
        IDocument HighLevelDoc { get; set; }
        IDocument LowLevelDoc { get; set; }
        string LinkStatus { get; set; }
        double Weight { get; set; }
        int Rank { get; set; }
        string ID { get; }

        string Description { get; }

        void Add();

        void Remove();
    }
}
