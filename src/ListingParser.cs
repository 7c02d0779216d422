/*
 * Scrapes a text-searchable video source. LoadListing builds a page address from the search text,
 * fetches it, and turns matching lines into VideoItem objects with ten frame thumbnails each.
 * LoadDetails pulls a single value from a video's page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

public sealed class ListingParser : SourceBase {
    public ListingParser() {
        name = StringTable.nl(-955847501);
        emptyUrlTemplate = StringTable.nl(-955847548);
        urlTemplate = StringTable.nl(-955847328);
        usesTextSearch = true;
        items = new List<VideoItem>();
        genreOptions.Add(new NamedValue("", StringTable.nl(-955874332)));
        // Replaces the base status list with a single option.
        statusOptions = new List<NamedValue>();
        statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955873305)));
    }

    public override void LoadDetails(VideoItem video) {
        String detail = "";
        StringReader reader = FetchPage(video.VideoPageURL);

        String line = String.Empty;

        while ((line = reader.ReadLine()) != null) {
            // Only the first marked line counts; detail stays empty when no line matches.
            if (line.IndexOf(StringTable.nl(-955869739)) > -1) {
                detail = TextHelper.ExtractBetween(line, StringTable.nl(-955869817), StringTable.nl(-955869804));
                break;
            }
        }
        reader.Close();
        video.DetailText = detail;

    }

    public override string GetSearchUrl(String text) {
        string[] parts;
        // Returns the text after the last '.', so a.b.c gives c; text without a dot is returned
        // whole.
        parts = text.Split('.');
        return parts[parts.Length - 1];
    }

    public override void LoadListing(string search, int page, String sort, String genre) {

        string pageUrl;
        search = search.Trim().ToLower();

        // An empty search uses the page number as is; a search uses page-1, so page 1 becomes 0 in
        // that template.
        if (search == "") {
            pageUrl = emptyUrlTemplate.Replace(StringTable.nl(-955871835), page.ToString());
        } else {
            pageUrl = urlTemplate.Replace(StringTable.nl(-955871835), (page-1).ToString()).Replace(StringTable.nl(-955871828), search);
        }

        StringReader reader = FetchPage(pageUrl);
        String line = String.Empty;

        int[] frames;
        String link,imageUrl;
        string[] parts;
        int i;
        string[] linkParts;
        string title;

        items.Clear();


        while ((line = reader.ReadLine()) != null) {
            // A line must contain both markers. The quote field after a field holding a marker
            // becomes the link or the image address, and the last such field wins.
            if (line.IndexOf(StringTable.nl(-955847351)) > -1 && line.IndexOf(StringTable.nl(-955866970)) > -1) {
                // Frame numbers run from 2 to 29 in steps of 3, giving ten thumbnail addresses per
                // item.
                frames = new int[] { 2, 5, 8, 11, 14, 17, 20, 23, 26, 29 };
                link = String.Empty; imageUrl = string.Empty;
                parts = line.Split('\"');
                for (i = 0; i < parts.Length; i++) {
                    if (parts[i].IndexOf(StringTable.nl(-955866970)) > -1) {
                        link = parts[i + 1];
                    }
                    if (parts[i].IndexOf(StringTable.nl(-955866950)) > -1) {
                        imageUrl = parts[i + 1];
                    }
                }
                linkParts = link.Split('/');
                // The title is the link's last '/' segment with underscores turned to spaces, so
                // .../my_clip gives my clip.
                title = linkParts[linkParts.Length - 1].Replace('_', ' ');
                parts = imageUrl.Split('.');
                // Keeps the first and fourth '.'-separated parts of the image address around a
                // fixed middle; an address with fewer than four parts throws out of LoadListing.
                imageUrl = parts[0] + StringTable.nl(-955847335) + parts[3];
                VideoItem video = new VideoItem(title, imageUrl + StringTable.nl(-955847371), link);
                for (int frame = 0; frame < frames.Length; frame++) {
                    video.GetThumbnails().Add(new Thumbnail(imageUrl + StringTable.nl(-955868597) + frames[frame].ToString() + StringTable.nl(-955864994)));
                }
                items.Add(video);
            }
        }
    }
}
