/*
 * Runs one long favourite-list scenario for a new user, from having no favourites folder to
 * reading the saved list back. It creates a list through the profile selector and the favourites
 * forms, then adds one item from the series source and one from the alternate source. It opens the
 * list as an album, starts downloads from it, deletes an entry, and reloads the saved file.
 * Ui.When arms a handler for a form by name before the press that opens it, and Choose accepts the
 * selector for later additions.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYTANO.WebSiteUtil;
using Xunit;

public class FavoriteTests
{
    [Fact]
    public void NewUserMakesListAddsOpensEditsDeletesAndFindsItKept()
    {
        Ui.Run(delegate
        {
            string folder = FavoriteXml.Folder;
            // Removing the folder and the loaded favourites makes the first add behave as for a
            // new user, who must pick or make a list first.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            ImageBrowserForm browser = ImageBrowserForm.GetInstance();
            browser.Favorites = null;
            browser.Show();
            DownloadTests.NewList();
            SeriesScraper series = DownloadTests.Source<SeriesScraper>();
            AlternateSource alt = DownloadTests.Source<AlternateSource>();
            string root = TestServer.Serve("", "");
            VideoItem a = DownloadTests.Item("fav-a", "-955851434 -955851485 \"-955851469\" \"" + root + "fav-a.bin\"");
            VideoItem c = DownloadTests.Item("fav-c", DownloadTests.Marker(root + "fav-c.bin"));
            try
            {
                string shown = null;
                object listed = null;
                // The selector's reload opens the favourites form, where the list is made. shown
                // captures its single entry, and listed captures the selector's choice after the
                // reload.
                Ui.When("ProfileSelectorForm", delegate (Form selector)
                {
                    Ui.When("FavoritesForm", delegate (Form lists)
                    {
                        Ui.Get<TextBox>(lists, "newName").Text = "fav-list";
                        Ui.Call(lists, "AddClicked", lists, EventArgs.Empty);
                        shown = Ui.Get<ListBox>(lists, "lists").Items.Cast<string>().Single();
                        Ui.Call(lists, "CloseClicked", lists, EventArgs.Empty);
                    });
                    Ui.Call(selector, "ReloadClicked", selector, EventArgs.Empty);
                    listed = Ui.Get<ComboBox>(selector, "cbbFiles").SelectedItem;
                    Ui.Call(selector, "OkClicked", selector, EventArgs.Empty);
                });
                DownloadTests.Show(series, a);
                DownloadTests.Press("FAddFavoriteButton");
                // The entry is the name, two spaces, and the file size in kb at 1000 bytes each,
                // to two decimals: a 1234-byte file shows as "fav-list  1.23 kb".
                Assert.Equal("fav-list  " + (new FileInfo(folder + "fav-list.xml").Length / 1000m).ToString("0.00 kb"), shown);
                Assert.Equal("fav-list", listed);
                Choose();
                DownloadTests.Show(alt, c);
                DownloadTests.Press("FAddFavoriteButton");
                Assert.Equal(new[] { a, c }, browser.Favorites.Previews);

                Choose();
                DownloadTests.Press("FOpenFavoritesButton");
                FavoriteAlbum album = Assert.IsType<FavoriteAlbum>(browser.CurrentAlbum);
                Assert.Equal(new[] { a, c }, album.items);
                // A favourite album hides the footer, enables delete and disables add.
                Assert.False(Ui.Get<Control>(browser, "FFooter").Visible);
                Assert.True(Ui.Get<ImageButton>(browser, "FDeleteFavoriteButton").GetDrawEnabled());
                Assert.False(Ui.Get<ImageButton>(browser, "FAddFavoriteButton").GetDrawEnabled());

                int[] offered = DownloadTests.PickSecondStatus();
                DownloadTests.Select(browser, a);
                DownloadTests.Press("FEditButton");
                // The series item still offers its two statuses inside the album. The
                // alternate-source item offers none, and both still get rows.
                Assert.Equal(2, offered[0]);
                Assert.Equal(root + "fav-a.bin", a.DetailText);
                DownloadTests.Select(browser, c);
                DownloadTests.Press("FEditButton");
                Assert.Empty(album.statusOptions);
                Assert.Equal(root + "fav-c.bin", c.DetailText);
                Assert.Equal(new[] { a, c }, DownloadTests.Rows().Select(r => r.GetController().Item));

                DownloadTests.Select(browser, a);
                // Answering Yes to the delete question removes the selected entry from the shown
                // album.
                Ui.MessageAnswer asked = Ui.AnswerMessage(DialogResult.Yes);
                DownloadTests.Press("FDeleteFavoriteButton");
                Assert.True(asked.Shown);
                Assert.Equal(new[] { c }, browser.CurrentAlbum.items);

                browser.Favorites.Save();
                // Reloading the saved file keeps only c, with its title, its source's name as
                // Website, and its page URL.
                VideoItem kept = new FavoriteXml("fav-list").Load().Previews.Single();
                Assert.Equal(new[] { "fav-c", alt.name, c.VideoPageURL }, new[] { kept.Title, kept.Website, kept.VideoPageURL });
                DownloadTests.Show(alt, c);
                // Showing an ordinary source again brings the footer back.
                Assert.True(Ui.Get<Control>(browser, "FFooter").Visible);
            }
            finally
            {
                browser.Favorites = null;
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                DownloadTests.NewList();
                DownloadTests.Clean();
            }
        });
    }

    private static void Choose()
    {
        Ui.When("ProfileSelectorForm", s => Ui.Call(s, "OkClicked", s, EventArgs.Empty));
    }
}
