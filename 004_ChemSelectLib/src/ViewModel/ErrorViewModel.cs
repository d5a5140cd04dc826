namespace ChemSelectLib.ViewModel;

/// <summary>
/// Body of an error answer of the API.
/// </summary>
public class ErrorViewModel<T>
{
    public T Message { get; set; }

    public ErrorViewModel(T message)
    {
        Message = message;
    }
}

/// <summary>
/// Body of an error answer of the API with a message and its details.
/// </summary>
public class ErrorViewModel<T1, T2>
{
    public T1 Message { get; set; }

    public T2 Details { get; set; }

    public ErrorViewModel(T1 message, T2 details)
    {
        Message = message;
        Details = details;
    }
}

/// <summary>
/// Body of an error answer of the API.
/// </summary>
public class Error<T> : ErrorViewModel<T>
{
    public Error(T message) : base(message)
    {
    }
}
