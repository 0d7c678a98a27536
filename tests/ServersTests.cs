/*
 * Tests for the licence check, the demo date check and the new-version check. The licence and demo
 * tests run with no reachable server and check what the screens fall back to. The version tests
 * start a local HttpListener that returns a fixed body and map the host name downloads.example to
 * it. New_Version_UI then compares that body with Application.version. Serve and
 * Start_Version_Check are the shared setup, and each version test disposes the listener it gets
 * back through the out parameter.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The licence and demo-date servers are not replaced: unreachable, they give no licence and no
/// trial days. The version file is served on this machine.
/// </summary>
public class ServersTests
{
    /// <summary>
    /// With no licence server, the first frame turns on both the licence panel and the connection
    /// message, even though the test turned them off. A key typed and submitted then shows the
    /// error panel rather than the activation one, and CleLicence stays empty.
    /// </summary>
    [Fact]
    public void Licence_with_no_reachable_server_stores_no_key_and_shows_its_panels()
    {
        Game.Fresh();
        new GameObject("DontDestroy_LicenceObject").AddComponent<Script_CheckLicence>();
        // The component is built inactive so both message panels can be switched off before its
        // enable-time code runs; any panel found active afterwards was turned on by the component.
        var licence = Game.Build<Script_Licence>(active: false);
        licence.Panel_MessageActivation.SetActive(false);
        licence.Panel_MessageConnexion.SetActive(false);
        licence.gameObject.SetActive(true);
        Game.Run();
        Assert.True(licence.Panel_Licence.activeSelf);
        Assert.True(licence.Panel_MessageConnexion.activeSelf);

        licence.Text_Cle.text = "ABCD-1234-EFGH";
        licence.ClickActivation();
        Game.Run();

        Assert.True(licence.Panel_MessageErreur.activeSelf);
        Assert.False(licence.Panel_MessageActivation.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("CleLicence"));
    }

    /// <summary>
    /// With no date server, the blocker shows with the no-connection text. Each buy button records
    /// one host request whose locale follows the language setting at the moment of the call.
    /// </summary>
    [Fact]
    public void Demo_with_no_reachable_date_server_shows_the_blocker_and_buy_buttons_open_links()
    {
        Game.Fresh();
        var demo = Game.Build<Demo_UI>();
        demo.Demo_Blocker.SetActive(false);
        // Switching the object off and on again reruns its enable-time code after the blocker was
        // hidden.
        demo.gameObject.SetActive(false);
        demo.gameObject.SetActive(true);
        Game.Run();
        Assert.True(demo.Demo_Blocker.activeSelf);
        Assert.Equal(Localisation.txt["Demo_Version_No_Connection"], demo.Demo_restant_text.text);

        demo.Go_Buy_famille_version();
        // The language is changed between the first and second buy calls, so request 0 carries
        // locale fr and request 1 carries locale de.
        PlayerPrefs.SetString("language", "german");
        demo.Go_Buy_PRO_version();
        demo.Go_Buy_all_version();
        Assert.Equal(3, Host.Requests.Count);
        Assert.Contains("buy/family?locale=fr", Host.Requests[0]);
        Assert.Contains("buy/pro?locale=de", Host.Requests[1]);
    }

    /// <summary>
    /// Binding a TcpListener to port 0 lets the system pick a free port, which is read back and
    /// released. An HttpListener is then started on that port. A background thread answers every
    /// request with the same UTF-8 body until the listener stops. The return value is the base URL
    /// without a trailing slash.
    /// </summary>
    static string Serve(string body, out HttpListener listener)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = listener = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        new Thread(() =>
        {
            try
            {
                while (server.IsListening)
                {
                    var context = server.GetContext();
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port;
    }

    /// <summary>
    /// Sets the local version and the famille edition, and points downloads.example at a local
    /// server serving the given text. It builds a dialog box with its modal hidden, then runs one
    /// frame so New_Version_UI can make its check. The caller owns the returned listener and must
    /// dispose it.
    /// </summary>
    static New_Version_UI Start_Version_Check(string served, out HttpListener listener, string local = "1.0.0")
    {
        Game.Fresh();
        Application.version = local;
        Initialization.Version = "famille";
        WebHosts.HostMap["downloads.example"] = Serve(served, out listener);
        // The modal starts hidden, so an active modal afterwards can only come from the version
        // check.
        Game.Build<Dialog_Box_UI>().modalPanelObject.SetActive(false);
        var check = Game.Build<New_Version_UI>();
        Game.Run();
        return check;
    }

    [Fact]
    public void A_newer_served_version_shows_the_panel_and_the_dialog_once()
    {
        // Served 9.9.9 against local 1.0.0: the version panel and the dialog both appear.
        var check = Start_Version_Check("9.9.9", out var listener);
        using (listener)
        {
            var dialog = Dialog_Box_UI.Instance();
            Assert.True(check.New_Version_Panel.activeSelf);
            Assert.Equal("9.9.9", check.New_Version_Text.text);
            Assert.True(dialog.modalPanelObject.activeSelf);

            // Pressing the dialog's second button and waiting one second replaces the question
            // with the "later" comment.
            dialog.button2.onClick.Invoke();
            Game.Run(1f);
            Assert.Equal(Localisation.txt["Dialog_NewVersionAvailable_Later_Comment"], dialog.question.text);

            check.Click_Download_Button();
            // The downloaded file name ends with the famille edition set in Start_Version_Check,
            // and the served version is stored as Next_Version.
            Assert.EndsWith("_windows_famille.exe", Host.Requests.Single());
            Assert.Equal("9.9.9", PlayerPrefs.GetString("Next_Version"));
        }
    }

    [Fact]
    public void A_served_version_with_a_two_digit_part_is_newer_than_a_one_digit_one()
    {
        // Local 1.9 and served 1.10: comparing the text would rank 1.9 higher, so the panel
        // appearing shows the parts are compared as numbers, 10 against 9.
        var check = Start_Version_Check("1.10", out var listener, "1.9");
        using (listener)
        {
            Assert.True(check.New_Version_Panel.activeSelf);
            Assert.True(Dialog_Box_UI.Instance().modalPanelObject.activeSelf);
        }
    }

    [Fact]
    public void The_same_served_version_shows_nothing()
    {
        // Served and local are both 1.0.0, so neither the panel nor the dialog opens.
        var check = Start_Version_Check("1.0.0", out var listener);
        using (listener)
        {
            Assert.False(check.New_Version_Panel.activeSelf);
            Assert.False(Dialog_Box_UI.Instance().modalPanelObject.activeSelf);
        }
    }
}
