using System.Collections.Generic;

/// <summary>
/// A favourite list shown as an album. Its items come from several sources: each keeps its
/// source's name in Website, and its details are loaded through that source.
/// </summary>
public sealed class FavoriteAlbum : SourceBase
{
    private SourceBase selectedSource;

    public FavoriteAlbum()
    {
        name = StringTable.GetString(-955874216);
        items = new List<VideoItem>();
    }

    public void AddVideo(VideoItem video)
    {
        items.Add(video);
    }

    /// <summary>
    /// Favourites have no pages: the list stays as it is.
    /// </summary>
    public override void LoadListing(string query, int page, string firstOption, string secondOption)
    {
    }

    public override void LoadDetails(VideoItem item)
    {
        SourceBase source = FindSource(item);
        if (source != null)
        {
            if (category != null)
            {
                source.category = category;
            }
            source.LoadDetails(item);
        }
    }

    public override string GetSearchUrl(string query)
    {
        return string.Empty;
    }

    /// <summary>
    /// Appends the status options of the item's own source that the album does not hold yet.
    /// </summary>
    public void AppendStatusOptions(VideoItem item)
    {
        selectedSource = FindSource(item);
        if (selectedSource == null)
        {
            return;
        }
        foreach (NamedValue option in selectedSource.statusOptions)
        {
            if (!statusOptions.Contains(option))
            {
                statusOptions.Add(option);
            }
        }
    }

    /// <summary>
    /// Removes the status options that the selected item's own source does not offer.
    /// </summary>
    public void RemoveForeignStatusOptions()
    {
        statusOptions.RemoveAll(delegate(NamedValue option)
        {
            return selectedSource == null || !selectedSource.statusOptions.Contains(option);
        });
    }

    private static SourceBase FindSource(VideoItem item)
    {
        foreach (SourceBase source in GetSources())
        {
            if (source.name == item.Website)
            {
                return source;
            }
        }
        return null;
    }
}
