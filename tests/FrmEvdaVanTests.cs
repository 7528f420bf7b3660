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
    readonly Process site = Process.Start(new ProcessStartInfo("/usr/bin/python3", "../../../../stubs/evdavan_site.py 8751") { UseShellExecute = false });

    public FrmEvdaVanTests()
    {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        File.Delete(Program.DataFile("EvdaVan", true));
        File.Delete(Program.DataFile("EvdaVan", false));
        Until(() => { try { new TcpClient("127.0.0.1", 8751).Close(); return true; } catch (SocketException) { return false; } });
    }

    public void Dispose()
    {
        site.Kill();
        site.WaitForExit();
        foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
    }

    static T Get<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Until(Func<bool> done)
    {
        for (var end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
        Assert.True(done());
    }

    static AppSettings Fast()
    {
        return new AppSettings { FilterPhoneInitial = "", IntervalListMin = 0, IntervalListMax = 0, IntervalNextPageMin = 0,
            IntervalNextPageMax = 0, IntervalDetailMin = 0, IntervalDetailMax = 0 };
    }

    static FrmEvdaVan Open(AppSettings cfg, string siteUrl = "http://127.0.0.1:8751")
    {
        var form = new FrmEvdaVan(new AppSession("EvdaVan", "EvdaVan", cfg));
        typeof(FrmEvdaVan).GetField("SiteUrl", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, siteUrl);
        form.Show();
        Application.DoEvents();
        return form;
    }

    static void Run(FrmEvdaVan form)
    {
        var start = Get<Button>(form, "BtnProses");
        start.PerformClick();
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
}
