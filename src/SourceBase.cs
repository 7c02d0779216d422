/*
 * Base class for all site sources. Each subclass supplies URL templates, option lists and the
 * three abstract methods, while the base builds request URLs, downloads pages into a StringReader
 * and keeps a shared registry of sources. GetSources builds that registry once, adds one extra
 * source when a certain file exists under the Programs folder, and sets each source's disabled
 * flag from AppSettings. LoadListing fills the public items list, and callers read it afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Drawing;
using System.Collections.Generic;

public abstract class SourceBase
{
    /// <summary>
    /// The registry is built on demand and built again from scratch on the next GetSources call
    /// after ClearSources sets it to null.
    /// </summary>
    private static List<SourceBase> sources;

    public List<VideoItem> items;
    public string name;
    public string urlTemplate;
    public string emptyUrlTemplate;
    public bool disabled;
    public bool flag;
    public bool usesTextSearch;
    public bool userModeOnly;
    public bool editDisabled;
    public NamedValue category;
    public Bitmap icon;

    public List<NamedValue> categories = new List<NamedValue>();
    public List<NamedValue> sortOptions = new List<NamedValue>();
    public List<NamedValue> genreOptions = new List<NamedValue>();
    public List<NamedValue> statusOptions = new List<NamedValue>();
    public List<string> requestHeaders = new List<string>();
    public string postUrl = string.Empty;
    public string defaultPath = string.Empty;
    public string userAgent = string.Empty;
    public string expectedHash = string.Empty;

    protected SourceBase()
    {
    }

    public abstract void LoadListing(string query, int page, string firstOption, string secondOption);

    public abstract void LoadDetails(VideoItem item);

    public abstract string GetSearchUrl(string query);

    public static List<SourceBase> GetSources()
    {
        if (sources == null)
        {
            sources = new List<SourceBase>();
            sources.Add(new ChannelPlaylistLoader());
            sources.Add(new DetailParser());
            sources.Add(new ItemListProvider());
            sources.Add(new ConfigParser());
            sources.Add(new AltParser());
            sources.Add(new CompositeParser());
            sources.Add(new AlternateSource());
            sources.Add(new SeriesScraper());
            sources.Add(new ListingSource());
            sources.Add(new ListingParser());
            sources.Add(new MovieScraper());
            sources.Add(new ReportLoader());
            sources.Add(new ResultParser());
            sources.Add(new ShowScraper());
            sources.Add(new SiteScraper());

            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Programs) + StringTable.Get(-955871746)))
            {
                sources.Add(new FolderEntryProvider());
            }

            foreach (SourceBase source in sources)
            {
                // The settings key is the source's name plus a suffix, because ToString returns
                // name. A source is disabled only when the stored value equals one specific
                // string; any other value leaves it enabled.
                source.disabled = AppSettings.GetInstance().GetValue(source.ToString() + StringTable.Get(-955871799)) == StringTable.Get(-955871779);
            }
        }
        return sources;
    }

    public static void ResetAll()
    {
        foreach (SourceBase source in GetSources())
        {
            // ResetItems gives each source a new list rather than clearing the old one, so code
            // still holding the old list keeps its contents.
            source.ResetItems();
        }
    }

    public void ResetItems()
    {
        items = new List<VideoItem>();
    }

    public static void ClearSources()
    {
        sources = null;
    }

    public static List<SourceBase> GetEnabledSources()
    {
        List<SourceBase> allSources = GetSources();
        List<SourceBase> result = new List<SourceBase>();
        foreach (SourceBase source in allSources)
        {
            if (!source.disabled)
            {
                result.Add(source);
            }
        }
        return result;
    }

    /// <summary>
    /// The query is trimmed first, so leading spaces cannot hide the prefix. A query starting with
    /// the prefix has every occurrence of it removed and uses defaultPath when that is set. An
    /// empty query uses emptyUrlTemplate, and any other query uses urlTemplate. The page and query
    /// placeholders are filled in last.
    /// </summary>
    public string BuildUrl(string query, int page)
    {
        string url = urlTemplate;
        query = query.Trim();

        if (query.StartsWith(StringTable.Get(-955871909)))
        {
            query = query.Replace(StringTable.Get(-955871909), string.Empty);
            if (defaultPath != string.Empty)
            {
                url = defaultPath;
            }
        }
        else if (query == string.Empty)
        {
            url = emptyUrlTemplate;
        }

        url = url.Replace(StringTable.Get(-955871835), page.ToString()).Replace(StringTable.Get(-955871828), query);
        return url;
    }

    public string BuildUrlWithArgs(string query, int page, string firstOption, string secondOption)
    {
        // The page placeholder is replaced once more after the option placeholders, so one that
        // arrives inside an option value is filled in as well.
        string url = BuildUrl(query, page)
            .Replace(StringTable.Get(-955871817), secondOption)
            .Replace(StringTable.Get(-955871810), firstOption)
            .Replace(StringTable.Get(-955871835), page.ToString());
        return url;
    }

    public override string ToString()
    {
        return name;
    }

    public StringReader FetchPage(string url)
    {
        WebResponse response = null;
        Stream responseStream = null;
        string content = string.Empty;

        try
        {
            // The URL is unescaped before parsing, so percent-encoded characters in it are decoded
            // once.
            WebRequest request = WebRequest.Create(new Uri(Uri.UnescapeDataString(url)));
            if (requestHeaders.Count > 0)
            {
                foreach (string header in requestHeaders)
                {
                    // Every header string is added under the same header name.
                    request.Headers.Add(StringTable.Get(-955871871), header);
                }
            }

            response = request.GetResponse();
            responseStream = response.GetResponseStream();

            StreamReader reader = new StreamReader(responseStream);
            string line;
            // Each line is appended with a StringTable separator after it, and the result is
            // wrapped in a StringReader for the callers to scan line by line.
            while ((line = reader.ReadLine()) != null)
            {
                content = content + line + StringTable.Get(-955871852);
            }
            reader.Close();
        }
        catch (Exception)
        {
        }
        finally
        {
            if (response != null)
            {
                response.Close();
            }
            if (responseStream != null)
            {
                responseStream.Close();
            }
        }

        return new StringReader(content);
    }

    public void LoadRequest(PageState state)
    {
        LoadListing(state.Query, state.Page, state.FirstOption, state.SecondOption);
    }

    public bool IsHashValid()
    {
        // Compares the hash of the source's name, from HashHelper.HashText, with expectedHash.
        return HashHelper.HashText(name) == expectedHash;
    }
}
