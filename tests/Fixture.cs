/*
 * Keeps the state every test shares, and the helpers that drive the forms from a test. The static
 * constructor starts Server once, the first time Fixture is used; the assembly attribute turns off
 * parallel runs, because all tests share CookieCommon's static session, the Server, the paper
 * folder and test.db. NewCaptcha and Login open a session and answer its captcha from the Server's
 * own table. Pump and Dialogs keep the WinForms message loop running while a form works. LayPaper
 * writes the pages a scan will read, Invoice builds the text those pages encode, and Sql reads or
 * changes test.db directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MILELOR.MainFrame;
using MILELOR.ViewModel.Http;
using Mono.Data.Sqlite;
using Xunit;
using ZXing;
using ZXing.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MILELOR.Tests
{
    /// <summary>
    /// The tax service's stand-in on the test settings' ports, and what the tests share.
    /// </summary>
    public static class Fixture
    {
        public static readonly TaxServer.TaxServer Server = new TaxServer.TaxServer();

        public static readonly string Paper = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "paper");

        static Fixture()
        {
            Server.Start(18081, 18082);
        }

        /// <summary>A new session, and its captcha's text.</summary>
        public static string NewCaptcha()
        {
            CookieCommon.Init();
            CookieCommon.GetCodeImage();
            // Reads CookieCommon's private static _cookie by reflection; the part after '=' is the
            // key under which Server.captchas holds this session's captcha text.
            string cookie = (string)typeof(CookieCommon).GetField("_cookie", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return Server.captchas[cookie.Split('=')[1]];
        }

        public static bool Login(string account, string password, out string message)
        {
            // Every call opens a new session and sends its correct captcha, so only the account
            // and password decide the result.
            return CookieCommon.Login(new LoginRequestViewModel { yhZh = account, yhMm = password, yzm = NewCaptcha() }, out message);
        }

        public static void Login()
        {
            string message;
            Assert.True(Login("admin", "123456", out message), message);
        }

        public static T Field<T>(object owner, string name)
        {
            // Finds only a non-public instance field declared on the owner's own type; a wrong
            // name gives a null FieldInfo and a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Runs the form's messages until the condition holds.</summary>
        public static void Pump(Func<bool> condition)
        {
            // Allows 60 seconds. Each round handles the pending window messages and sleeps 10 ms,
            // so BackgroundWorker completion events posted to this thread can run.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Does the action and closes each dialog that it opens; gives their labels' texts.</summary>
        public static List<string> Dialogs(Action action)
        {
            var texts = new List<string>();
            // A WinForms timer ticks on this thread, only while messages are pumped, for example
            // inside a modal dialog's own loop or during Pump.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // At most one modal form is closed per tick, and the loop returns at once
                    // rather than keep walking OpenForms while it changes. Only Labels placed
                    // directly on the form are read.
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.Modal)
                        {
                            foreach (Control control in form.Controls)
                                if (control is Label)
                                    texts.Add(control.Text);
                            form.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>Lays pages on the scanner's paper: an A4 page at 150 dpi for each text, with
        /// the text's QR code where the invoice's code is (none for null), turned as asked.</summary>
        public static void LayPaper(params object[] pages)
        {
            // Removes earlier pages, so the folder holds just the ones laid now.
            if (Directory.Exists(Paper))
                Directory.Delete(Paper, true);
            Directory.CreateDirectory(Paper);
            var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 100, Height = 100, Margin = 0 } };
            // Arguments come in pairs, a text (or null) and a RotateFlipType; i steps by 2, so the
            // files are page0, page2, page4 and so on. An odd count makes the read of pages[i + 1]
            // throw.
            for (int i = 0; i < pages.Length; i += 2)
            {
                // 1240 by 1754 pixels is A4 at 150 dpi: 8.27 in × 150 ≈ 1240 and 11.69 in × 150 ≈
                // 1754.
                using (var page = new Bitmap(1240, 1754))
                {
                    using (Graphics graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        if (pages[i] != null)
                            using (Bitmap code = writer.Write((string)pages[i]))
                                graphics.DrawImage(code, 117, 60, code.Width, code.Height);
                    }
                    // Turning happens after the code is drawn, so the whole page, code included,
                    // lies turned.
                    page.RotateFlip((RotateFlipType)pages[i + 1]);
                    page.Save(Path.Combine(Paper, "page" + i + ".png"), ImageFormat.Png);
                }
            }
        }

        public static string Invoice(string code, string number)
        {
            // Comma-separated text with the code and number as the third and fourth fields; every
            // other field is fixed.
            return string.Format("01,04,{0},{1},100.00,20261201,12345678901234567890,ABCD", code, number);
        }

        public static object Sql(string sql)
        {
            // Opens a new connection to test.db in the base directory for each call.
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db")))
            {
                connection.Open();
                // Returns the first column of the first row, or null; SQLite's COUNT(*) comes back
                // as a long.
                using (var command = new SqliteCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }
    }
}
