// Stand-in for the tax service, which cannot be had here: its HTTP API (sessions, captchas,
// login, password change) and its socket server (invoice deduction), on 127.0.0.1, with its
// state in memory. Asked as localhost, its HTTP API answers as the service's ASP.NET pages do:
// each path ends with /Default.aspx and the session cookie is ASP.NET_SessionId. It prints what
// it does, each captcha's text included.
// Start: mono TaxServer.exe [httpPort=8081] [socketPort=8082]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MILELOR.ViewModel.Http;
using MILELOR.ViewModel.Socket;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TaxServer
{
    public class TaxServer
    {
        /// <summary>The key that the client signs the password change with.</summary>
        private const string SignKey = "SIGN_KEY_PLACEHOLDER";

        private static readonly Random random = new Random();

        private readonly object sync = new object();

        /// <summary>Account name: password and what login answers.</summary>
        private readonly Dictionary<string, KeyValuePair<string, LoginResultViewModel>> accounts = new Dictionary<string, KeyValuePair<string, LoginResultViewModel>>
        {
            { "admin", new KeyValuePair<string, LoginResultViewModel>("123456", new LoginResultViewModel { yhId = 1, yhZh = "admin", yhMc = "企业用户", yhLx = 1, sh = "91110108MA01ABCD2X", dqbm = "1100", zt = 1 }) },
            { "web", new KeyValuePair<string, LoginResultViewModel>("123456", new LoginResultViewModel { yhId = 2, yhZh = "web", yhMc = "网页用户", yhLx = 2, sh = "91110108MA01ABCD2X", dqbm = "1100", zt = 1 }) }
        };

        /// <summary>Session id: the account logged in there, "" before login.</summary>
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        /// <summary>Session id: the text of its last captcha.</summary>
        public readonly Dictionary<string, string> captchas = new Dictionary<string, string>();

        /// <summary>Invoice code/number: the period it was deducted into.</summary>
        private readonly Dictionary<string, string> deducted = new Dictionary<string, string>();

        private readonly List<TcpClient> clients = new List<TcpClient>();

        private HttpListener http;

        private TcpListener socket;

        public static void Main(string[] args)
        {
            var server = new TaxServer();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 8081, args.Length > 1 ? int.Parse(args[1]) : 8082);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int httpPort, int socketPort)
        {
            http = new HttpListener();
            http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", httpPort));
            http.Prefixes.Add(string.Format("http://localhost:{0}/", httpPort));
            http.Start();
            socket = new TcpListener(IPAddress.Loopback, socketPort);
            socket.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Start();
            new Thread(ServeHttp) { IsBackground = true }.Start(http);
            new Thread(ServeSocket) { IsBackground = true }.Start(socket);
            Log("HTTP on 127.0.0.1:{0}, socket on 127.0.0.1:{1}", httpPort, socketPort);
        }

        public void Stop()
        {
            http.Close();
            socket.Stop();
            lock (sync)
            {
                clients.ForEach(c => c.Close());
                clients.Clear();
            }
            Log("stopped");
        }

        private static void Log(string format, params object[] args)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + string.Format(format, args));
        }

        private void ServeHttp(object listener)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = ((HttpListener)listener).GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Log("HTTP error: {0}", e.Message);
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            bool aspNet = request.Url.Host == "localhost";
            Cookie cookie = request.Cookies[aspNet ? "ASP.NET_SessionId" : "SESSION"];
            string path = request.Url.AbsolutePath;
            if (aspNet)
            {
                path = path.EndsWith("/Default.aspx") ? path.Substring(0, path.Length - "/Default.aspx".Length) : "";
            }
            string session = cookie == null ? "" : cookie.Value;
            var form = new Dictionary<string, string>();
            foreach (string pair in new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd().Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=');
                form[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
            }
            byte[] body;
            string type = "application/json;charset=UTF-8";
            lock (sync)
            {
                switch (path)
                {
                    case "/xqyb/api/yhxx/session/id/get":
                        session = Guid.NewGuid().ToString("N");
                        sessions[session] = "";
                        Log("session {0}", session);
                        body = Reply(true, session, "");
                        break;
                    case "/xqyb/api/system/getYzm":
                        if (!sessions.ContainsKey(session))
                        {
                            body = Reply<string>(false, null, "会话已失效");
                            break;
                        }
                        string text = new string(Enumerable.Range(0, 4).Select(i => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[random.Next(32)]).ToArray());
                        captchas[session] = text;
                        Log("captcha of session {0}: {1}", session, text);
                        body = DrawCaptcha(text);
                        type = "image/png";
                        break;
                    case "/xqyb/api/yhxx/login":
                        body = Login(session, Value(form, "yhZh"), Value(form, "yhMm"), Value(form, "yzm"));
                        break;
                    case "/xqyb/api/yhxx/changePass":
                        body = ChangePass(session, form);
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        body = new byte[0];
                        break;
                }
            }
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private byte[] Login(string session, string account, string password, string code)
        {
            string expected;
            if (!sessions.ContainsKey(session) || !captchas.TryGetValue(session, out expected) || !string.Equals(expected, code, StringComparison.OrdinalIgnoreCase))
            {
                Log("login {0}: wrong captcha", account);
                return Reply<LoginResultViewModel>(false, null, "验证码不正确");
            }
            KeyValuePair<string, LoginResultViewModel> entry;
            if (account == null || !accounts.TryGetValue(account, out entry) || entry.Key != password)
            {
                Log("login {0}: wrong account or password", account);
                return Reply<LoginResultViewModel>(false, null, "用户名或密码不正确");
            }
            sessions[session] = account;
            Log("login {0} in session {1}", account, session);
            return Reply(true, entry.Value, "");
        }

        private byte[] ChangePass(string session, Dictionary<string, string> form)
        {
            string signed = string.Format("newPassword={0}&oldPassword={1}&signatureNonce={2}&timestamp={3}", Value(form, "newPassword"), Value(form, "oldPassword"), Value(form, "signatureNonce"), Value(form, "timestamp"));
            string sign;
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(SignKey)))
            using (MD5 md5 = MD5.Create())
            {
                sign = BitConverter.ToString(md5.ComputeHash(hmac.ComputeHash(Encoding.UTF8.GetBytes(signed)))).Replace("-", "");
            }
            string account;
            if (sign != Value(form, "sign"))
            {
                Log("password change: wrong sign");
                return Reply<ChangePwdResultViewModel>(false, null, "签名不正确");
            }
            if (!sessions.TryGetValue(session, out account) || account == "")
            {
                Log("password change: not logged in");
                return Reply<ChangePwdResultViewModel>(false, null, "请先登录");
            }
            if (accounts[account].Key != Value(form, "oldPassword"))
            {
                Log("password change of {0}: wrong old password", account);
                return Reply<ChangePwdResultViewModel>(false, null, "原始密码不正确，请重试");
            }
            accounts[account] = new KeyValuePair<string, LoginResultViewModel>(Value(form, "newPassword"), accounts[account].Value);
            Log("password change of {0}: done", account);
            return Reply<ChangePwdResultViewModel>(true, null, "密码修改成功");
        }

        private static string Value(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : null;
        }

        private static byte[] Reply<T>(bool success, T data, string message)
        {
            var result = new HttpResultViewModel<T> { success = success, data = data, msgs = new List<HttpMsgResultViewModel>(), scripts = new List<string>() };
            if (message != "")
            {
                result.msgs.Add(new HttpMsgResultViewModel { code = success ? "0" : "1", type = success ? "info" : "error", content = message });
            }
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
        }

        private static byte[] DrawCaptcha(string text)
        {
            using (var bitmap = new Bitmap(90, 32))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < 4; i++)
                {
                    graphics.DrawLine(Pens.LightGray, random.Next(90), random.Next(32), random.Next(90), random.Next(32));
                }
                graphics.DrawString(text, font, Brushes.DarkBlue, 8, 3);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private void ServeSocket(object listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = ((TcpListener)listener).AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (sync)
                {
                    clients.Add(client);
                }
                new Thread(Converse) { IsBackground = true }.Start(client);
            }
        }

        /// <summary>
        /// One JSON line in, one JSON line out, until the client goes.
        /// </summary>
        private void Converse(object state)
        {
            var client = (TcpClient)state;
            try
            {
                var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string reply;
                    lock (sync)
                    {
                        reply = JsonConvert.SerializeObject(Deduct(JObject.Parse(line)));
                    }
                    writer.WriteLine(reply);
                }
            }
            catch (Exception e)
            {
                Log("socket: {0}", e.Message);
            }
            client.Close();
        }

        private ContentResultViewModel<FpdkResultViewModel> Deduct(JObject line)
        {
            var request = line.ToObject<FpdkRequestViewModel>();
            string account;
            if ((string)line["kind"] != "Fpdk")
            {
                Log("socket: unknown request {0}", line["kind"]);
                return new ContentResultViewModel<FpdkResultViewModel> { code = "400", message = "不支持的请求" };
            }
            if (request.serverToken == null || !sessions.TryGetValue(request.serverToken, out account) || account == "")
            {
                Log("deduction of {0}/{1}: token refused", request.fpdm, request.fphm);
                return new ContentResultViewModel<FpdkResultViewModel> { code = "401", message = "serverToken无效，请重新登录" };
            }
            string key = request.fpdm + "/" + request.fphm;
            string message = "抵扣成功";
            if (deducted.ContainsKey(key))
            {
                message = "该发票已于" + deducted[key] + "抵扣，不能重复抵扣";
            }
            else
            {
                deducted[key] = request.skssq;
            }
            Log("deduction of {0} into {1} by {2}: {3}", key, request.skssq, account, message);
            var data = new FpdkResultViewModel { fpdm = request.fpdm, fphm = request.fphm, skssq = deducted[key], dkzt = "1", dksj = DateTime.Now.ToString("yyyy-MM-dd") };
            return new ContentResultViewModel<FpdkResultViewModel> { code = "200", message = message, data = data };
        }
    }
}
