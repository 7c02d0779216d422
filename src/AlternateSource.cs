/*
 * Scrapes one site into VideoItem objects by scanning the fetched page line by line for
 * StringTable markers and slicing the matching lines on double quotes. The constructor fills the
 * inherited name, URL templates, one request header and the option lists. LoadListing builds its
 * URL with BuildUrlWithArgs, fetches it through FetchPage and rebuilds the shared items list.
 * LoadDetails later refetches a single item's page and stores one quoted value as its DetailText.
 */
using System;
using System.IO;
using System.Collections.Generic;

public sealed class AlternateSource : SourceBase
{
    public AlternateSource()
    {
        name = StringTable.Get(-955874764);
        emptyUrlTemplate = StringTable.Get(-955874758);
        urlTemplate = StringTable.Get(-955874581);
        // FetchPage sends every entry of requestHeaders on each request, so this header goes out
        // with every page this source loads.
        requestHeaders.Add(StringTable.Get(-955874653));
        usesTextSearch = true;
        items = new List<VideoItem>();

        categories.Add(new NamedValue(StringTable.Get(-955874672), StringTable.Get(-955874459)));
        categories.Add(new NamedValue(StringTable.Get(-955874441), StringTable.Get(-955872069)));
        categories.Add(new NamedValue(StringTable.Get(-955874438), StringTable.Get(-955872041)));
        categories.Add(new NamedValue(StringTable.Get(-955874482), StringTable.Get(-955874465)));
        categories.Add(new NamedValue(StringTable.Get(-955874516), StringTable.Get(-955874512)));

        sortOptions.Add(new NamedValue(StringTable.Get(-955874556), StringTable.Get(-955874540)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955874672), StringTable.Get(-955874459)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955874441), StringTable.Get(-955872069)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955874438), StringTable.Get(-955872041)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955874482), StringTable.Get(-955874465)));

        // The genre list holds a single entry, and its value is empty.
        genreOptions.Add(new NamedValue(string.Empty, StringTable.Get(-955874332)));
    }

    public override void LoadDetails(VideoItem item)
    {
        string detailText = string.Empty;
        StringReader strResponse = FetchPage(item.VideoPageURL);
        string sLine = string.Empty;

        // Only the first line that contains the marker is used, and if no line matches, DetailText
        // is set to empty. The text is the first quoted value: for a line like x a="abc" the split
        // on '"' gives ["x a=", "abc", ""], so index 1 is "abc".
        while ((sLine = strResponse.ReadLine()) != null)
        {
            if (sLine.IndexOf(StringTable.Get(-955874322)) > -1)
            {
                string[] splittedLine = sLine.Split('"');
                detailText = splittedLine[1];
                break;
            }
        }

        strResponse.Close();
        item.DetailText = detailText;
    }

    public override string GetSearchUrl(string query)
    {
        return StringTable.Get(-955874312);
    }

    public override void LoadListing(string query, int page, string firstOption, string secondOption)
    {
        // The page number goes into the template unchanged as 1-based, unlike ListingSource, which
        // turns it into an item offset.
        string url = BuildUrlWithArgs(query, page, firstOption, secondOption);
        StringReader strResponse = FetchPage(url);

        // The list is cleared before parsing, so a fetch that returns no content leaves items
        // empty.
        items.Clear();
        string sLine = string.Empty;
        while ((sLine = strResponse.ReadLine()) != null)
        {
            if (sLine.IndexOf(StringTable.Get(-955874366)) > -1)
            {
                string[] splittedLine = sLine.Split('"');
                string pageUrl = splittedLine[3];

                // The image line is found by position rather than by content: it is taken as the
                // fourth line after the marker line.
                for (int i = 0; i < 4; i++)
                {
                    sLine = strResponse.ReadLine();
                }

                splittedLine = sLine.Split('"');
                string thumbnailUrl = StringTable.Get(-955874351) + splittedLine[1];

                // The title comes from the fourth segment of the image path. For "/a/b/name.jpg",
                // Split('/') gives ["", "a", "b", "name.jpg"], so index 3 is "name.jpg", before
                // the replacement.
                string imagePath = splittedLine[1];
                splittedLine = imagePath.Split('/');
                string title = splittedLine[3].Replace(StringTable.Get(-955874380), StringTable.Get(-955874372));

                items.Add(new VideoItem(title, thumbnailUrl, pageUrl));
            }
        }
    }
}
