/*
 * Drives the pluginy form through its private controls, reached by reflection, in a fresh
 * temporary working folder per test, seeded with a two-entry list.dat. Helpers select a list entry
 * and click a button, or close extra forms from a timer while a modal loop runs. Download waits by
 * pumping messages until the status label reads "Gotowe!". Load, download and save tests rely on
 * the host's known plugins and files.
 */
using System;
using System.IO;
using System.Ini;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Server_Control_2._0;
using Xunit;

// What the plugin manager does, through its own buttons, in a scratch working folder,
// against the plugin-host stand-in that the README's test command points http_proxy at.
public class PluginyTests : IDisposable
{
    /// <summary>
    /// Relative, so it resolves against the working folder set in the constructor; "demo" matches
    /// the name given in Open.
    /// </summary>
    const string Dir = "Servers\\demo\\plugins\\";
    readonly string start = Environment.CurrentDirectory;

    public PluginyTests()
    {
        // A random folder per test keeps one test's files from reaching another.
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        File.WriteAllLines(Dir + "list.dat", new[] { "Teleport", "Essentials" });
    }

    public void Dispose()
    {
        // Restores the folder so the runner is not left inside the temporary one.
        Environment.CurrentDirectory = start;
    }

    static T Get<T>(Form form, string name)
    {
        // Field names are the form's designer fields; a wrong name makes GetField return null and
        // the call throw.
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static pluginy Open()
    {
        pluginy form = new pluginy { nazwa = "demo" };
        // Show, unlike ShowDialog, returns at once and leaves the test in control.
        form.Show();
        return form;
    }

    static string[] Items(pluginy form, string list)
    {
        return Get<ListBox>(form, list).Items.Cast<string>().ToArray();
    }

    static void Click(pluginy form, string list, string item, string button)
    {
        // The button handlers act on the current selection.
        Get<ListBox>(form, list).SelectedItem = item;
        Get<Button>(form, button).PerformClick();
    }

    // Runs the steps with a timer that closes the message boxes they show
    static void ClosingMessages(pluginy form, Action steps)
    {
        // A Windows Forms timer ticks on the UI thread only while messages are pumped, which a
        // modal dialog's loop does.
        using (Timer timer = new Timer { Interval = 100, Enabled = true })
        {
            timer.Tick += (s, e) =>
            {
                // ToArray copies the collection first, because closing forms changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                    box.Close();
            };
            steps();
        }
    }

    static void Download(pluginy form, string item)
    {
        Click(form, "clientl", item, "plpobierz");
        // DoEvents keeps messages flowing so the status can change; the 30-second deadline stops
        // an endless wait.
        for (DateTime end = DateTime.Now.AddSeconds(30); Get<ToolStripStatusLabel>(form, "StatusBar").Text != "Gotowe!" && DateTime.Now < end; )
            Application.DoEvents();
        Assert.Equal("Gotowe!", Get<ToolStripStatusLabel>(form, "StatusBar").Text);
    }

    [Fact]
    public void StartOpensThePluginManagerForTheTypedName()
    {
        string opened = null;
        using (Form1 main = new Form1())
        using (Timer timer = new Timer { Interval = 100, Enabled = true })
        {
            main.Show();
            Get<TextBox>(main, "nazwaSerwera").Text = "demo";
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToArray())
                {
                    // A later non-pluginy form yields null, and ?? keeps the name already
                    // recorded.
                    opened = (form as pluginy)?.nazwa ?? opened;
                    form.Close();
                }
            };
            // Blocks in ShowDialog until the timer closes the plugin window.
            Get<Button>(main, "pluginyButton").PerformClick();
        }
        Assert.Equal("demo", opened);
    }

    [Fact]
    public void LoadShowsTheHostsPluginsLessTheInstalledOnes()
    {
        using (pluginy form = Open())
        {
            // The left list holds the host's plugins minus the two seeded in list.dat.
            Assert.Equal(new[] { "AutoSave", "Sklep" }, Items(form, "sewer"));
            Assert.Equal(new[] { "Teleport", "Essentials" }, Items(form, "clientl"));
        }
    }

    [Fact]
    public void AddMovesThePluginToTheRightList()
    {
        using (pluginy form = Open())
        {
            Click(form, "sewer", "Sklep", "pldodaj");
            Assert.Equal(new[] { "AutoSave" }, Items(form, "sewer"));
            // Adding appends to the end of the right list.
            Assert.Equal(new[] { "Teleport", "Essentials", "Sklep" }, Items(form, "clientl"));
        }
    }

    [Fact]
    public void DownloadWritesTheJarThatTheHostServes()
    {
        using (pluginy form = Open())
        {
            Download(form, "Teleport");
            // Fetches the same file directly to compare bytes.
            byte[] served = new WebClient().DownloadData("http://www.plugin-host.example/ControlServer/pluginy/Teleport.jar");
            Assert.Equal(served, File.ReadAllBytes(Dir + "Teleport.jar"));
        }
    }

    [Fact]
    public void DownloadWithoutTheLinkFileShowsAMessage()
    {
        using (pluginy form = Open())
        {
            // Deleted after loading, so the click finds no link file and must not write a jar.
            File.Delete(Dir + "downloadlist.dat");
            ClosingMessages(form, () => Click(form, "clientl", "Teleport", "plpobierz"));
            Assert.False(File.Exists(Dir + "Teleport.jar"));
        }
    }

    [Fact]
    public void DownloadOfEssentialsUnpacksItsArchive()
    {
        using (pluginy form = Open())
        {
            Download(form, "Essentials");
            foreach (string jar in new[] { "Essentials", "EssentialsAntiBuild", "EssentialsChat", "EssentialsProtect", "EssentialsSpawn" })
                Assert.NotEqual(0, new FileInfo(Dir + jar + ".jar").Length);
            // The archive is removed once its five jars are unpacked.
            Assert.False(File.Exists(Dir + "Essentials.rar"));
        }
    }

    [Fact]
    public void RemoveDeletesTheJarsAndMovesThePluginBack()
    {
        // Removing Essentials must also delete its four companion jars.
        string[] jars = { "Teleport", "Essentials", "EssentialsAntiBuild", "EssentialsChat", "EssentialsProtect", "EssentialsSpawn" };
        foreach (string jar in jars)
            File.WriteAllText(Dir + jar + ".jar", "");
        using (pluginy form = Open())
        {
            Click(form, "clientl", "Teleport", "plusun");
            Click(form, "clientl", "Essentials", "plusun");
            Assert.Empty(Items(form, "clientl"));
            // Removed plugins are appended to the left list in removal order.
            Assert.Equal(new[] { "AutoSave", "Sklep", "Teleport", "Essentials" }, Items(form, "sewer"));
        }
        Assert.DoesNotContain(jars, jar => File.Exists(Dir + jar + ".jar"));
    }

    [Fact]
    public void SaveWritesTheRightList()
    {
        using (pluginy form = Open())
        {
            // Deleted after loading, so a list.dat can come only from the save click.
            File.Delete(Dir + "list.dat");
            Get<Button>(form, "plzapisz").PerformClick();
        }
        Assert.Equal(new[] { "Teleport", "Essentials" }, File.ReadAllLines(Dir + "list.dat"));
    }

    [Fact]
    public void SaveAndExitWritesTheListAndDeletesTheHostsLists()
    {
        pluginy form = Open();
        File.Delete(Dir + "list.dat");
        Get<Button>(form, "button2").PerformClick();
        Assert.Equal(new[] { "Teleport", "Essentials" }, File.ReadAllLines(Dir + "list.dat"));
        // Both host lists are gone once the form exits.
        Assert.False(File.Exists(Dir + "listpl.dat") || File.Exists(Dir + "downloadlist.dat"));
    }

    [Fact]
    public void SaveKeepsTheListWhenTheHostIsUnreachable()
    {
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        // Every request through the default proxy now fails to connect; finally restores the
        // original for other tests.
        WebRequest.DefaultWebProxy = new WebProxy("http://localhost:1");
        try
        {
            pluginy form = new pluginy { nazwa = "demo" };
            ClosingMessages(form, () =>
            {
                // Shown inside ClosingMessages so error boxes raised while loading are closed too.
                form.Show();
                Get<Button>(form, "plzapisz").PerformClick();
                Get<Button>(form, "button2").PerformClick();
            });
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
        }
        // The seeded list survives the failed host calls.
        Assert.Equal(new[] { "Teleport", "Essentials" }, File.ReadAllLines(Dir + "list.dat"));
    }

    [Fact]
    public void IniReadsTheKeyOfTheGivenSectionOnly()
    {
        // The same key in an earlier section, and a padded, differently cased header and key,
        // check section tracking and trimming.
        File.WriteAllLines("a.ini", new[] { "[Stare]", "Sklep=stary", "[ pluginy ]", " sklep = nowy " });
        IniFile ini = new IniFile("a.ini");
        Assert.Equal("nowy", ini.Read("Pluginy", "Sklep"));
        Assert.Equal("", ini.Read("Pluginy", "Teleport"));
    }

    [Fact]
    public void IsInsideFolderRefusesANameThatLeavesTheFolder()
    {
        MethodInfo check = typeof(pluginy).GetMethod("IsInsideFolder", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.True((bool)check.Invoke(null, new object[] { Dir, "Sklep.jar" }));
        // A name climbing out with ".." is refused.
        Assert.False((bool)check.Invoke(null, new object[] { Dir, "../Sklep.jar" }));
    }
}
