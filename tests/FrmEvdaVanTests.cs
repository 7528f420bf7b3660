using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MiniExcelLibs;
using Obsalin;
using Obsalin.Shared;
using Xunit;

public class FrmEvdaVanTests : IDisposable
{
    const string Key = "obsalin";
    readonly Process site;

    public FrmEvdaVanTests()
    {
        // Awaits inside the form resume on this thread, which only runs them while Until pumps
        // messages.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        // Both data files go, so settings or results from an earlier test cannot leak in.
        File.Delete(Program.DataFile("EvdaVan", true));
        File.Delete(Program.DataFile("EvdaVan", false));
        // The stub site path is relative to the test output directory.
        site = Process.Start(new ProcessStartInfo("/usr/bin/python3", "../../../../stubs/evdavan_site.py 8751") { UseShellExecute = false });
        // Waits until the stub accepts connections on its port.
        Until(() => { try { new TcpClient("127.0.0.1", 8751).Close(); return true; } catch (SocketException) { return false; } });
    }

    public void Dispose()
    {
        site.Kill();
        site.WaitForExit();
        // Open forms are disposed, so the next test's OfType<...>().Single() sees only its own
        // dialog.
        foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
    }

    static T Get<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Until(Func<bool> done)
    {
        // Pumps messages every 10 ms for up to 30 seconds, then asserts the condition holds.
        for (var end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
        Assert.True(done());
    }

    static AppSettings Fast()
    {
        // Zero intervals remove all waits, and an empty phone initial filters nothing.
        return new AppSettings { FilterPhoneInitial = "", IntervalListMin = 0, IntervalListMax = 0, IntervalNextPageMin = 0,
            IntervalNextPageMax = 0, IntervalDetailMin = 0, IntervalDetailMax = 0 };
    }

    static FrmEvdaVan Open(AppSettings cfg, string siteUrl = "http://127.0.0.1:8751")
    {
        var form = new FrmEvdaVan(new AppSession("EvdaVan", "EvdaVan", cfg));
        // Set before Show, so every request goes to the stub instead of the real site.
        typeof(FrmEvdaVan).GetField("SiteUrl", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, siteUrl);
        form.Show();
        Application.DoEvents();
        return form;
    }

    static void Run(FrmEvdaVan form)
    {
        var start = Get<Button>(form, "BtnProses");
        start.PerformClick();
        // The button is disabled at once and re-enabled with "Start" only when the run ends.
        Assert.False(start.Enabled);
        Until(() => start.Enabled && start.Text == "Start");
    }

    [Fact]
    public void WindowOpensWithoutWebView2Runtime()
    {
        var form = Open(new AppSettings { FilterUrls = "*.jpg" });
        Until(() => form.Visible);
        Assert.Equal("Start", Get<Button>(form, "BtnProses").Text);
    }

    [Fact]
    public void OptionsDialogShowsEditsResetsAndSavesSettings()
    {
        var cfg = Fast();
        cfg.Username = "arjun";
        cfg.Password = "secret".EncryptRSA(Key);
        var form = Open(cfg);
        string shown = null;
        // Queued before the click, because the click returns only after the dialog closes; this
        // runs while it is open.
        form.BeginInvoke((Action)(() =>
        {
            var dialog = Application.OpenForms.OfType<FrmEvdaVanSetting>().Single();
            shown = Get<TextBox>(dialog, "Username").Text + " " + Get<TextBox>(dialog, "Password").Text;
            Get<Button>(dialog, "BtnReset").PerformClick();
            Get<TextBox>(dialog, "Username").Text = "meena";
            Get<TextBox>(dialog, "Password").Text = "new";
            Get<TextBox>(dialog, "IntervalListMin").Text = "3";
            // Clearing the box after typing 3 must still save 3, while Reset restores
            // IntervalDetailMax to 5.
            Get<TextBox>(dialog, "IntervalListMin").Text = "";
            dialog.Close();
        }));
        Get<Button>(form, "BtnOtherOptions").PerformClick();
        Assert.Equal("arjun secret", shown);
        var saved = Program.NewSession().Cfg;
        Assert.Equal("meena", saved.Username);
        Assert.Equal("new", saved.Password.DecryptRSA(Key));
        // The password is stored encrypted, never as plain text.
        Assert.NotEqual("new", saved.Password);
        Assert.Equal(3, saved.IntervalListMin);
        Assert.Equal(5, saved.IntervalDetailMax);
    }

    [Fact]
    public void RunCollectsLeadsAcrossPagesIgnoringThePhoneless()
    {
        var cfg = Fast();
        cfg.IsSaveOnlyHasPhone = true;
        var form = Open(cfg);
        Run(form);
        var leads = Get<ResultGrid>(form, "Result").Datas;
        // The stub serves three leads over several pages; the phoneless one counts as ignored but
        // still advances progress to 3.
        Assert.Equal(new[] { "Arjun Motors 9876543210", "Ravi Kumar 7012345678" }, leads.Select(l => l.Name + " " + l.Phone));
        Assert.Equal("12 MG Road Bengaluru 560001", leads[0].AddressLine1 + " " + leads[0].City + " " + leads[0].Pincode);
        var session = Get<AppSession>(form, "Session");
        Assert.Same(leads, session.Results);
        Assert.Equal(1, session.JmlIgnored);
        Assert.Equal(DateTimeKind.Utc, session.LastUpdate.Kind);
        Assert.Equal(3, Get<ProgressBar>(form, "Progres").Value);
        Assert.True(File.Exists(Program.DataFile("EvdaVan", false)));
        Assert.True(Get<Button>(form, "BtnExportToExcel").Visible);
    }

    [Fact]
    public void PhoneInitialFilterKeepsOnlyMatchingLeads()
    {
        var cfg = Fast();
        cfg.FilterPhoneInitial = "7";
        var form = Open(cfg);
        Run(form);
        Assert.Equal("Ravi Kumar", Get<ResultGrid>(form, "Result").Datas.Single().Name);
    }

    [Fact]
    public void StopDuringWaitEndsRunWithUiReset()
    {
        var cfg = Fast();
        cfg.IntervalDetailMin = cfg.IntervalDetailMax = 60;
        var form = Open(cfg);
        var start = Get<Button>(form, "BtnProses");
        start.PerformClick();
        Until(() => Get<Label>(form, "Waiting").Visible && start.Text == "Stop");
        start.PerformClick();
        Until(() => start.Enabled && start.Text == "Start");
        Assert.Empty(Get<ResultGrid>(form, "Result").Datas);
    }

    [Fact]
    public void UnreachableSiteEndsRunLogged()
    {
        // Port 1 refuses connections, so the run ends quickly with exactly one log entry.
        var form = Open(Fast(), "http://127.0.0.1:1");
        Run(form);
        Assert.Single(Get<AppSession>(form, "Session").Logs);
    }

    [Fact]
    public void ExportWritesResultsToExcel()
    {
        var form = Open(Fast());
        Get<ResultGrid>(form, "Result").Datas.Add(new Lead { Name = "Arjun Motors" });
        var file = Path.Combine(Path.GetTempPath(), "obsalin-export.xlsx");
        typeof(FrmEvdaVan).GetMethod("ExportToExcel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file });
        Assert.Equal("Arjun Motors", MiniExcel.Query<Lead>(file).Single().Name);
    }
}
