/*
 * Defines a listing source that scrapes fetched pages line by line. The constructor sets the
 * source's name, URL templates and text-search flag, and fills the category, sort, genre and
 * status option lists. LoadListing builds a URL from the query, page and two options, clears the
 * shared items list and adds one VideoItem per marker line, each with a thumbnail and three
 * attributes read from the lines that follow. LoadDetails later fetches one item's page and fills
 * in its detail text. The parsing depends on fixed line order and fixed quote positions in the
 * fetched HTML.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed class ReportLoader : SourceBase
{
    /// <summary>
    /// Only fixed values are set here; the option lists are filled in the order they should appear,
    /// and each entry pairs a key with a label taken from StringTable.
    /// </summary>
    public ReportLoader()
    {
        name = StringTable.nl(-955859195);
        emptyUrlTemplate = StringTable.nl(-955859189);
        urlTemplate = StringTable.nl(-955859004);
        usesTextSearch = true;

        // LoadListing clears and refills this list, so it holds only the most recent page of
        // results.
        items = new List<VideoItem>();

        categories.Add(new NamedValue(StringTable.nl(-955859068), StringTable.nl(-955874459)));
        categories.Add(new NamedValue(StringTable.nl(-955859057), StringTable.nl(-955859050)));
        categories.Add(new NamedValue(StringTable.nl(-955859869), StringTable.nl(-955859862)));
        categories.Add(new NamedValue(StringTable.nl(-955859900), StringTable.nl(-955875139)));
        categories.Add(new NamedValue(StringTable.nl(-955859889), StringTable.nl(-955859882)));

        // The first sort entry has an empty key, so picking it adds no sort value to the built
        // URL.
        sortOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955859930)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955859914), StringTable.nl(-955859964)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955859945), StringTable.nl(-955859862)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955859739), StringTable.nl(-955875139)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955874482), StringTable.nl(-955874465)));

        genreOptions.Add(new NamedValue(StringTable.nl(-955859730), StringTable.nl(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859719), StringTable.nl(-955875002)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859751), StringTable.nl(-955874981)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859783), StringTable.nl(-955859816)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859608), StringTable.nl(-955859637)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859618), StringTable.nl(-955866053)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859655), StringTable.nl(-955874828)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859688), StringTable.nl(-955859461)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859509), StringTable.nl(-955859542)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859525), StringTable.nl(-955859557)));

        genreOptions.Add(new NamedValue(StringTable.nl(-955862417), StringTable.nl(-955862450)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862436), StringTable.nl(-955862465)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862516), StringTable.nl(-955862292)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862282), StringTable.nl(-955862319)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862312), StringTable.nl(-955862341)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862385), StringTable.nl(-955862162)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862148), StringTable.nl(-955862177)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862225), StringTable.nl(-955862258)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862248), StringTable.nl(-955860149)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862021), StringTable.nl(-955873542)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862053), StringTable.nl(-955862086)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862134), StringTable.nl(-955873575)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862923), StringTable.nl(-955862956)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862950), StringTable.nl(-955862982)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955863031), StringTable.nl(-955862808)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862843), StringTable.nl(-955862876)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862869), StringTable.nl(-955862902)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862881), StringTable.nl(-955862658)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862711), StringTable.nl(-955862744)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862734), StringTable.nl(-955862755)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862551), StringTable.nl(-955873473)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862584), StringTable.nl(-955862616)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955862595), StringTable.nl(-955862627)));

        genreOptions.Add(new NamedValue(StringTable.nl(-955861395), StringTable.nl(-955861428)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955861412), StringTable.nl(-955860559)));

        statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955873305)));
    }

    /// <summary>
    /// Scans the item's page for the first line that contains the marker and stops there, so later
    /// matches are ignored.
    /// </summary>
    public override void LoadDetails(VideoItem item)
    {

        string detail = string.Empty;
        StringReader strReader = FetchPage(item.VideoPageURL);
        string temp = string.Empty;
        while ((temp = strReader.ReadLine()) != null)
        {
            if (temp.IndexOf(StringTable.nl(-955861444)) > -1)
            {
                // Splitting on single quotes and taking index 3 gives the second quoted value on
                // the line, as in a='x' b='y', where index 3 is y.
                detail = temp.Split('\'')[3].Replace(StringTable.nl(-955867061), StringTable.nl(-955867043)); ;
                break;
            }
        }
        strReader.Close();

        // Stays empty when no line matches, so callers get an empty string rather than null.
        item.DetailText = detail;
    }

    /// <summary>
    /// Ignores the query and always returns the same fixed string.
    /// </summary>
    public override string GetSearchUrl(string query)
    {
        return StringTable.nl(-955874312);
    }

    public override void LoadListing(string query, int page, string firstOption, string secondOption)//搜索
    {

        // The URL comes from the base class, which combines the query, page number and both
        // selected options.
        string url = BuildUrlWithArgs(query, page, firstOption, secondOption);

        StringReader strReader = FetchPage(url);

        items.Clear();   //清空搜索结果

        string tempStr = string.Empty;

        while ((tempStr = strReader.ReadLine()) != null)
        {
            // Each marker line starts one result, and the block of lines after it is read inside
            // this branch.
            if (tempStr.IndexOf(StringTable.nl(-955861474)) > -1)
            {

                string line1 = strReader.ReadLine();
                // The line after the marker holds the item's fields as double-quoted attribute
                // values, so their odd indexes give the values in order: 1 is the first, 5 the
                // third and 7 the fourth.
                string[] temp = line1.Split('\"');
               
                string id = temp[1];

                string desc = temp[5].Trim();

                string descUrl = temp[7];

                // The page URL is turned into a thumbnail pattern, and a placeholder in it is
                // replaced with a number below.
                string after = descUrl.Replace(StringTable.nl(-955861306), StringTable.nl(-955861303));

                VideoItem item = new VideoItem(desc, descUrl, id);

                // The loop runs once with i = 2, so each item gets exactly one thumbnail.
                for (int i = 2; i < 3; i++)
                {
                    item.GetThumbnails().Add(new Thumbnail(after.Replace(StringTable.nl(-955861296), i.ToString())));


                }
                // The item is added before its attributes are read, so it stays in the list even
                // if the parsing below throws.
                items.Add(item);

                //read prices and update prices

                string temp1;

                // Skips lines until the first marker; if the page ends first, ReadLine returns
                // null and Trim throws.
                do
                {
                    temp1 = strReader.ReadLine().Trim(); tempStr = temp1;

                } while (temp1.IndexOf(StringTable.nl(-955861288)) == -1);

                // A known fragment is removed, and the text after the last '>' is kept, so
                // "<span>12" gives "12".
                string temp2 = tempStr.Replace(StringTable.nl(-955861336), string.Empty);

                temp = temp2.Split('>');
                string priceMis = temp[temp.Length - 1];

                item.AddAttribute(StringTable.nl(-955872024), priceMis);

                // The line just after the first marker is stored as the second attribute with only
                // its whitespace trimmed.
                string priceMax = strReader.ReadLine().Trim();

                item.AddAttribute(StringTable.nl(-955872002), priceMax);

                string temp3;

                do
                {
                    temp3 = strReader.ReadLine().Trim(); tempStr = temp3;

                } while (temp3.IndexOf(StringTable.nl(-955861313)) == -1);

                string temp4 = tempStr.Replace(StringTable.nl(-955861362), string.Empty);
 
                temp = temp4.Split('>');

                string priceAve = temp[temp.Length - 1];

                // The parsed value is divided by 5, so "4.5" becomes 0.9. decimal.Parse uses the
                // current culture and throws on text that is not a number.
                decimal rating = decimal.Parse(priceAve) / 5;

                item.AddAttribute(StringTable.nl(-955872069), rating.ToString());
            }
        }


    }
}
