/*
 * Scrapes a second source whose listing pages carry a thumbnail strip line and per-item blocks of
 * labelled lines. LoadListing remembers the latest strip of five thumbnail URLs. For each item
 * block it builds a VideoItem and reads the item's attributes in a fixed sequence, each scan
 * resuming where the previous one stopped. LoadDetails picks one of two extraction rules by
 * comparing category.Id with the two status ids set up in the constructor. GetSearchUrl only trims
 * the query to its last dot-separated segment.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed class SeriesScraper : SourceBase
{
    public SeriesScraper()
    {
        name = StringTable.nl(-955851135);
        emptyUrlTemplate = StringTable.nl(-955851115);
        urlTemplate = StringTable.nl(-955850893);
        usesTextSearch = true;
        items = new List<VideoItem>();
        // LoadDetails compares category.Id against the ids of these two status entries to choose
        // its extraction rule.
        statusOptions.Add(new NamedValue(StringTable.nl(-955864144), StringTable.nl(-955850962)));
        statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955868143)));
        // No categories or sort options are added here; only the status and genre lists are
        // filled.
        genreOptions.Add(new NamedValue(StringTable.nl(-955851005), StringTable.nl(-955874459)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850991), StringTable.nl(-955867288)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850782), StringTable.nl(-955865303)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850761), StringTable.nl(-955850803)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850792), StringTable.nl(-955874972)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850826), StringTable.nl(-955865118)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850880), StringTable.nl(-955873542)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850863), StringTable.nl(-955862982)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851674), StringTable.nl(-955873518)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851657), StringTable.nl(-955862341)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851708), StringTable.nl(-955851691)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851688), StringTable.nl(-955875002)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851735), StringTable.nl(-955851714)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851764), StringTable.nl(-955851747)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851549), StringTable.nl(-955851536)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851526), StringTable.nl(-955851574)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851554), StringTable.nl(-955851602)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851587), StringTable.nl(-955875043)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851635), StringTable.nl(-955874981)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851619), StringTable.nl(-955851411)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955851408), StringTable.nl(-955851456)));
    }

    public override void LoadDetails(VideoItem item)
    {
        string detail = string.Empty;
        StringReader reader = FetchPage(item.VideoPageURL);
        string line = string.Empty;
        // The first line that matches the rule for the current category ends the scan; when no
        // line matches, DetailText is set to an empty string.
        while ((line = reader.ReadLine()) != null)
        {
            if (line.IndexOf(StringTable.nl(-955851434)) > -1 &   line.IndexOf(StringTable.nl(-955851485)) > -1 &
                category.Id == StringTable.nl(-955874312))
            {
                // Takes the text between the third and fourth double quote, keeps what comes
                // before the first '&', and removes the second marker that the line was also
                // required to contain.
                detail = line.Split('"')[3].Split('&')[0].Replace(StringTable.nl(-955851485), string.Empty);
                break;
            }
            if (line.IndexOf(StringTable.nl(-955851469)) > -1 & category.Id == StringTable.nl(-955864144))
            {
                // Takes the text between the first and second double quote.
                detail = line.Split('"')[1];
                break;
            }
        }
        reader.Close();
        item.DetailText = detail;
    }
    public override string GetSearchUrl(string query)
    {
        // Returns the last dot-separated segment: "a.b.c" gives "c", a query with no dot is
        // returned whole, and an empty query gives an empty string.
        string[] parts = query.Split('.');
        return parts[parts.Length-1];
    }

    public override void LoadListing(string url, int page, string sort, string genre)
    {
        // Unlike MovieScraper, this passes the page number through unchanged.
        string pageUrl = BuildUrlWithArgs(url, page, sort, genre);
        StringReader reader = FetchPage(pageUrl);
        items.Clear();
        string line = string.Empty;
        // Holds the most recent thumbnail strip across items, so every item after a strip line
        // gets those five URLs, and items before the first strip get none.
        string[] thumbnailUrls = null;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.IndexOf(StringTable.nl(-955851501)) > -1)
            {
                thumbnailUrls = new string[5];
                string[] parts = line.Split('\'');
                int markerIndex = 0;
                // Finds the first quote-delimited part that contains the marker; the prefix is the
                // part just before it.
                for (int index = 0; index < parts.Length; index++)
                {
                    if (parts[index].IndexOf(StringTable.nl(-955851327)) > -1)
                    {
                        markerIndex = index;
                        break;
                    }
                }
                string prefix = parts[markerIndex - 1];
                // The URLs come from every second part after the marker: with the marker at index
                // 4, the prefix is parts[3] and the entries are parts[7], 9, 11, 13 and 15.
                for (int index = 0; index < 5; index++)
                {
                    thumbnailUrls[index] = prefix + parts[markerIndex + 3 + index * 2];
                }
            }
            if (line.IndexOf(StringTable.nl(-955851310)) > -1 & line.IndexOf(StringTable.nl(-955851360)) > -1)
            {
                string link = line.Split('"')[1];
                // The caption is the third segment from the end of the link: "a/b/c/d/" splits
                // into five parts, so index 2 gives "c", with one substring then replaced.
                string caption = link.Split('/')[link.Split('/').Length - 3].Replace(StringTable.nl(-955874380), StringTable.nl(-955874372));
                line = reader.ReadLine();
                // The image is the text between the fifth and sixth double quote on the line after
                // the link.
                string image = line.Split('"')[5];
                VideoItem item = new VideoItem(caption, image, link);
                if (thumbnailUrls != null)
                {
                    for (int index = 0; index < 5; index++)
                    {
                        item.GetThumbnails().Add(new Thumbnail(thumbnailUrls[index]));
                    }
                }
                // The item is added before its attributes are set. The scans below only move the
                // reader forward, so the attribute lines must appear in this order after the image
                // line.
                items.Add(item);
                string trimmed;
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
                while (trimmed.IndexOf(StringTable.nl(-955851331)) == -1);
                string firstValue = line.Replace(StringTable.nl(-955851390), string.Empty).Split('>')[line.Replace(StringTable.nl(-955851390), string.Empty).Split('>').Length - 1];
                item.AddAttribute(StringTable.nl(-955872024), firstValue);
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
                while (trimmed.IndexOf(StringTable.nl(-955851374)) == -1);
                string timeText = line.Replace(StringTable.nl(-955854231), string.Empty);
                // The last colon-separated piece is parsed as a decimal in the current culture and
                // divided by 60: "12:45" gives 45 / 60 = 0.75.
                decimal minutes = (decimal.Parse(timeText.Split(':')[timeText.Split(':').Length - 1]) / 60);
                item.AddAttribute(StringTable.nl(-955872069), minutes.ToString());
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
                while (trimmed.IndexOf(StringTable.nl(-955854216)) == -1);
                string thirdValue = line.Replace(StringTable.nl(-955854245), string.Empty).Split('>')[line.Replace(StringTable.nl(-955854245), string.Empty).Split('>').Length - 1];
                item.AddAttribute(StringTable.nl(-955872041), thirdValue);
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
                while (trimmed.IndexOf(StringTable.nl(-955854283)) == -1);
                string fourthValue = line.Replace(StringTable.nl(-955854319), string.Empty).Split('>')[line.Replace(StringTable.nl(-955854319), string.Empty).Split('>').Length - 1];
                item.AddAttribute(StringTable.nl(-955854112), fourthValue);
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
                while (trimmed.IndexOf(StringTable.nl(-955854092)) == -1);
                // This value keeps the text after the last ':' rather than the text after the last
                // '>'.
                string fifthValue = line.Replace(StringTable.nl(-955854140), string.Empty).Split(':')[line.Replace(StringTable.nl(-955854140), string.Empty).Split(':').Length - 1];
                item.AddAttribute(StringTable.nl(-955872062), fifthValue);
                // The sixth value comes from the very next line, with no marker search, and uses
                // the same removal string as the fifth.
                line = reader.ReadLine();
                string sixthValue = line.Replace(StringTable.nl(-955854140), string.Empty).Split('>')[line.Replace(StringTable.nl(-955854140), string.Empty).Split('>').Length - 1];
                item.AddAttribute(StringTable.nl(-955872002), sixthValue);

            }
        }
    }

}
