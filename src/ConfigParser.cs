/*
 * Parses a listing page whose item entries may span several lines into VideoItem objects with
 * attributes, and fills an item's detail text from a second page. LoadListing clears and refills
 * the shared items list, adding each item before reading its attributes. LoadDetails fetches a
 * fixed prefix plus the item's VideoPageURL, which LoadListing itself built with another prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;

public sealed class ConfigParser : SourceBase
{
    #region 生成者及初始化
    public ConfigParser()
    {
        this.name = StringTable.nl(-955870746);

        this.emptyUrlTemplate = StringTable.nl(-955870729);
        this.urlTemplate = StringTable.nl(-955870809);

        this.requestHeaders.Add(StringTable.nl(-955869593));


        this.items = new System.Collections.Generic.List<VideoItem>();

        this.genreOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955869603)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869654), StringTable.nl(-955869691)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869682), StringTable.nl(-955869671)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869470), StringTable.nl(-955869443)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869498), StringTable.nl(-955869474)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869528), StringTable.nl(-955869561)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869548), StringTable.nl(-955874912)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869342), StringTable.nl(-955869320)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869368), StringTable.nl(-955869394)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869439), StringTable.nl(-955867254)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955869413), StringTable.nl(-955869206)));

        this.statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955873305)));
    }
    #endregion 生成者及初始化

    #region 取影片信息Public函式
    public override void LoadDetails(VideoItem item)
    {
        string detailText = string.Empty;
        System.IO.StringReader sr = this.FetchPage(StringTable.nl(-955869185) + item.VideoPageURL);

        string strLine = string.Empty;
        while ((strLine = sr.ReadLine()) != null)
        {
            // Only the first line containing the marker is used. Of its parts split on double
            // quotes, the last one that contains the marker wins, because each match overwrites
            // detailText. If no line matches, DetailText becomes empty.
            if (strLine.IndexOf(StringTable.nl(-955869220)) > -1)
            {
                string[] strArray = strLine.Split('\"');
                foreach (string str in strArray)
                {
                    if (str.IndexOf(StringTable.nl(-955869220)) > -1)
                    {
                        detailText = str;
                    }
                }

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
            if (strLine.IndexOf(StringTable.nl(-955869259)) > -1)
            {
                string strFine = strLine;
                // Lines are joined with a fixed separator string until one holds the end marker,
                // so an entry split over several lines is parsed as one. If the first line already
                // holds the marker, nothing more is read.
                while (strLine.IndexOf(StringTable.nl(-955869298)) == -1)
                {
                    strLine = sr.ReadLine();
                    strFine = strFine + StringTable.nl(-955874372) + strLine;
                }

                // In the joined text, quote-split indexes 1, 5 and 7 are the first, third and
                // fourth quoted values: the page path, the title and the thumbnail.
                string[] strArray  = strFine.Split('\"');
                string pageUrl = StringTable.nl(-955869293) + strArray[1];
                string title = strArray[5];
                string thumbnailUrl = strArray[7];
                VideoItem item = new VideoItem(title, thumbnailUrl, pageUrl);
                // The item is added before its attributes are parsed, so a failure below still
                // keeps it, with whatever attributes were added so far.
                this.items.Add(item);


                while(strLine.IndexOf(StringTable.nl(-955870096)) == -1)
                {
                    strLine = sr.ReadLine();
                }

                try
                {
                    strArray = strLine.Split('|');
                    // The first '|' part yields up to two values. One is the text between the two
                    // markers, taken only when both are found: a start of 3 and an end of 8 give
                    // the four characters at indexes 4 to 7. The other is the last '>' part after
                    // the end marker is removed.
                    int iEditorStart = strArray[0].IndexOf(StringTable.nl(-955870141));
                    int iEditorEnd = strArray[0].IndexOf(StringTable.nl(-955873964));
                    if (iEditorStart != -1 && iEditorEnd != -1)
                    {
                        string strEditor = strArray[0].Substring(iEditorStart + 1, iEditorEnd - iEditorStart - 1);
                        item.AddAttribute(StringTable.nl(-955872024), strEditor);
                    }

                    string[] strTitleArray = strArray[0].Replace(StringTable.nl(-955869298), string.Empty).Split('>');
                    string strTitle = strTitleArray[strTitleArray.Length - 1];
                    item.AddAttribute(StringTable.nl(-955872062), strTitle.Trim());

                    // This needs a second '|' part; with fewer parts, the exception is swallowed
                    // and the remaining attributes are skipped.
                    string[] strModifyArray = strArray[1].Replace(StringTable.nl(-955869298), string.Empty).Split('>');
                    string strModify = strModifyArray[strModifyArray.Length - 1];
                    item.AddAttribute(StringTable.nl(-955872041), strModify.Trim());

                    strLine = sr.ReadLine();
                    string[] strContentArray = strLine.Split('|');
                    string strContent = strContentArray[strContentArray.Length - 1].Replace(StringTable.nl(-955870133), string.Empty).Replace(StringTable.nl(-955867690), string.Empty);
                    item.AddAttribute(StringTable.nl(-955872002), strContent.Trim());

                    // The description starts on the line after the content line and keeps joining
                    // lines until one ends with the terminator, which is then removed from the
                    // whole text.
                    string description = strLine = sr.ReadLine();
                    while (!strLine.EndsWith(StringTable.nl(-955874235)))
                    {
                        description = description + StringTable.nl(-955874372) + (strLine = sr.ReadLine());
                    }
                    description = description.Replace(StringTable.nl(-955874235), string.Empty);
                    item.AddAttribute(StringTable.nl(-955871549), description.Trim());
                }
                catch { }
            }
        }

        sr.Close();
    }
    #endregion 取影片信息Public函式
}
