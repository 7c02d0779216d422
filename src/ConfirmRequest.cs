/// <summary>
/// Loads a listing page of a source off the UI thread.
/// </summary>
public sealed class ConfirmRequest : ActionRequest
{
    public ConfirmRequest(SourceBase source, string query, int page, string firstOption, string secondOption)
    {
        work = delegate { source.LoadRequest(new PageState(query, page, firstOption, secondOption)); };
    }
}
