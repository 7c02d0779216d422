/*
 * Scrapes product listing pages from a price-comparison site into VideoItem objects. LoadListing
 * builds a page URL from its arguments, reads the HTML line by line, starts a new item at each
 * summary line and attaches attributes from later lines to the most recent item. LoadDetails takes
 * a product id from an item's page URL, fetches a store-info fragment and stores a built
 * description URL in the item's DetailText. The constructor sets the name, the URL templates and
 * the option lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

public sealed class ChannelPlaylistLoader : SourceBase
{
    /// <summary>
    /// Builds the item's detail URL from its product id, a section of the fetched page and the
    /// current category's Alias, and writes it to DetailText instead of returning it.
    /// </summary>
    public override void LoadDetails(VideoItem item)
    {
        string detailUrl = string.Empty;

        string productId = string.Empty;
        // Takes the text after the first '=', so "...?id=123" gives "123". A URL with no '='
        // throws here, the exception is swallowed and productId stays empty, so the fetch below
        // still runs with no id.
        try
        {
            productId = item.VideoPageURL.Split('=')[1];
        }
        catch
        {
        }

        StringReader sr = FetchPage(@"http://www.billiger.de/produkt/detail/action/getStoreInfxos/widget_id/31/lang/de/temp_id/100/product/"
            + productId);

        string originalHtml = sr.ReadToEnd();
        sr.Close();

        // Percent-escapes are decoded first so that the literal div markers searched for next can
        // match.
        originalHtml = Uri.UnescapeDataString(originalHtml);
        // Keeps only the text between the opening marker of the div with id "sp" and the first
        // closing div tag after it.
        string section = TextHelper.ExtractBetween(originalHtml, "<div id=" + (char)34 + "sp" + (char)34 + ">", "</div>");
        // (char)38 is '&', which separates the section value from the category alias parameter.
        detailUrl = @"http://www.billiger.de/preisvergleich/description/id/" + productId + ".html?page=view&f=produktkategorie&s="
            + section + (char)38 + "o=" + category.Alias;
            
        item.DetailText = detailUrl;
    }
    /// <summary>
    /// Ignores query and returns the current category's Id, so a search loads that category's
    /// listing.
    /// </summary>
    public override string GetSearchUrl(string query)
    {
        return category.Id;
    }
    public override void LoadListing(string url, int page, string sortOrder, string filter)
    {
        if (url.StartsWith("http://preise-preissuchmaschine.billiger.de/preisvergleich/preis_ausgabe.php"))
        {
            // For this site the page argument becomes a zero-based item offset with 20 items per
            // page, so page 3 becomes 40.
            page = (page - 1) * 20;
        }
        string pageUrl = this.BuildUrlWithArgs(url, page, sortOrder, filter);
        StringReader reader = this.FetchPage(pageUrl);

        // Results from any earlier listing are dropped before parsing, so items holds only this
        // page.
        items.Clear();
        string line = string.Empty;
        VideoItem current = null;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.IndexOf("class=" + (char)34 + "summary" + (char)34) > -1)
            {
                // Splitting on the double quote puts each attribute name, ending in "=", right
                // before its value. For example, `a href="/p/1" title="X"` gives "a href=",
                // "/p/1", " title=", "X".
                string[] parts = line.Split((char)34);
                string link = "http://www.billiger.de";
                string imageId = string.Empty;
                string title = string.Empty;
                for (int i = 0; i < parts.Length; i++)
                {
                    if (parts[i].Trim() == "href=")
                    {
                        // `i += 1` moves the index onto the value, so the checks that follow look
                        // at that value and the loop goes on past it.
                        link += parts[i += 1];
                    }
                    if (parts[i].Trim() == "title=")
                    {
                        title += parts[i += 1].Replace("&amp;", "&").Replace("&quot;", "\'");
                    }
                    if (parts[i].Trim() == "data-id=")
                    {
                        imageId = parts[i += 1];
                        // Stops at data-id, so an href or title that comes after it on the line is
                        // not read.
                        break;
                    }
                }
                imageId = imageId.Replace((char)34, ' ');
                current = new VideoItem(title, imageId, link);

                items.Add(current);

                // Adds two thumbnails, one for n = 2 and one for n = 3. Each is built from imageId
                // with every space replaced by n followed by ".1".
                for (int n = 2; n < 4; n++)
                {
                    current.GetThumbnails().Add(new Thumbnail(imageId.Replace(" ", n.ToString() + ".1")));
                }
            }

            // Lines before the first summary line are skipped. Each later line adds its attributes
            // to the most recently created item.
            if (current != null)
            {
                if (line.IndexOf("<span class=" + (char)34 + "short" + (char)34) > -1)
                {
                    // The description is on the line after the marker. Reading it here consumes
                    // that line, so the other checks never see it.
                    string description = reader.ReadLine().Trim().Replace("&amp;", "&").Replace("&quot;", "\'").Replace("amp;", "").Replace("quot;", "");
                    current.AddAttribute(StringTable.Get(-955871549), description);
                }
                if (line.IndexOf("<span class=" + (char)34 + "short min" + (char)34) > -1)
                {
                    string minText = line.Replace("<span class=" + (char)34 + "shortmin" + (char)34, "");
                    // The value is the text after the last '>' on the line. For example,
                    // "...>12,99" gives "12,99", and a line that ends with '>' gives an empty
                    // string.
                    string[] minParts = minText.Split('>');
                    string minPrice = minParts[minParts.Length - 1];
                    current.AddAttribute(StringTable.Get(-955872002), minPrice);
                }
                if (line.IndexOf("short max") > -1)
                {
                    string maxText = line.Replace("<span class=" + (char)34 + "short max" + (char)34, "");
                    string[] maxParts = maxText.Split('>');
                    string maxPrice = maxParts[maxParts.Length - 1];
                    current.AddAttribute(StringTable.Get(-955872062), maxPrice);
                }
                if (line.IndexOf("<span class=" + (char)34 + "rte" + (char)34) > -1)
                {
                    string rateText = line.Replace("<span class=" + (char)34 + "shortmin" + (char)34, "");
                    string[] rateParts = rateText.Split('>');
                    string rate = rateParts[rateParts.Length - 1];
                    current.AddAttribute(StringTable.Get(-955872041), rate);
                }
                if (line.IndexOf(" title=") > -1 && line.Split((char)34).Length > 3)
                {
                    string[] titleParts = line.Split((char)34);
                    // Index 3 is the value of the second quoted attribute on the line; a line with
                    // fewer quoted values adds no attribute.
                    string titleValue = titleParts[3];
                    current.AddAttribute(StringTable.Get(-955872069), titleValue);
                }
                if (line.IndexOf("<span class=" + (char)34 + "maxp" + (char)34) > -1)
                {
                    string maxpText = line.Replace("<script defer data-spy=" + (char)34 + "perm" + (char)34, "").Replace("<span class=" + (char)34 + "shortmin" + (char)34, "");
                    string[] maxpParts = maxpText.Split('>');
                    string maxp = maxpParts[maxpParts.Length - 1];
                    current.AddAttribute(StringTable.Get(-955872024), maxp);
                }
            }
        }
    }

    /// <summary>
    /// The lists are filled in a fixed order, which is the order the options appear in.
    /// </summary>
    public ChannelPlaylistLoader()
    {
        name = StringTable.Get(-955855978);
        emptyUrlTemplate = StringTable.Get(-955856796);
        urlTemplate = StringTable.Get(-955856852);
        defaultPath = StringTable.Get(-955856650);

        // Only items and statusOptions are created here. categories, sortOptions and genreOptions
        // are only added to.
        items = new List<VideoItem>();
        statusOptions = new List<NamedValue>();
        statusOptions.Add(new NamedValue(StringTable.Get(-955874312), StringTable.Get(-955873305), StringTable.Get(-955864152)));
        statusOptions.Add(new NamedValue(StringTable.Get(-955864144), StringTable.Get(-955864134), StringTable.Get(-955864161)));
        statusOptions.Add(new NamedValue(StringTable.Get(-955864986), StringTable.Get(-955864984), StringTable.Get(-955865021)));
        categories.Add(new NamedValue(StringTable.Get(-955859068), StringTable.Get(-955874459)));
        categories.Add(new NamedValue(StringTable.Get(-955856763), StringTable.Get(-955867288)));
        categories.Add(new NamedValue(StringTable.Get(-955859900), StringTable.Get(-955865303)));
        categories.Add(new NamedValue(StringTable.Get(-955856756), StringTable.Get(-955856745)));
        categories.Add(new NamedValue(StringTable.Get(-955856540), StringTable.Get(-955856529)));
        categories.Add(new NamedValue(StringTable.Get(-955856517), StringTable.Get(-955856574)));
        categories.Add(new NamedValue(StringTable.Get(-955856551), StringTable.Get(-955856608)));
        // The first sort option has an empty value.
        sortOptions.Add(new NamedValue(string.Empty, StringTable.Get(-955874540)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955856577), StringTable.Get(-955856412)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955856393), StringTable.Get(-955856429)));
        sortOptions.Add(new NamedValue(StringTable.Get(-955856478), StringTable.Get(-955872069)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955872114), StringTable.Get(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955856498), StringTable.Get(-955856490)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855249), StringTable.Get(-955867141)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855242), StringTable.Get(-955869320)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855239), StringTable.Get(-955867254)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955871779), StringTable.Get(-955855296)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855271), StringTable.Get(-955871189)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855328), StringTable.Get(-955855317)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855353), StringTable.Get(-955855346)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855342), StringTable.Get(-955855131)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855117), StringTable.Get(-955855110)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855138), StringTable.Get(-955855199)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855172), StringTable.Get(-955855225)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855214), StringTable.Get(-955855003)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955854978), StringTable.Get(-955871113)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955855039), StringTable.Get(-955855032)));
    }
}
