/// <summary>
/// What a listing was asked for: the query, the page, and the two options sent with it.
/// </summary>
public sealed class PageState
{
    public string Query;
    public int Page;
    public string FirstOption;
    public string SecondOption;

    public PageState(string query, int page, string firstOption, string secondOption)
    {
        Query = query;
        Page = page;
        FirstOption = firstOption;
        SecondOption = secondOption;
    }
}
