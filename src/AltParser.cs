/*
 * Scrapes a listing page and per-item detail pages into VideoItem objects by scanning the fetched
 * text line by line for fixed marker strings. The constructor fills the inherited source settings:
 * URL templates, a request header, categories and the option lists. LoadListing builds a URL from
 * the chosen options, then clears and refills the shared items list. LoadDetails later fills
 * DetailText for one item from its VideoPageURL. Parsing depends on fixed line offsets after each
 * marker and on fixed positions within lines split on quotes or '>', so a change in page layout
 * shifts every extracted field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;

public sealed class AltParser : SourceBase
{
    #region 生成者及初始化
    public AltParser()
    {
        this.name = StringTable.nl(-955867720);

        this.emptyUrlTemplate = StringTable.nl(-955867768);
        this.urlTemplate = StringTable.nl(-955870641);

        this.requestHeaders.Add(StringTable.nl(-955870709));
        // Text search is switched off for this source, and GetSearchUrl likewise ignores its
        // query.
        this.usesTextSearch = false;

        this.userModeOnly = true;
        this.items = new System.Collections.Generic.List<VideoItem>();
        this.categories.Add(new NamedValue(StringTable.nl(-955870525), StringTable.nl(-955870499)));
        this.categories.Add(new NamedValue(StringTable.nl(-955870560), StringTable.nl(-955870591)));
        this.categories.Add(new NamedValue(StringTable.nl(-955870575), StringTable.nl(-955870345)));
        this.categories.Add(new NamedValue(StringTable.nl(-955870397), StringTable.nl(-955870432)));
        this.categories.Add(new NamedValue(StringTable.nl(-955870401), StringTable.nl(-955870446)));

        // The first sort entry and the first genre entry carry an empty value, while every other
        // entry pairs two table strings.
        this.sortOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955870225)));
        this.sortOptions.Add(new NamedValue(StringTable.nl(-955870210), StringTable.nl(-955870499)));
        this.sortOptions.Add(new NamedValue(StringTable.nl(-955870252), StringTable.nl(-955870289)));

        this.genreOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955874332)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955870274), StringTable.nl(-955870324)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955871135), StringTable.nl(-955871113)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955871110), StringTable.nl(-955871159)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955871195), StringTable.nl(-955871189)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955871170), StringTable.nl(-955871230)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955871204), StringTable.nl(-955867161)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955870995), StringTable.nl(-955867254)));

        this.statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955868143)));
    }
    #endregion 生成者及初始化

    #region 取影片信息Public函式
    public override void LoadDetails(VideoItem item)
    {
        string detailText = string.Empty;
        System.IO.StringReader sr = this.FetchPage(item.VideoPageURL);

        string strLine = string.Empty;
        while ((strLine = sr.ReadLine()) != null)
        {
            // Only the first marker line counts, and the wanted value is on the line after it,
            // between its first pair of double quotes: x="abc" y splits into x=, abc and y, so
            // index 1 gives abc. If no line holds the marker, DetailText is set to an empty
            // string.
            if (strLine.IndexOf(StringTable.nl(-955870984)) > -1)
            {
                strLine = sr.ReadLine();
                string[] strArray = strLine.Split('\"');
                detailText = strArray[1];

                break;
            }
        }

        sr.Close();

        item.DetailText = detailText;
    }

    public override string GetSearchUrl(string query)
    {
        return StringTable.nl(-955874312);
    }

    public override void LoadListing(string query, int page, string firstOption, string secondOption)
    {
        string url = this.BuildUrlWithArgs(query, page, firstOption, secondOption);
        System.IO.StringReader sr = this.FetchPage(url);


        this.items.Clear();

        string strLine = string.Empty;
        while ((strLine = sr.ReadLine()) != null)
        {
            VideoItem item = null;
            if (strLine.IndexOf(StringTable.nl(-955871016)) > -1)
            {
                // The link and thumbnail are on the second line after the item marker, so two
                // lines are skipped.
                for (int i = 0; i < 2; i++)
                {
                    strLine = sr.ReadLine();
                }
                
                // Splitting on double quotes puts the quoted values at odd indexes: index 1 is the
                // link, which is appended to a fixed prefix, and index 7 is the fourth quoted
                // value, used as the thumbnail. The title stays empty until the end of the block.
                string[] strArray = strLine.Split('\"');
                string strLink = StringTable.nl(-955871056) + strArray[1];
                string thumbnailUrl = strArray[7];

                item = new VideoItem(string.Empty, thumbnailUrl, strLink);
                // Lines are read until one contains the end marker. The check runs on the link
                // line first, so if that line already holds the marker, no attributes are read.
                while (strLine.IndexOf(StringTable.nl(-955870938)) == -1)
                {
                    strLine = sr.ReadLine();
                    try
                    {
                        // Each attribute value is the third '>'-separated part, trimmed. The first
                        // attribute drops only its first character, while the other two drop the
                        // first and the last, so (xyz) becomes xyz. An exception from a short or
                        // malformed line is swallowed, and that attribute is left out.
                        if (strLine.IndexOf(StringTable.nl(-955871084)) > -1)
                        {
                            strArray = strLine.Split('>');
                            string strEventDate = strArray[2].Trim();
                            strEventDate = strEventDate.Substring(1, strEventDate.Length - 1);
                            item.AddAttribute(StringTable.nl(-955872024), strEventDate);
                        }

                        if (strLine.IndexOf(StringTable.nl(-955870878)) > -1)
                        {
                            strArray = strLine.Split('>');
                            string strEventTime = strArray[2].Trim();
                            strEventTime = strEventTime.Substring(1, strEventTime.Length - 2);
                            item.AddAttribute(StringTable.nl(-955872041), strEventTime);
                        }

                        if (strLine.IndexOf(StringTable.nl(-955870855)) > -1)
                        {
                            strArray = strLine.Split('>');
                            string strSpeaker = strArray[2].Trim();
                            strSpeaker = strSpeaker.Substring(1, strSpeaker.Length - 2);
                            item.AddAttribute(StringTable.nl(-955870895), strSpeaker);
                        }
                    }
                    catch { }
                }

                strLine = sr.ReadLine();
                strLine = sr.ReadLine();
                // The title sits two lines past the end marker and runs from just after the marker
                // to four characters before the line end: with the marker at index 2 on a
                // 12-character line, 12-5-2 = 5 characters are taken from index 3.
                int iStart = strLine.IndexOf(StringTable.nl(-955870919));
                string title = strLine.Substring(iStart + 1, strLine.Length - 5 - iStart);
                title = title.Replace(StringTable.nl(-955870975), string.Empty).Replace(StringTable.nl(-955870954), string.Empty);
                item.Title = title;

                this.items.Add(item);
            }
        }
    }
    #endregion 取影片信息Public函式
}
