/*
 * Lists entries read from local database files. The constructor reads the first line of a text
 * file in the Programs folder and takes the text between its first two double quotes as a path,
 * dropping a trailing "\Sqlite.sqlite". It then registers each "d_"-prefixed .sqlite file under
 * that path's Databases folder as a genre option. LoadListing rereads the selected files line by
 * line and turns lines containing d_name into items.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

public sealed class FolderEntryProvider : SourceBase
{
    private string dataBasePath = string.Empty;
    
    public FolderEntryProvider()
    {
        name = "Braille Viewer";
        userModeOnly = false;
        items = new List<VideoItem>();
        statusOptions.Add(new NamedValue("d:d_servicetyp", "All"));
        // Pfad abfragen
        string sqliteQueryPath = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\SQLiteBrowserQuery.txt";
        StreamReader srq = new StreamReader(sqliteQueryPath, System.Text.Encoding.UTF8);
        // Element 1 of the split is the text between the first and second quote. For example, open
        // "C:\data\Sqlite.sqlite" yields C:\data.
        dataBasePath = srq.ReadLine().Split('"')[1].Replace(@"\Sqlite.sqlite", string.Empty);
        srq.Close();
        // Die Datenbanken einlesen
        string dirName = dataBasePath + @"\Databases\";
        DirectoryInfo dir = new DirectoryInfo(dirName);
        foreach (FileInfo file in dir.GetFiles("*.sqlite"))
        {
            if (file.Name.StartsWith("d_"))
            {
                // The Id keeps the full file name, which LoadListing opens later. The label drops
                // the prefix and extension: "d_menu.sqlite" gets the label "menu".
                genreOptions.Add(new NamedValue(file.Name, file.Name.Substring(2).Replace(".sqlite", string.Empty)));
            }
        }
    }

    public override void LoadDetails(VideoItem item)
    {
        item.DetailText = item.VideoPageURL;
    }

    public override string GetSearchUrl(string serviceFolder)
    {
        // Ignores serviceFolder and returns the current category's Id.
        return category.Id;
    }

    #region Implementierung von SourceBase

    public override void LoadListing(string serviceFolder, int page, string servicename, string linename)
    {
        // Clearing first makes each call replace the previous listing instead of appending to it.
        items.Clear();
        StreamReader sr;

        foreach (NamedValue bi in genreOptions)
        {
            // An empty linename reads every registered file. Otherwise only the file whose name
            // equals linename is read.
            if (linename != string.Empty && bi.Id != linename) continue;
            sr = new StreamReader(dataBasePath + @"\Databases\" + bi.Id);
            while (sr.Peek() >= 0)
            {
                string zeile = sr.ReadLine();
                if (zeile.IndexOf("d_name") > -1)
                {
                    // Each field is the text between two fixed markers on the same line.
                    string name = TextHelper.ExtractBetween(zeile, "d_name='", "',d_param_id='");
                    string param = TextHelper.ExtractBetween(zeile, "',d_param_id='", "',d_row_modified");
                    string path = TextHelper.ExtractBetween(zeile, "',d_sytano_path='", "',_timestamp='");

                    string suffix = string.Empty;
                    // The suffix is built only when a path field was found.
                    if (path != string.Empty)
                    {
                        suffix = StringTable.nl(-955872548) + dataBasePath + StringTable.nl(-955865600) + path;
                    }
                    if (servicename != string.Empty)
                    {
                        // Keeps only names that contain servicename, ignoring case. An empty
                        // servicename keeps every line.
                        if (name.ToLower().IndexOf(servicename.ToLower()) == -1) continue;
                    }
                  VideoItem service = new VideoItem(name, suffix, param);
                  service.AddAttribute("ServiceType", "Komponente");
                  items.Add(service);
                 }
             }
            sr.Close();
        }
    }

    #endregion
}
