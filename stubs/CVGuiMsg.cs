// Stand-in for the maker's GUI message library (namespace CVGuiMsg), which cannot be had here.
// It holds only the type that src/ uses.
namespace CVGuiMsg
{
    /// <summary>
    /// No member of it is used here.
    /// </summary>
    public class Associations
    {
    }
}
