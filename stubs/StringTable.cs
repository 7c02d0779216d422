// Stand-in for the product's hidden string table. The real table hides the product's own
// strings (URLs, page markers, settings keys, file names, labels); this stand-in decodes none
// and returns each id as its decimal text, under all three names the code calls.
public static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString();
    }

    public static string GetString(int id)
    {
        return Get(id);
    }

    public static string nl(int id)
    {
        return Get(id);
    }
}
