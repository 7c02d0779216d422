/*
 * Builds item listings from fetched text pages. The constructor fills the category, sort, genre
 * and status options. LoadListing fetches a page and scans it line by line. Each "<entry" line
 * starts a new item, whose name and service type come from the following line and whose URL comes
 * from the line after "<id>". Later Imagename, Suffix, Invoke and Xaml lines add attributes to the
 * most recent item. LoadDetails fetches an item's page and keeps a cleaned part of the first line
 * mentioning d_linie.
 */
using System;
using System.Collections.Generic;
using System.IO;

public sealed class ItemListProvider : SourceBase
{
    #region Constructor
    public ItemListProvider()
    {
        name = "Braille Viewer";
        emptyUrlTemplate = StringTable.nl(-955866421);
        urlTemplate = StringTable.nl(-955866265);
        items = new List<VideoItem>();
        categories.Add(new NamedValue(string.Empty, "All"));
        categories.Add(new NamedValue("SERVICESETS", "ServiceSets"));
        categories.Add(new NamedValue("SERVICE_PROPOSALS", "ServiceProposals"));
        categories.Add(new NamedValue("EBMENU", "eb-menu"));
        categories.Add(new NamedValue("MENUESBLLINTEGRIERT", "Menus"));
        categories.Add(new NamedValue("MENUESSERVICETESTS", "MenuTests"));
        categories.Add(new NamedValue("TEST", "Tests"));
        // Assigns the same collection, so the sort choices are the category entries.
        sortOptions = categories;
        genreOptions.Add(new NamedValue(string.Empty, "All"));
        statusOptions.Add(new NamedValue("eb_menu", "Eb-Menu"));
    }
    #endregion

    #region Implementierung von SourceBase
    public override void LoadDetails(VideoItem item)
    {
        string result = string.Empty;
        StringReader sr = FetchPage(item.VideoPageURL);
        string zeile = string.Empty;
        while ((zeile = sr.ReadLine()) != null)
        {
            if (zeile.IndexOf("d_linie = \"") > -1)
            {
                string ziel = zeile.Replace("<d:d_linie>", StringTable.nl(-955863293));
                string[] split = ziel.Split('\'');
                // Element 2 is the text between the second and third single quote on the line.
                // After the marker replacements, "|/shared/" is shortened to "/".
                result = split[2].Replace("'>", StringTable.nl(-955867043)).Replace("</d:d_linie>", StringTable.nl(-955867089)).Replace("|/shared/", "/").Replace("<d:d_linie>", string.Empty);
                // Only the first matching line is used.
                break;
            }
        }
        sr.Close();
        item.DetailText = result;
    }

    public override string GetSearchUrl(string serviceFolder)
    {
        return "eb_menu";
    }

    public override void LoadListing(string serviceFolder, int page, string servicename, string linename)
    {
        // The offset passed on is page times ten: page 2 gives 20.
        string url = this.BuildUrlWithArgs(serviceFolder, page * 10, servicename, linename);
        StringReader sr = this.FetchPage(url);

        items.Clear();


        string zeile = string.Empty;
        VideoItem service = null;

        while ((zeile = sr.ReadLine()) != null)
        {
            if (zeile.IndexOf("<entry") > -1)
            {
                // The entry's meta attributes are read from the line right after "<entry".
                zeile = sr.ReadLine();
                string zieldirty = zeile;
                string[] splitted = zieldirty.Split(' ');

                // The name starts as "ID", and the text after each meta:Name=" prefix is appended
                // to it.
                string name = "ID";
                string serviceType = string.Empty;
                foreach (string split in splitted)
                {
                    if (split.IndexOf("meta:Name=\"") > -1)
                        name += split.Replace("meta:Name=\"", string.Empty);
                    if (split.IndexOf("meta:ServiceType=\"") > -1)
                        serviceType += TextHelper.ExtractBetween(split, "meta:ServiceType=\"", "\"");
                }

                string ziel;
                // Skips lines until one starts with "<id>". The line after it is taken as the
                // item's URL.
                while (true)
                {
                    zeile = sr.ReadLine();
                    ziel = zeile;
                    if (zeile.StartsWith("<id>")) break;
                }

                string url1 = sr.ReadLine();
                url1 = TextHelper.CleanText(url1);
                service = new VideoItem(name, serviceType, url1);
                items.Add(service);

            }
            // Lines before the first entry are ignored. After an entry block, zeile still holds
            // the "<id>" line, so that line is checked too.
            if (service != null)
            {
                if (zeile.IndexOf("Imagename=") > -1)
                {
                    // The image name sits on the line following the Imagename marker.
                    string imagename = sr.ReadLine();
                    imagename = TextHelper.ExtractBetween(imagename, "<d:Imagename m:type=\"String\">", "</d:Imagename>");
                    service.AddAttribute("Imagename", imagename);
                }
                if (zeile.IndexOf("<Suffix>") > -1)
                {
                    string suffix = TextHelper.ExtractBetween(zeile, "<Suffix>", "</Suffix>");
                    service.AddAttribute("Suffix", suffix);
                }
                if (zeile.IndexOf("<Invoke>") > -1)
                {
                    string invoke = TextHelper.ExtractBetween(zeile, "<Invoke>", "</Invoke>");
                    service.AddAttribute("ServiceSets", invoke);
                }
                // Xaml content can span several lines. Lines are appended with a separator until
                // the closing tag appears, then the text between the tags is cleaned.
                if (zeile.IndexOf("<Xaml>") > -1)
                {
                    string xamltext = zeile;
                    while (zeile.IndexOf("</Xaml>") == -1)
                    {
                        zeile = sr.ReadLine();
                        xamltext = xamltext + StringTable.nl(-955874372) + zeile;
                    }
                    string xaml = TextHelper.ExtractBetween(xamltext, "<Xaml>", "</Xaml>");
                    service.AddAttribute("Xaml", TextHelper.CleanText(xaml));
                }
            }
        }
    }

    #endregion
}
