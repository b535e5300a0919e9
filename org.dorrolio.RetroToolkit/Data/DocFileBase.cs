/*
 * Marks whether a term occurs in low-level, high-level or both document sets; zero names no
 * member.
 */
namespace org.dorrolio.RetroToolkit.Data
{
    public enum DocFileBase{
        Low_Level_Document_Only = 1,
        Both_Documents = 2,
        High_Level_Document_Only = 3
    }
}
