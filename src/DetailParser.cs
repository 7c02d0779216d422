/*
 * Scrapes one video source. The constructor fills the URL settings and option lists inherited from
 * SourceBase. LoadListing turns a fetched listing page into VideoItem objects with attributes, and
 * LoadDetails follows a video's page to a final detail address. Both loaders read pages line by
 * line through FetchPage and pick out values by marker substrings and fixed split positions, so
 * they depend on the exact line layout of the fetched text. LoadListing rebuilds the shared items
 * list on every call, and LoadDetails and GetSearchUrl both read the category currently set on the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net;

public sealed class DetailParser : SourceBase {
    /// <summary>
    /// Fills the settings and option lists that the base class uses to build URLs and offer
    /// choices; every listed string comes from StringTable by number.
    /// </summary>
    public DetailParser() {
        name = StringTable.nl(-955847368);
        emptyUrlTemplate = StringTable.nl(-955847414);
        urlTemplate = StringTable.nl(-955847182);
        defaultPath = StringTable.nl(-955847262);
        requestHeaders.Add(StringTable.nl(-955847285));
        postUrl = StringTable.nl(-955850161);

        items = new List<VideoItem>();

        // Each status option carries three values, unlike the two-value entries below.
        statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955873305), StringTable.nl(-955850220)));
        statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955850216), StringTable.nl(-955850005)));
        statusOptions.Add(new NamedValue(StringTable.nl(-955864986), StringTable.nl(-955864984), StringTable.nl(-955849990)));

        categories.Add(new NamedValue(String.Empty, StringTable.nl(-955874459)));
        categories.Add(new NamedValue(StringTable.nl(-955850033), StringTable.nl(-955850018)));
        categories.Add(new NamedValue(StringTable.nl(-955850059), StringTable.nl(-955859862)));
        categories.Add(new NamedValue(StringTable.nl(-955850054), StringTable.nl(-955875139)));

        // The sort list repeats the four category entries after one extra leading entry, so its
        // indices are shifted by one against categories.
        sortOptions.Add(new NamedValue(StringTable.nl(-955850103), StringTable.nl(-955874540)));
        sortOptions.Add(new NamedValue(String.Empty, StringTable.nl(-955874459)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955850033), StringTable.nl(-955850018)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955850059), StringTable.nl(-955859862)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955850054), StringTable.nl(-955875139)));

        // The first genre entry has an empty value, as the first category entry does.
        genreOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850088), StringTable.nl(-955867161)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849871), StringTable.nl(-955849911)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849902), StringTable.nl(-955849938)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849922), StringTable.nl(-955849964)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849958), StringTable.nl(-955849732)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849780), StringTable.nl(-955849765)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849809), StringTable.nl(-955860291)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849800), StringTable.nl(-955871189)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955849838), StringTable.nl(-955850636)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850688), StringTable.nl(-955850658)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850707), StringTable.nl(-955850748)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850735), StringTable.nl(-955855346)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850516), StringTable.nl(-955855131)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850504), StringTable.nl(-955850538)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850580), StringTable.nl(-955869206)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850568), StringTable.nl(-955850601)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850388), StringTable.nl(-955850376)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850409), StringTable.nl(-955850451)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955850448), StringTable.nl(-955850482)));
    }

    public override void LoadDetails(VideoItem video) {

        // Stays empty until a matching entry is found; an empty result is stored as is in
        // DetailText.
        String detail = "";
        StringReader reader = FetchPage(video.VideoPageURL);

        String line = String.Empty;

        // Scanning stops at the first line that yields a non-empty detail, so later matching lines
        // are ignored.
        while ((line = reader.ReadLine()) != null) {
            if (line.IndexOf(StringTable.nl(-955850268)) > -1) {
                String value;
                String[] entries;
                // Takes the fourth double-quote-delimited field: for x "a" y "b" the split gives x
                // , a, y , b and an empty tail, so index 3 is b. A line with fewer quotes throws
                // IndexOutOfRangeException out of LoadDetails.
                value = line.Split('\"')[3];
                // The value is percent-encoded, so it is unescaped before the substring
                // replacement and the '^' split.
                value = Uri.UnescapeDataString(value);
                value = value.Replace(StringTable.nl(-955850245), StringTable.nl(-955865025));
                // Entries are separated by '^'; the first one that contains the current category's
                // Alias wins, and its part before the first '@' becomes the address to request.
                entries = value.Split('^');
                foreach (string entry in entries) {
                    if (entry.IndexOf(category.Alias) > -1) {
                        detail = entry.Split('@')[0];
                        break;
                    }
                }
            }

            if (detail != "")
                break;

        }
        reader.Close();

        if (detail != string.Empty) {
            // The found address is requested once and replaced by ResponseUri, which after
            // HttpWebRequest's automatic redirects is the address the request finally reached.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(detail);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            detail = response.ResponseUri.ToString();
            response.Close();
        }
        video.DetailText = detail;
    }

    /// <summary>
    /// Ignores the typed text and returns the current category's Id.
    /// </summary>
    public override string GetSearchUrl(String text) {
        return category.Id;
    }

    public override void LoadListing(string search, int page, String sort, String genre) {

        // BuildUrlWithArgs on the base class combines search, page, sort and genre into the page
        // address.
        string url = BuildUrlWithArgs(search, page, sort, genre);
        StringReader reader = FetchPage(url);

        // Cleared before parsing, so items holds only this page's results even if parsing ends
        // early.
        items.Clear();
        String line = String.Empty;
        // Holds the most recently started item; each attribute line below is attached to it.
        VideoItem video = null;

        while ((line = reader.ReadLine()) != null) {
            // Any exception while handling one line is swallowed, and scanning moves on to the
            // next line. This covers a short split, a failed number parse, or an attribute line
            // seen before the first item while video is still null.
            try {
                //json
                if (line.IndexOf(StringTable.nl(-955850302)) > -1) {
                    line = reader.ReadLine();
                    String[] parts = line.Split('\"');
                    string link = StringTable.nl(-955850331) + parts[3];
                    // After this read, line holds the title line, so the attribute checks below
                    // also test it.
                    line = reader.ReadLine();
                    string title = TextHelper.ExtractBetween(line, StringTable.nl(-955850364), StringTable.nl(-955869921));
                    string image = TextHelper.ExtractBetween(line, StringTable.nl(-955850347), StringTable.nl(-955849116));
                    video = new VideoItem(title, image, link);
                    items.Add(video);
                }
                if (line.IndexOf(StringTable.nl(-955849110)) > -1) {
                    // The marker text is removed and the value is whatever follows the last '>'; a
                    // remainder such as <b>12 gives 12.
                    string[] parts = (line.Replace(StringTable.nl(-955874235), string.Empty)).Split('>');
                    String value = parts[parts.Length - 1];
                    video.AddAttribute(StringTable.nl(-955872024), value);
                }
                if (line.IndexOf(StringTable.nl(-955849139)) > -1) {
                    string[] parts = (line.Replace(StringTable.nl(-955874235), string.Empty)).Split('>');
                    String value = parts[parts.Length - 1];
                    video.AddAttribute(StringTable.nl(-955872002), value);
                }
                if (line.IndexOf(StringTable.nl(-955849123)) > -1) {
                    String seconds = TextHelper.ExtractBetween(line, StringTable.nl(-955849173), StringTable.nl(-955849202));
                    // The extracted text is a count of seconds turned into minutes by decimal
                    // division: 90 gives 1.5 and 3600 gives 60. Decimal.Parse and ToString follow
                    // the current culture.
                    Decimal minutes = Decimal.Parse(seconds) / 60;
                    video.AddAttribute(StringTable.nl(-955872069), minutes.ToString());
                }
                if (line.IndexOf(StringTable.nl(-955849191)) > -1) {
                    // Two substrings are replaced by one common string, the text is cut at the
                    // first ';', and the value is what follows the last '>' in that first piece.
                    string[] parts = line.Replace(StringTable.nl(-955874203), StringTable.nl(-955874772)).Replace(StringTable.nl(-955873389), StringTable.nl(-955874772)).Split(';');
                    String[] pieces = parts[0].Split('>');
                    String value = pieces[pieces.Length - 1];
                    video.AddAttribute(StringTable.nl(-955872041), value);
                }
                // The summary sits on the line after the marker; that whole line, with two
                // substrings removed and trimmed, becomes the value.
                if (line.IndexOf(StringTable.nl(-955848970)) > -1) {
                    line = reader.ReadLine(); //required - just grab next rather than extract
                    String summary = line.Replace(StringTable.nl(-955874235), string.Empty).Replace(StringTable.nl(-955849003), string.Empty).Trim();
                    video.AddAttribute(StringTable.nl(-955871549), summary);
                }
                if (line.IndexOf(StringTable.nl(-955848999)) > -1) {
                    String value = TextHelper.ExtractBetween(line, StringTable.nl(-955849027), StringTable.nl(-955869298));
                    video.AddAttribute(StringTable.nl(-955872062), value);
                }
            }
            catch {
            }
        }
    }
}
