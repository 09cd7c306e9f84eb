#pragma warning disable
namespace TntLXVarArrayDataSet.Units
{
    /// <summary>
    /// Unit class of TntLXVarArrayDataSet. The unit has no routines of its own; the dataset's
    /// static constructor only makes sure this class is initialised first.
    /// </summary>
    public sealed class TntLXVarArrayDataSet
    {
    }
}
