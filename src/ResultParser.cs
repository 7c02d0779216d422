/*
 * Scrapes a fetched listing page line by line into VideoItem entries. A line carrying all three
 * markers supplies the id and title, and the tenth line after it supplies an audio path from which
 * one play URL and three thumbnail URLs are built. LoadListing clears items before filling them,
 * so each call replaces the previous results. The constructor fills the genre options, and
 * LoadDetails is handed off to the separate source held in detailSource.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

public sealed class ResultParser : SourceBase {
    private AlternateSource detailSource = new AlternateSource();
    public ResultParser() {
        name = "www.rockstargames.com";
        emptyUrlTemplate = "gta://-1/";
        urlTemplate = "GTA.png";
        items = new List<VideoItem>();
        genreOptions.Add(new NamedValue(string.Empty, "Bookmark"));
        genreOptions.Add(new NamedValue("gta://-1/", "Video"));
        genreOptions.Add(new NamedValue("gta://-2/", "Gallery"));
        genreOptions.Add(new NamedValue("gta://-3/", "Character"));
        genreOptions.Add(new NamedValue("gta://-4/", "Soundtrack"));
        genreOptions.Add(new NamedValue("gta://-5/", "Game Data"));
        genreOptions.Add(new NamedValue("gta://-6/", "Bibliography"));
        genreOptions.Add(new NamedValue("gta://-7/", "Links"));
        genreOptions.Add(new NamedValue("gta://-8/", "Credits"));
    }
    public override void LoadDetails(VideoItem item) {
        detailSource.LoadDetails(item);
    }
    public override string GetSearchUrl(string query) {
        return "gta://-4/";
    }
    public override void LoadListing(string query, int page, string genre, string sort) {
        string s = this.BuildUrlWithArgs(query, page, genre, sort);
        StringReader sr = this.FetchPage(s);
        items.Clear();
        string line = string.Empty;
        while ((line = sr.ReadLine()) != null) {
            // A line counts as an entry only if it contains all three markers, and every other
            // line is skipped.
            if (line.IndexOf(@"gtaPlAudio") > -1 && line.IndexOf(@"Local") > -1 && line.IndexOf(@"SOUND") > -1) {
                // Splitting on double quotes makes parts[1] the first quoted value, which becomes
                // the id. A line with fewer than five parts throws IndexOutOfRangeException.
                string[] parts = line.Split('"');
                string id = @"gta://" + parts[1];
                string title = parts[4].Replace("SOUND", string.Empty).Replace(@".MP3", string.Empty);
                // After ten reads, line holds the tenth line after the marker. If the reader ends
                // first, line is null and the split below throws.
                for (int i = 0; i < 10; i++) {
                    line = sr.ReadLine();
                }
                parts = line.Split('"');
                string audioUrl = parts[3].Replace(@"../SFX/", @"http://www.gtaforums.com/FO3_Radio/");
                // The placeholder in the path becomes 01 for the play URL, while the loop below
                // substitutes 1, 2 and 3 for the thumbnails. For example, a path ending SOUND.png
                // yields 01.png to play and 1.png, 2.png and 3.png as thumbnails.
                VideoItem item = new VideoItem(title, audioUrl.Replace(@"SOUND", @"01"), id);
                for (int i = 1; i < 4; i++) {
                    item.GetThumbnails().Add(new Thumbnail(audioUrl.Replace(@"SOUND", i.ToString())));
                }
                items.Add(item);
            }
        }
    }
}
