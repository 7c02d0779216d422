/*
 * Scrapes one video source by reading fetched pages line by line and cutting fields out of marked
 * lines at fixed quote and tag positions. The constructor fills the option lists inherited from
 * SourceBase. LoadListing turns one results page into VideoItem entries, with attributes and
 * thumbnails, in the items list. LoadDetails later fills one item's DetailText from that item's
 * own page, or from its first thumbnail URL when the page has no marked line.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

public sealed class MovieScraper : SourceBase
{
    public MovieScraper()
    {
        name = StringTable.nl(-955852894);
        emptyUrlTemplate = StringTable.nl(-955852867);
        urlTemplate = StringTable.nl(-955853698);
        usesTextSearch = true;
        items = new List<VideoItem>();
        categories.Add(new NamedValue(StringTable.nl(-955853822), StringTable.nl(-955866133)));
        categories.Add(new NamedValue(StringTable.nl(-955853801), StringTable.nl(-955866348)));
        categories.Add(new NamedValue(StringTable.nl(-955874438), StringTable.nl(-955872041)));
        categories.Add(new NamedValue(StringTable.nl(-955853799), StringTable.nl(-955853586)));
        // Sorting offers the same four entries as categories.
        sortOptions = categories;
        // The first genre has an empty id; every genre after it passes the same string as both id
        // and label.
        genreOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955873542), StringTable.nl(-955873542)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862982), StringTable.nl(-955862982)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955873518), StringTable.nl(-955873518)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862341), StringTable.nl(-955862341)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851691), StringTable.nl(-955851691)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955875002), StringTable.nl(-955875002)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851714), StringTable.nl(-955851714)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851747), StringTable.nl(-955851747)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851536), StringTable.nl(-955851536)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851574), StringTable.nl(-955851574)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851602), StringTable.nl(-955851602)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955875043), StringTable.nl(-955875043)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955874981), StringTable.nl(-955874981)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851411), StringTable.nl(-955851411)));
        statusOptions.Add(new NamedValue(StringTable.nl(-955864986), StringTable.nl(-955864984)));
    }

    public override void LoadDetails(VideoItem item)
    {
        string detail = string.Empty;
        StringReader reader = FetchPage(item.VideoPageURL);
        string line = string.Empty;
        // The loop has no break, so when several lines carry the marker, the last one's link wins.
        while ((line = reader.ReadLine()) != null)
        {
           
            if (line.IndexOf(StringTable.nl(-955853571)) > -1)
            {
                // Split('\'')[1] is the text between the first and second single quote on the
                // line.
                detail = StringTable.nl(-955853603) + line.Split('\'')[1];
                try
                {
                    // Requesting the address and reading ResponseUri replaces it with the address
                    // the response finally came from, after any redirects; on any exception the
                    // prefixed fragment is kept as it is.
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(detail);
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    detail = response.ResponseUri.ToString();
                    response.Close();
                }
                catch { }
            }
        }
        // Without a marked line, the address is rebuilt from the last two path segments of the
        // first thumbnail URL: for .../x/y the result is prefix + x + separator + y, with one
        // substring of y replaced.
        if (detail == string.Empty)
        {
            string[] parts = item.GetThumbnails()[0].GetUrl().Split('/');
            detail = StringTable.nl(-955853635) + parts[parts.Length - 2]+ StringTable.nl(-955869747) + parts[parts.Length - 1].Replace(StringTable.nl(-955865014), StringTable.nl(-955853679));
        }
        reader.Close();
        item.DetailText = detail;
    }

    public override string GetSearchUrl(string query)
    {
        // The query is not used; every search resolves to this fixed value, which is also the
        // status option's id.
        return StringTable.nl(-955864986);
    }

    public override void LoadListing(string url, int page, string sort, string genre)
    {
        // Page numbers become a start offset of ten per page: page 1 gives 0, and page 3 gives 20.
        string pageUrl = BuildUrlWithArgs(url, (page - 1) * 10, sort, genre);
        StringReader reader = FetchPage(pageUrl);
        // Clearing happens after FetchPage, so a fetch that throws leaves the previous listing in
        // items.
        items.Clear();
        string line = string.Empty;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.IndexOf(StringTable.nl(-955853670)) > -1)
            {
                // After a split on single quotes, parts[3] lies between the third and fourth
                // quote, and parts[6] lies between the sixth and seventh.
                string[] parts = line.Split('\'');
                string link = StringTable.nl(-955853603) + parts[3];
                string image = parts[6].Replace(StringTable.nl(-955853445), string.Empty).Replace(StringTable.nl(-955866993), string.Empty);
                string trimmed;
                // Skips forward to the title line; the marker must appear before the page ends,
                // since a null line would throw at Trim.
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
              
                while (trimmed.IndexOf(StringTable.nl(-955853489)) == -1);
                string titleLine = line.Replace(StringTable.nl(-955853523), string.Empty);
                // The caption is the text after the last '>' of the title line; the following
                // line, with a marker removed, is appended after a separator.
                string caption = titleLine.Split('>')[titleLine.Split('>').Length - 1].Trim();
                caption += StringTable.nl(-955853520) + reader.ReadLine().Replace(StringTable.nl(-955853509), string.Empty);
                // The next line is split on '@', and values[1] and values[2] are each cut at their
                // first occurrence of the same end marker.
                string[] values = reader.ReadLine().Replace(StringTable.nl(-955873389), StringTable.nl(-955861296)).Split('@');
                string firstValue = values[1].Substring(0, values[1].IndexOf(StringTable.nl(-955874203)));
                string secondValue = values[2].Substring(0, values[2].IndexOf(StringTable.nl(-955874203)));
                VideoItem item = new VideoItem(caption, image, link);
                item.AddAttribute(StringTable.nl(-955872024), firstValue);
                item.AddAttribute(StringTable.nl(-955872041), secondValue);
                // Drops the last five characters of the image URL and appends 2, 3 and 4 plus a
                // fixed suffix, giving three thumbnails per item.
                for (int index = 2; index < 5; index++)
                {
                    string thumbnailUrl = image.Substring(0, image.Length - 5) + index.ToString() + StringTable.nl(-955864994);
                    item.GetThumbnails().Add(new Thumbnail(thumbnailUrl));
                }
                items.Add(item);
            }
        }

    }
}
