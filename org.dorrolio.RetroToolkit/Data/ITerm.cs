/*
 * A vocabulary entry: numeric ID, text, Frequency, DocNumber, and a DocFileBase value telling
 * whether low-level, high-level or both document sets hold it.
 */
namespace org.dorrolio.RetroToolkit.Data
{
    /// <summary>
    /// Term
    /// </summary>
    public interface ITerm
    {
        int ID
        {
            get;
            set;
        }

        string Text
        {
            get;
            set;
        }

        int Frequency
        {
            get;
            set;
        }

        int DocNumber
        {
            get;
            set;
        }

        DocFileBase FileBase
        {
            get;
            set;
        }

    }
}
