/*
 * Lists items from a page whose entries all sit on one line, and hands detail loading to a
 * ChannelPlaylistLoader. LoadListing rebuilds the shared items list from the first matching line,
 * while LoadDetails and GetSearchUrl both work from the currently selected category.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;

public sealed class CompositeParser : SourceBase
{
    #region 共用類別
    #region 變數
    /// <summary>
    /// One instance is kept for the parser's lifetime, and it receives this parser's category on
    /// each LoadDetails call.
    /// </summary>
    private ChannelPlaylistLoader detailSource = new ChannelPlaylistLoader();
    #endregion 變數
    #endregion 共用類別

    #region 生成者及初始化
    public CompositeParser()
    {
        this.name = StringTable.nl(-955864212);

        this.emptyUrlTemplate = StringTable.nl(-955864195);
        this.urlTemplate = StringTable.nl(-955864277);

        this.usesTextSearch = true;
        this.items = new System.Collections.Generic.List<VideoItem>();

        this.genreOptions.Add(new NamedValue(string.Empty, StringTable.nl(-955874332)));
        this.genreOptions.Add(new NamedValue(StringTable.nl(-955864078), StringTable.nl(-955864100)));

        this.statusOptions.Add(new NamedValue(StringTable.nl(-955874312), StringTable.nl(-955873305), StringTable.nl(-955864152)));
        this.statusOptions.Add(new NamedValue(StringTable.nl(-955864144), StringTable.nl(-955864134), StringTable.nl(-955864161)));
        this.statusOptions.Add(new NamedValue(StringTable.nl(-955864986), StringTable.nl(-955864984), StringTable.nl(-955865021)));
    }
    #endregion 生成者及初始化

    #region 取影片信息Public函式
    public override void LoadDetails(VideoItem item)
    {
        // The category is copied before every call, so the helper always parses with the category
        // selected at that moment.
        this.detailSource.category = this.category;
        this.detailSource.LoadDetails(item);
    }

    public override string GetSearchUrl(string query)
    {
        return this.category.Id;
    }

    public override void LoadListing(string query, int page, string firstOption, string secondOption)
    {
        string url = string.Empty;

        query = query.Trim().ToLower();
        url = this.BuildUrlWithArgs(query, page, firstOption, secondOption);
        // A non-empty secondOption replaces the built URL entirely, so query, page and firstOption
        // then have no effect on what is fetched.
        if (secondOption != string.Empty)
        {
            url = secondOption;
        }
        System.IO.StringReader sr = this.FetchPage(url);

        this.items.Clear();

        string strLine = string.Empty;
        while ((strLine = sr.ReadLine()) != null)
        {
            // Only the first line holding the marker is parsed, because the loop breaks afterward.
            // The marker is replaced, the line is split on '^', and index 0, the text before the
            // first separator, is skipped.
            if (strLine.IndexOf(StringTable.nl(-955865053)) > -1)
            {
                string strNewLine = strLine.Replace(StringTable.nl(-955865053), StringTable.nl(-955865025));
                string[] strArray = strNewLine.Split('^');
                for (int iI = 1; iI < strArray.Length; iI++)
                {
                    if (strArray[iI].IndexOf(StringTable.nl(-955865081)) != -1)
                    {
                        // The id is the text before the first marker in the segment: with the
                        // marker at index 3, the id is the first three characters. It builds the
                        // page URL and three thumbnail URLs that share one prefix and differ only
                        // in their suffix.
                        int iStartIndex = strArray[iI].IndexOf(StringTable.nl(-955870919));
                        string itemId = strArray[iI].Substring(0, iStartIndex);
                        string title = TextHelper.ExtractBetween(strArray[iI], StringTable.nl(-955865069), StringTable.nl(-955874203));
                        VideoItem item = new VideoItem();
                        item.VideoPageURL = StringTable.nl(-955864862) + itemId;
                        item.Title = title;
                        item.Thumbnails.Add(new Thumbnail(StringTable.nl(-955864888) + itemId + StringTable.nl(-955864917)));
                        item.Thumbnails.Add(new Thumbnail(StringTable.nl(-955864888) + itemId + StringTable.nl(-955864898)));
                        item.Thumbnails.Add(new Thumbnail(StringTable.nl(-955864888) + itemId + StringTable.nl(-955864947)));
                        this.items.Add(item);
                    }
                }

                break;
            }
        }
    }
    #endregion 取影片信息Public函式
}
