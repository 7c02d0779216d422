/*
 * Scrapes a third source where each listing entry spans several lines and its attributes arrive in
 * separate blocks after it. LoadListing keeps the last created VideoItem in a local variable and
 * attaches every later attribute block to it, so blocks are tied to entries only by their order in
 * the page. LoadDetails follows two pages: it takes a link from the item's page, fetches that
 * link, extracts an address and resolves it through any redirects. The constructor starts the
 * category, sort and genre lists with an empty-id entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;

public sealed class ShowScraper : SourceBase
{
    public ShowScraper()
    {
        name = StringTable.nl(-955854136);
        emptyUrlTemplate = StringTable.nl(-955854114);
        urlTemplate = StringTable.nl(-955854194);
        usesTextSearch = true;
        items = new List<VideoItem>();
        categories.Add(new NamedValue(string.Empty, StringTable.nl(-955874459)));
        categories.Add(new NamedValue(StringTable.nl(-955854001), StringTable.nl(-955853997)));
        categories.Add(new NamedValue(StringTable.nl(-955854033), StringTable.nl(-955867288)));
        categories.Add(new NamedValue(StringTable.nl(-955854029), StringTable.nl(-955875139)));
        categories.Add(new NamedValue(StringTable.nl(-955854073), StringTable.nl(-955874972)));
        categories.Add(new NamedValue(StringTable.nl(-955854069), StringTable.nl(-955875117)));
        sortOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955854049)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955853841), StringTable.nl(-955874459)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955854033), StringTable.nl(-955867288)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955854029), StringTable.nl(-955875139)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955853837), StringTable.nl(-955874512)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955854069), StringTable.nl(-955875117)));
        genreOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853881), StringTable.nl(-955875002)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853880), StringTable.nl(-955874981)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853860), StringTable.nl(-955875043)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853919), StringTable.nl(-955853910)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853892), StringTable.nl(-955853951)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853942), StringTable.nl(-955853921)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854740), StringTable.nl(-955854735)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854778), StringTable.nl(-955854773)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854754), StringTable.nl(-955851714)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854814), StringTable.nl(-955854794)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854844), StringTable.nl(-955854840)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854823), StringTable.nl(-955854611)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854605), StringTable.nl(-955874912)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854649), StringTable.nl(-955862465)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854645), StringTable.nl(-955854625)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854675), StringTable.nl(-955854671)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854713), StringTable.nl(-955862341)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854709), StringTable.nl(-955851691)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854689), StringTable.nl(-955862162)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854493), StringTable.nl(-955860291)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854473), StringTable.nl(-955854472)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854516), StringTable.nl(-955854512)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854554), StringTable.nl(-955873542)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854550), StringTable.nl(-955854530)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854579), StringTable.nl(-955873575)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854575), StringTable.nl(-955854566)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854345), StringTable.nl(-955851411)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854341), StringTable.nl(-955854385)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854371), StringTable.nl(-955860956)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854431), StringTable.nl(-955862982)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854411), StringTable.nl(-955854407)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955854462), StringTable.nl(-955854442)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853209), StringTable.nl(-955853205)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853187), StringTable.nl(-955853247)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853228), StringTable.nl(-955873445)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853224), StringTable.nl(-955853268)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853251), StringTable.nl(-955853311)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853296), StringTable.nl(-955873518)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853084), StringTable.nl(-955853080)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955853059), StringTable.nl(-955859414)));
        // This status id is the same string that GetSearchUrl returns.
        statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955853119)));
    }

    public override void LoadDetails(VideoItem item)
    {
        string detail = string.Empty;
        StringReader reader = FetchPage(item.VideoPageURL);
        string nextUrl = string.Empty;
        string line = string.Empty;
        while ((line = reader.ReadLine()) != null)
        {
            // Only the first matching line is used. Its text between the third and fourth double
            // quote is the second page's address, which stays empty if no line matches.
            if (line.IndexOf(StringTable.nl(-955853151)) > -1)
            {
                nextUrl = line.Split('"')[3];
                break;
            }
        }
        // The first reader is closed before the variable is reused for the second page.
        reader.Close();
        reader = FetchPage(nextUrl);
        while ((line = reader.ReadLine()) != null)
        {
            if (line.IndexOf(StringTable.nl(-955853183)) > -1)
            {
                // The address is the first matching line, with the marker and one more substring
                // removed.
                detail = line.Replace(StringTable.nl(-955853183), string.Empty).Replace(StringTable.nl(-955853167), string.Empty);
                break;
            }
        }
        // The request resolves the address to the one the response came from after redirects. Any
        // exception, including one from an empty or malformed address, is swallowed, and the
        // extracted text is kept.
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(detail);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            detail = response.ResponseUri.ToString();
            response.Close();
        }
        catch { }
        reader.Close();
        item.DetailText = detail;
    }

    public override string GetSearchUrl(string query)
    {
        // The query is ignored, so every search returns this fixed value.
        return StringTable.nl(-955874312);  
    }

    public override void LoadListing(string url, int page, string sort, string genre)
    {
        string pageUrl = BuildUrlWithArgs(url, page, sort, genre);
        StringReader reader = FetchPage(pageUrl);
        items.Clear();
        string line = string.Empty;
        // Declared outside the loop so that attribute blocks on later lines attach to the most
        // recently created item.
        VideoItem item = null;
        while ((line = reader.ReadLine()) != null)
        {
            // The link sits on the third line after the marker line, so three lines are consumed
            // first.
            if (line.IndexOf(StringTable.nl(-955852960)) > -1)
            {
                for (int skip = 0; skip < 3; skip++) line = reader.ReadLine();

                string link = line.Split('"')[1];
                line = reader.ReadLine();
                string caption = line.Split('"')[3];
                // The image base is the first quoted value with its query string and a fixed
                // suffix removed. The main image adds another suffix, and the thumbnails add 2
                // through 16, fifteen in all.
                string imageBase = line.Split('"')[1].Split('?')[0].Replace(StringTable.nl(-955864994), string.Empty);
                item = new VideoItem(caption, imageBase + StringTable.nl(-955865014), link);
                for (int index = 2; index < 17; index++)
                {
                    item.GetThumbnails().Add(new Thumbnail(imageBase + index.ToString() + StringTable.nl(-955864994)));
                }
                items.Add(item);
            }
            // The three checks are separate ifs on the current line, so a line reached by an
            // earlier block's ReadLine calls is tested again here in the same pass.
            if (line.IndexOf(StringTable.nl(-955852980)) > -1)
            {
                // Takes the text after the last '>' once a marker is removed; the next line,
                // trimmed and stripped of another marker, gives the second attribute.
                string firstValue = line.Replace(StringTable.nl(-955861336), string.Empty).Split('>')[line.Replace(StringTable.nl(-955861336), string.Empty).Split('>').Length - 1];
                item.AddAttribute(StringTable.nl(-955872024), firstValue);
                line = reader.ReadLine();
                string secondValue = line.Replace(StringTable.nl(-955874235), string.Empty).Trim();
                item.AddAttribute(StringTable.nl(-955872002), secondValue);
            }
            if (line.IndexOf(StringTable.nl(-955853021)) > -1)
            {
                decimal rating = 0;
                // Counts consecutive lines that carry the first marker. The first line without it
                // adds 0.5 if it holds the second marker, and the sum is divided by 5: three lines
                // plus a half gives 3.5 / 5 = 0.7.
                while ((line = reader.ReadLine()).IndexOf(StringTable.nl(-955853055)) > -1)
                {
                    rating++;
                }
                if (line.IndexOf(StringTable.nl(-955853046)) > -1)
                {
                    rating += 0.5M;
                }
                rating /= 5;
                item.AddAttribute(StringTable.nl(-955872069), rating.ToString());
                string trimmed;
                // Lines are skipped until one holds the same marker that is then removed from it;
                // what remains, trimmed, is the value.
                do
                {
                    trimmed = reader.ReadLine().Trim();
                    line = trimmed;
                }
                while (trimmed.IndexOf(StringTable.nl(-955874438)) == -1);
                string lastValue = line.Replace(StringTable.nl(-955874438), string.Empty).Trim();
                item.AddAttribute(StringTable.nl(-955872041), lastValue);
            }
        }
    }

}
