/*
 * Computes salted SHA-1 digests of files and strings, and turns a video site's list and detail
 * pages into VideoItem objects. HashHelper appends the same salt bytes to either a file's contents
 * or a string's UTF-8 bytes and returns the digest as Base64. SiteScraper fills the option lists
 * inherited from SourceBase in its constructor. LoadListing then rebuilds items from one list
 * page, and LoadDetails later fills a single item's DetailText from that item's own page. Both
 * scraping methods work by matching fixed markup on a line and splitting it on quote characters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Holds only static members; the private constructor keeps it from being instantiated.
/// </summary>
public sealed class HashHelper
{
    private HashHelper()
    {
    }

    /// <summary>
    /// Salt appended after the data in both hash methods, so HashFile and HashText agree for
    /// identical bytes; changing it changes every digest these methods return.
    /// </summary>
    private static String encryptKey = "YOUR_HASH_SALT";

    /// <summary>
    /// Reads the whole file into memory, appends the salt bytes, hashes the combined buffer with
    /// SHA-1 and returns the 20-byte digest as a 28-character Base64 string; an empty file hashes
    /// the salt alone.
    /// </summary>
    public static String HashFile(String strFileName)
    {
        FileStream fin = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
        byte[] bin = new byte[fin.Length];
        fin.Read(bin, 0, (int)fin.Length);
        fin.Close();
        byte[] balt = System.Text.Encoding.UTF8.GetBytes(encryptKey);
        byte[] bcombined = new byte[bin.Length + balt.Length];
        System.Buffer.BlockCopy(bin, 0, bcombined, 0, bin.Length);
        System.Buffer.BlockCopy(balt, 0, bcombined, bin.Length, balt.Length);
        byte[] bhash = SHA1.Create().ComputeHash(bcombined);
        return Convert.ToBase64String(bhash);
    }

    /// <summary>
    /// Same scheme as HashFile over the UTF-8 bytes of strBase, so a string and a file holding
    /// exactly those bytes give the same digest; a null strBase makes GetBytes throw.
    /// </summary>
    public static string HashText(string strBase)
    {
        byte[] bin = System.Text.Encoding.UTF8.GetBytes(strBase);
        byte[] balt = System.Text.Encoding.UTF8.GetBytes(encryptKey);
        byte[] bcombined = new byte[bin.Length + balt.Length];

        System.Buffer.BlockCopy(bin, 0, bcombined, 0, bin.Length);
        System.Buffer.BlockCopy(balt, 0, bcombined, bin.Length, balt.Length);

        byte[] bhash = SHA1.Create().ComputeHash(bcombined);
        return Convert.ToBase64String(bhash);
    }
}

//reads the video list pages and the video detail pages of the website
public sealed class SiteScraper : SourceBase
{
    /// <summary>
    /// Sets the inherited name, URL templates and text-search flag, then fills the option lists
    /// with id/value pairs from StringTable: six categories, six sort options (the first with an
    /// empty id), then the genre options.
    /// </summary>
    public SiteScraper()
        : base()
    {
        name = StringTable.nl(-955865416);
        emptyUrlTemplate = StringTable.nl(-955865463);
        urlTemplate = StringTable.nl(-955865237);
        usesTextSearch = true;
        // Starts empty; LoadListing clears and refills it on each call.
        items = new List<VideoItem>();

        categories.Add(new NamedValue(StringTable.nl(-955865305), StringTable.nl(-955874459)));
        categories.Add(new NamedValue(StringTable.nl(-955874438), StringTable.nl(-955867288)));
        categories.Add(new NamedValue(StringTable.nl(-955874441), StringTable.nl(-955865303)));
        categories.Add(new NamedValue(StringTable.nl(-955874516), StringTable.nl(-955874512)));
        categories.Add(new NamedValue(StringTable.nl(-955865287), StringTable.nl(-955865332)));
        categories.Add(new NamedValue(StringTable.nl(-955865325), StringTable.nl(-955865118)));

        sortOptions.Add(new NamedValue(String.Empty, StringTable.nl(-955874540)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955865091), StringTable.nl(-955874459)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955865151), StringTable.nl(-955865303)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955865131), StringTable.nl(-955865127)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955865176), StringTable.nl(-955874512)));
        sortOptions.Add(new NamedValue(StringTable.nl(-955865156), StringTable.nl(-955865332)));

        genreOptions.Add(new NamedValue(StringTable.nl(-955865216), StringTable.nl(-955874332)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865196), StringTable.nl(-955875002)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955866005), StringTable.nl(-955874981)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955866035), StringTable.nl(-955875043)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955866074), StringTable.nl(-955866053)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955866097), StringTable.nl(-955874828)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865882), StringTable.nl(-955865864)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865907), StringTable.nl(-955865946)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865942), StringTable.nl(-955865969)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865755), StringTable.nl(-955865736)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865778), StringTable.nl(-955865812)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865795), StringTable.nl(-955865838)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865630), StringTable.nl(-955865657)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865653), StringTable.nl(-955865687)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955865666), StringTable.nl(-955865710)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860372), StringTable.nl(-955860403)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860387), StringTable.nl(-955860429)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860480), StringTable.nl(-955860249)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860235), StringTable.nl(-955860277)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860264), StringTable.nl(-955860291)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860351), StringTable.nl(-955860122)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860106), StringTable.nl(-955860149)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860133), StringTable.nl(-955860164)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860224), StringTable.nl(-955859994)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859977), StringTable.nl(-955873542)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860011), StringTable.nl(-955860055)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860037), StringTable.nl(-955873607)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860071), StringTable.nl(-955860880)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860870), StringTable.nl(-955860956)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860943), StringTable.nl(-955860972)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860966), StringTable.nl(-955860743)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860785), StringTable.nl(-955860820)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860804), StringTable.nl(-955860848)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860628), StringTable.nl(-955860666)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860649), StringTable.nl(-955860683)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860678), StringTable.nl(-955860711)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860497), StringTable.nl(-955860532)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860516), StringTable.nl(-955860559)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955860603), StringTable.nl(-955860577)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859360), StringTable.nl(-955859386)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859369), StringTable.nl(-955859414)));
        genreOptions.Add(new NamedValue(StringTable.nl(-955859400), StringTable.nl(-955859425)));
    }

    /// <summary>
    /// Scans the detail page line by line for the download anchor and stores the combined result in
    /// DetailText; if the anchor never appears, DetailText is set to an empty string.
    /// </summary>
    public override void LoadDetails(VideoItem video)
    {
        String videoText = String.Empty;
        StringReader sr = this.FetchPage(video.VideoPageURL);
        string strLine = string.Empty;
        while ((strLine = sr.ReadLine()) != null)
        {
            if (strLine.IndexOf(@" <a class=""b-video-dl"" href=""") > -1)
            {
                // Index 3 of a split on single quotes is the text between the third and fourth
                // single quote on the matching line; it becomes the part after the '|' in the
                // result.
                String[] strArray = strLine.Split('\'');
                videoText = strArray[3];
                // The second value comes from the sixth line after the anchor line, so the page
                // must have at least six more lines there, or strLine is null when it is split.
                for (int i = 0; i < 6; i++)
                {
                    strLine = sr.ReadLine();
                }
                String strLine2 = strLine;
                strArray = strLine2.Split('\'');
                // Result has the form prefix + second value + ".webm" + "|" + first value, with
                // '|' separating the two parts.
                videoText = @"http://wows-europe.warships.gamecloud.com" + strArray[3] + @".webm" + @"|" + videoText;
                // Only the first matching anchor on the page is used.
                break;
            }
        }
        sr.Close();
        video.DetailText = videoText;
    }

    public override string GetSearchUrl(string searchText)
    {
        return StringTable.nl(-955874312);
    }

    /// <summary>
    /// Fetches one list page and replaces items with one VideoItem per thumbnail anchor line found
    /// on it.
    /// </summary>
    public override void LoadListing(string query, int page, string category, string sort)
    {
        String requestUrl = this.BuildUrlWithArgs(query, page, category, sort);
        StringReader sr = this.FetchPage(requestUrl);
        // Cleared only after FetchPage returns, so a failing fetch leaves the previous listing in
        // place.
        items.Clear();
        string strLine = string.Empty;
        while ((strLine = sr.ReadLine()) != null)
        {
            if (strLine.IndexOf(@" <a class=""b-video-thumb"" href=""") > -1)
            {
                // Splitting on double quotes puts the href value at index 3, e.g.
                // /en/videoLog/stats/?replayId=36; index 13 is read from further along the same
                // line, so the line must hold at least thirteen double quotes.
                String[] strArray = strLine.Split('"');  // <a class="b-video-thumb" href="/en/videoLog/stats/?replayId=36">
                String title = @"Replay " + strArray[3];
                String url = strArray[13];
                strArray = strArray[3].Split('/');       // /en/videoLog/stats/?replayId=36
                // The last path segment of the href, e.g. ?replayId=36, has its prefix and any
                // slash removed, leaving 36 as the id.
                String id = strArray[strArray.Length - 1].Replace(@"?replayId=", String.Empty).Replace(@"/", String.Empty);
                items.Add(new VideoItem(id, url, title));
            }
        }
    }
}
