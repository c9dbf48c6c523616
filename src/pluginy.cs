/*
 * Lets the user manage plugins for one server folder, Servers\<nazwa>\plugins. On load it
 * downloads an index of available plugin names and a list of download addresses, then shows the
 * names not yet installed on the left and the installed names from list.dat on the right. Add and
 * remove move names between the lists, and remove also deletes the plugin's files. The download
 * button fetches the selected installed name asynchronously, either straight to a .jar or as a
 * .rar that CompletedES unpacks. The right list is written back to list.dat on save and on
 * closing, but only when listaWczytana shows the index was downloaded.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Ini;
using Schematrix;

namespace Server_Control_2._0
{
    public partial class pluginy
    {      
        #region Initialize
        /// <summary>
        /// Current RAR extractor, kept in a field so the finally block in CompletedES can close it
        /// even when opening or extraction throws.
        /// </summary>
        Unrar unrar;
        /// <summary>
        /// Server folder name, set by the caller before the form loads; every path here is built as
        /// Servers\&lt;nazwa&gt;\plugins\.
        /// </summary>
        public string nazwa;
        // Czy listpl.dat się pobrał; bez niego list.dat nie jest wczytany i nie wolno go nadpisać
        bool listaWczytana;

        public pluginy()
        {
            InitializeComponent();
        }
        #endregion 

        // Wywalanie pluginów.dat
        private void pluginy_Load(object sender, EventArgs e)
        {
            // Removes any listpl.dat left from an earlier session; failures such as a missing
            // plugins folder are ignored, and File.Delete does nothing when the file is simply
            // absent.
            try
            {
                File.Delete("Servers\\" + nazwa + "\\plugins\\listpl.dat");
            }
            catch
            {
            }

            // Both downloads below are synchronous, so the form is blocked while they run.
            WebClient client = new WebClient();
            try
            {
                // A failure here only warns and loading continues; the address list is needed
                // later by the download button, not for building the lists.
                client.DownloadFile("http://www.plugin-host.example/ControlServer/downloadlist.dat", "Servers\\" + nazwa + "\\plugins\\downloadlist.dat");
            }
            catch
            {
                MessageBox.Show("Nie można pobrać pliku downloadlist.dat. Sprawdź internet i spróbuj znów.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            try
            {
                client.DownloadFile("http://www.plugin-host.example/ControlServer/listpl.dat", "Servers\\" + nazwa + "\\plugins\\listpl.dat");
                // Set right after this download succeeds and before list.dat is read, so from here
                // on save and close may overwrite list.dat.
                listaWczytana = true;

                StreamReader a = new StreamReader("Servers\\" + nazwa + "\\plugins\\listpl.dat");
                sewer.Items.Clear();
                while (a.Peek() >= 0)
                {
                    sewer.Items.Add(a.ReadLine());
                }
                a.Close();

                // Removes each installed name from the left list, so it shows available minus
                // installed; for example an index of A, B, C with list.dat holding B leaves A and
                // C.
                StreamReader a1 = new StreamReader("Servers\\" + nazwa + "\\plugins\\list.dat");
                while (a1.Peek() >= 0)
                {
                    sewer.Items.Remove(a1.ReadLine());
                }
                a1.Close();

                Thread.Sleep(1000);
                // The right list gets list.dat as stored, including names absent from the index.
                StreamReader b = new StreamReader("Servers\\" + nazwa + "\\plugins\\list.dat");
                clientl.Items.Clear();
                while (b.Peek() >= 0)
                {
                    clientl.Items.Add(b.ReadLine());
                }
                b.Close();
            }
            catch
            {
                // This catch covers every step of the block, so a missing or unreadable list.dat
                // also ends here with the same message.
                MessageBox.Show("Nie można pobrać pliku listpl.dat. Sprawdź internet i spróbuj znów.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }
        }

        // Przycisk zapisz i wyjdź
        private void button2_Click(object sender, EventArgs e)
        {
            // Only deletes the index and closes; the actual write of list.dat happens in
            // pluginy_Closing, which Close raises.
            File.Delete("Servers\\" + nazwa + "\\plugins\\listpl.dat");
            Close();
        }

        // Wyjście
        private void pluginy_Closing(object sender, CancelEventArgs e)
        {
            // Temporary downloads are removed first, even when the list is not saved.
            File.Delete("Servers\\" + nazwa + "\\plugins\\listpl.dat");
            File.Delete("Servers\\" + nazwa + "\\plugins\\downloadlist.dat");
            // Without the downloaded index the right list was never filled from list.dat, so
            // writing it would replace the stored list with an empty one.
            if (!listaWczytana) return;
            // FileMode.Create truncates an existing list.dat, so it ends up holding the right
            // list, one item per line in display order.
            FileStream stream = new FileStream("Servers\\" + nazwa + "\\plugins\\list.dat", FileMode.Create, FileAccess.Write);
            // Items are copied to an array and written with WriteLine(object), which writes each
            // item's ToString text.
            object[] pe = new object[clientl.Items.Count];
            clientl.Items.CopyTo(pe, 0);
            StreamWriter writer5 = new StreamWriter(stream);
            for (int j = 0; j < clientl.Items.Count; j++)
            {
                writer5.WriteLine(pe[j]);
            }
            writer5.Flush();
            writer5.Close();
            stream.Close();
        }

        // Plugin dodaj
        private void pldodaj_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is chosen; Items.Add then throws
            // ArgumentNullException and the empty catch leaves both lists unchanged.
            string Selected = (string)sewer.SelectedItem;
            try
            {
                // Only the lists change; nothing is downloaded or saved until the other buttons
                // are used or the form closes.
                clientl.Items.Add(Selected);
                sewer.Items.Remove(Selected);
            }
            catch
            {
            }
        }

        // Plugin usuń
        private void plusun_Click(object sender, EventArgs e)
        {
            string Selected = (string)clientl.SelectedItem;

            // With nothing selected the message is shown, and the final move also fails on null
            // inside its empty catch, so the lists stay as they are.
            if (Selected == null)
            {
                MessageBox.Show("Prosze wybrać plugin do pobrania!", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            else if (Selected == "Essentials")
            {
                // This entry is installed as several jars, so each is deleted by fixed name; a
                // failure on one stops the rest and shows a single message.
                try
                {
                    File.Delete("Servers\\" + nazwa + "\\plugins\\Essentials.jar");
                    File.Delete("Servers\\" + nazwa + "\\plugins\\EssentialsAntiBuild.jar");
                    File.Delete("Servers\\" + nazwa + "\\plugins\\EssentialsChat.jar");
                    File.Delete("Servers\\" + nazwa + "\\plugins\\EssentialsProtect.jar");
                    File.Delete("Servers\\" + nazwa + "\\plugins\\EssentialsSpawn.jar");
                }

                catch
                {
                    MessageBox.Show("Niestety nie można usunąć plików.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            else
            {
                try
                {
                    // The name comes from list.dat, so it is checked first; a name such as ..\x
                    // would resolve outside plugins and nothing is deleted.
                    if (IsInsideFolder("Servers\\" + nazwa + "\\plugins\\", Selected + ".jar"))
                        File.Delete("Servers\\" + nazwa + "\\plugins\\" + Selected + ".jar");
                    else
                        MessageBox.Show("Niestety nie można usunąć pliku.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                catch
                {
                    MessageBox.Show("Niestety nie można usunąć pliku.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            // Runs after either outcome of the deletion, so the name moves back even if the file
            // could not be removed.
            try
            {
                sewer.Items.Add(Selected);
                clientl.Items.Remove(Selected);
            }
            catch
            {
            }
        }

        // Zapisz
        private void plzapisz_Click(object sender, EventArgs e)
        {
            // Same guard and write as on closing, letting the user store list.dat without leaving
            // the form.
            if (!listaWczytana) return;
            FileStream stream = new FileStream("Servers\\" + nazwa + "\\plugins\\list.dat", FileMode.Create, FileAccess.Write);
            object[] pe = new object[clientl.Items.Count];
            clientl.Items.CopyTo(pe, 0);
            StreamWriter writer5 = new StreamWriter(stream);
            for (int j = 0; j < clientl.Items.Count; j++)
            {
                writer5.WriteLine(pe[j]);
            }
            writer5.Flush();
            writer5.Close();
            stream.Close();
        }

        // Zdarzenie asynchroniczne zakończone
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // Reports success only when the download neither failed nor was cancelled; the bar is
            // reset either way.
            StatusBar.Text = e.Error == null && !e.Cancelled ? "Gotowe!" : "Nie można pobrać pluginu.";
            progressBar1.Value = 0;
        }

        // Zdarzenie asynchroniczne zakończone
        private void CompletedES(object sender, AsyncCompletedEventArgs e)
        {
            // Unpacks the downloaded archive into the plugins folder; the archive is deleted
            // afterwards whether or not this succeeds.
            try
            {
                // Plik do rozpakowania
                unrar = new Schematrix.Unrar();

                AttachHandlers(unrar);

                // Plik docelowy
                unrar.DestinationPath = "Servers\\" + nazwa + "\\plugins\\";

                // Otwieranie wybranego pluginu
                unrar.Open("Servers\\" + nazwa + "\\plugins\\" + "Essentials.rar", Unrar.OpenMode.Extract);

                // Rozpakowywanie plików
                while (unrar.ReadHeader())
                {
                    // Each entry is extracted only if its stored path resolves inside the plugins
                    // folder; otherwise Skip moves the reader to the next header.
                    if (IsInsideFolder(unrar.DestinationPath, unrar.CurrentFile.FileName))
                        unrar.Extract();
                    else
                        unrar.Skip();
                }

            }
            // Jeżeli błąd wyświetl to.
            catch (Exception an)
            {
                MessageBox.Show(an.Message);
            }
            finally
            {
                // The archive is closed before the delete below, which could not remove a file
                // still held open.
                if (unrar != null) unrar.Close();
            }

            File.Delete("Servers\\" + nazwa + "\\plugins\\" + "Essentials.rar");

            // The status reflects only the download result, not whether extraction succeeded.
            StatusBar.Text = e.Error == null && !e.Cancelled ? "Gotowe!" : "Nie można pobrać pluginu.";
            progressBar1.Value = 0;
        }

        // Sprawdza, czy plik o podanej nazwie leży wewnątrz wskazanego folderu.
        private static bool IsInsideFolder(string folder, string name)
        {
            try
            {
                // Both paths are made absolute against the current directory; the candidate counts
                // as inside only if it starts with the root, so Servers\A\plugins\ with
                // ..\..\B\x.jar gives Servers\B\x.jar and false.
                string root = Path.GetFullPath(folder);
                // The trailing separator stops a sibling such as plugins2 from matching the root
                // plugins.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(Path.Combine(folder, name));
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Names that GetFullPath rejects, such as ones with invalid characters, count as
                // outside.
                return false;
            }
        }

        /// <summary>
        /// Attach event handlers to the provided component.
        /// </summary>
        /// <param name="unrar">Component for which to attach handlers.</param>
        private void AttachHandlers(Unrar unrar)
        {
            // Handlers are attached to each new extractor before Open is called.
            unrar.ExtractionProgress += new Schematrix.ExtractionProgressHandler(
    this.unrar_ExtractionProgress);
            unrar.MissingVolume += new Schematrix.MissingVolumeHandler(
   this.unrar_MissingVolume);
            unrar.PasswordRequired += new Schematrix.PasswordRequiredHandler(
    this.unrar_PasswordRequired);
        }

        // Obsługa zdarzenia postępu ekstrakcji.

        private void unrar_ExtractionProgress(object sender, ExtractionProgressEventArgs e)
        {
        }

        // Obsługa zdarzenia pominiętej wolumenu.

        private void unrar_MissingVolume(object sender, MissingVolumeEventArgs e)
        {
        }

        //Obsługa zdarzenia wymagane hasło.

        private void unrar_PasswordRequired(object sender, PasswordRequiredEventArgs e)
        {
        }

        // Postęp pobierania
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Integer division truncates to whole kilobytes, e.g. 524288 of 1048576 bytes shows
            // 512/1024 KB; when the size is unknown TotalBytesToReceive is -1 and shows as 0.
            StatusBar.Text = "Postęp pobierania pluginu: " + e.ProgressPercentage + "% " + e.BytesReceived / 1024 + "/" + e.TotalBytesToReceive / 1024 + " KB";
            progressBar1.Value = e.ProgressPercentage;
        }

        // Pobierz Plugin Przycisk
        private void plpobierz_Click(object sender, EventArgs e)
        {
            // A new client per click, so several downloads can run at once, each with its own
            // completion handler.
            WebClient client = new WebClient();
            string pluginurl = "";

            // Downloads act on the installed list, so a name must first be added there.
            string selectedc = (string)clientl.SelectedItem;

            if (selectedc == null)
            {
                MessageBox.Show("Prosze wybrać plugin do pobrania!", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Essentials ES
            else if (selectedc == "Essentials")
            {
                // The address is looked up in section Pluginy of downloadlist.dat, keyed by the
                // plugin name; an empty result stops before any download.
                IniFile linkES = new IniFile("Servers\\" + nazwa + "\\plugins\\" + "downloadlist.dat");
                pluginurl = linkES.Read("Pluginy", selectedc);
                if (pluginurl == "")
                {
                    MessageBox.Show("Brak adresu pluginu w pliku downloadlist.dat.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                StatusBar.Text = "Trwa przygotowanie do pobrania pliku: " + selectedc + ".rar";
                // The archive goes to <name>.rar, and CompletedES unpacks and deletes it when the
                // download ends.
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(CompletedES);
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                client.DownloadFileAsync(new Uri(pluginurl), "Servers\\" + nazwa + "\\plugins\\" + selectedc + ".rar");
            }
            else
            {
                // The name is checked before the .jar path is built, rejecting names that would
                // leave the plugins folder.
                if (!IsInsideFolder("Servers\\" + nazwa + "\\plugins\\", selectedc + ".jar"))
                {
                    MessageBox.Show("Nieprawidłowa nazwa pluginu.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Przypisałem lik do pluginu
                IniFile link = new IniFile("Servers\\" + nazwa + "\\plugins\\" + "downloadlist.dat");
                pluginurl = link.Read("Pluginy", selectedc);
                if (pluginurl == "")
                {
                    MessageBox.Show("Brak adresu pluginu w pliku downloadlist.dat.", "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                StatusBar.Text = "Trwa przygotowanie do pobrania pliku: " + selectedc + ".jar";
                // A plain .jar needs no unpacking, so Completed only updates the status.
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                client.DownloadFileAsync(new Uri(pluginurl), "Servers\\" + nazwa + "\\plugins\\" + selectedc + ".jar");
            }
        }
    }

}
