using ChemSelectLib.ViewModel;

namespace ChemSelectLib;

/// <summary>
/// Body of an error answer of the API.
/// </summary>
public class ChemSelectResult<T> : ErrorViewModel<T>
{
    public ChemSelectResult(T message) : base(message)
    {
    }
}
