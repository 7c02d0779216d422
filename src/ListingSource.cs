/*
 * Scrapes a second site with the same line-oriented approach, but it requests results by item
 * offset rather than by page number. The page URL, thumbnail and title are all read from fixed
 * quote positions on one line, and two attributes come from the lines after it. LoadDetails
 * follows a link from the item page to a second page and cuts the detail text between two markers
 * using TextHelper.ExtractBetween. sortOptions and categories are the same list object, so adding
 * to either one changes both.
 */
using System;
using System.IO;
using System.Collections.Generic;

public sealed class ListingSource : SourceBase
{
    public ListingSource()
    {
        name = StringTable.Get(-955874428);
        emptyUrlTemplate = StringTable.Get(-955874411);
        urlTemplate = StringTable.Get(-955875249);
        usesTextSearch = true;
        items = new List<VideoItem>();

        categories.Add(new NamedValue(StringTable.Get(-955875313), StringTable.Get(-955874459)));
        categories.Add(new NamedValue(StringTable.Get(-955875300), StringTable.Get(-955875083)));
        categories.Add(new NamedValue(StringTable.Get(-955875129), StringTable.Get(-955875117)));
        categories.Add(new NamedValue(StringTable.Get(-955875167), StringTable.Get(-955875139)));
        categories.Add(new NamedValue(StringTable.Get(-955875187), StringTable.Get(-955874972)));
        // This assigns the same list instance, not a copy, and the list created for sortOptions in
        // the field initializer is dropped.
        sortOptions = categories;

        // The first genre entry has an empty value, and twenty-one named entries follow it.
        genreOptions.Add(new NamedValue(string.Empty, StringTable.Get(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874957), StringTable.Get(-955875002)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874988), StringTable.Get(-955874981)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955875028), StringTable.Get(-955875021)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955875058), StringTable.Get(-955875043)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874847), StringTable.Get(-955874828)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874818), StringTable.Get(-955874867)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874862), StringTable.Get(-955874912)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874896), StringTable.Get(-955874937)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955874926), StringTable.Get(-955873695)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873666), StringTable.Get(-955873716)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873710), StringTable.Get(-955873760)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873732), StringTable.Get(-955873790)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873770), StringTable.Get(-955873564)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873548), StringTable.Get(-955873542)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873589), StringTable.Get(-955873575)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873621), StringTable.Get(-955873607)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873650), StringTable.Get(-955873636)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873432), StringTable.Get(-955873410)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873451), StringTable.Get(-955873445)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873495), StringTable.Get(-955873473)));
        genreOptions.Add(new NamedValue(StringTable.Get(-955873524), StringTable.Get(-955873518)));

        // The entry's first argument is the same StringTable entry that GetSearchUrl returns.
        statusOptions.Add(new NamedValue(StringTable.Get(-955874312), StringTable.Get(-955873305)));
    }

    public override void LoadDetails(VideoItem item)
    {
        string detailText = string.Empty;
        StringReader strResponse = FetchPage(item.VideoPageURL);
        string sLine = string.Empty;

        while ((sLine = strResponse.ReadLine()) != null)
        {
            // The lookup has two stages. On the item page, the marker line carries the detail page
            // URL at index 3 after splitting on '"'. The first reader is closed before that second
            // page is fetched.
            if (sLine.IndexOf(StringTable.Get(-955873288)) > -1)
            {
                string detailUrl = sLine.Split('"')[3];
                strResponse.Close();

                strResponse = FetchPage(detailUrl);
                string nextLine;
                // Reading moves forward until a line contains the start marker or the page ends.
                // If the page ends first, sLine is null and DetailText stays empty.
                do
                {
                    nextLine = strResponse.ReadLine();
                    sLine = nextLine;
                } while (nextLine != null && nextLine.IndexOf(StringTable.Get(-955873319)) == -1);

                if (sLine != null)
                {
                    detailText = TextHelper.ExtractBetween(sLine, StringTable.Get(-955873319), StringTable.Get(-955873364));
                }
                // The loop stops after the first marker line, whether or not the detail page
                // produced any text.
                break;
            }
        }

        // This closes whichever reader is current: the item page when no marker was found,
        // otherwise the detail page.
        strResponse.Close();
        item.DetailText = detailText;
    }

    public override string GetSearchUrl(string query)
    {
        return StringTable.Get(-955874312);
    }

    public override void LoadListing(string query, int page, string firstOption, string secondOption)
    {
        // The 1-based page becomes an offset of 32 items per page, so page 1 gives 0 and page 3
        // gives 64.
        string url = BuildUrlWithArgs(query, (page - 1) * 32, firstOption, secondOption);
        StringReader strResponse = FetchPage(url);

        items.Clear();
        string sLine = string.Empty;
        while ((sLine = strResponse.ReadLine()) != null)
        {
            if (sLine.IndexOf(StringTable.Get(-955873358)) > -1)
            {
                // Each result fits on one line. After splitting on '"', indexes 13, 9 and 15 are
                // the 7th, 5th and 8th quoted values: the page URL, the thumbnail URL and the
                // title.
                string[] splittedLine = sLine.Split('"');
                string pageUrl = splittedLine[13];
                string thumbnailUrl = splittedLine[9];
                string title = splittedLine[15];

                VideoItem tempItem = new VideoItem(title, thumbnailUrl, pageUrl);
                // The item is added before its attributes are set. The list holds the same object,
                // so the later AddAttribute calls are visible through items.
                items.Add(tempItem);

                // The first attribute comes from the third line after the result line and the
                // second from the fourth. Both keys are the ones MainForm4.ShowItem shows in
                // lblWeb and lblLabel.
                sLine = strResponse.ReadLine();
                sLine = strResponse.ReadLine();
                sLine = strResponse.ReadLine();
                string firstValue = TextHelper.ExtractBetween(sLine, StringTable.Get(-955873389), StringTable.Get(-955874203));
                tempItem.AddAttribute(StringTable.Get(-955872024), firstValue);

                sLine = strResponse.ReadLine();
                string secondValue = TextHelper.ExtractBetween(sLine, StringTable.Get(-955874194), StringTable.Get(-955874235));
                tempItem.AddAttribute(StringTable.Get(-955872002), secondValue);
            }
        }
    }
}
