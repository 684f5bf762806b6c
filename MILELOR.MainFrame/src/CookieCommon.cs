/*
 * Keeps the server session cookie and the logged-in user state in static fields, and wraps the
 * HTTP calls that need that cookie. RefreshCookie asks the server for a session id and stores it
 * as one "name=value" string. GetCookie refetches it when empty, and GetCookies splits it into a
 * one-entry dictionary that is sent with the captcha, login and password-change requests. A
 * successful Login copies the account name and cookie into userIdentity, and the login result plus
 * the session id into socketRequestVM. Callers read both through shared references, and Clear
 * resets them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using MILELOR.Common;
using MILELOR.DBEntity;
using MILELOR.Http;
using MILELOR.ViewModel.Http;
using MILELOR.ViewModel.Socket;
using log4net;

namespace MILELOR.MainFrame {
    public class CookieCommon {
        /// <summary>
        /// Read once from app settings. When it contains "localhost", every endpoint gets
        /// "/Default.aspx" appended and the cookie name becomes ASP.NET_SessionId instead of
        /// SESSION.
        /// </summary>
        private static readonly string httpServer = ConfigHelper.ConfigGetValue("HttpServer", ConfigHelper.ConfigType.AppSettings);

        /// <summary>
        /// Holds "name=value", for example "SESSION=abc123"; an empty string means there is no
        /// session.
        /// </summary>
        private static string _cookie = "";

        /// <summary>
        /// Returned by reference from GetUserIdentity and changed in place, so any holder sees the
        /// results of login and Clear.
        /// </summary>
        private static readonly CookieModel userIdentity = new CookieModel {
            Name = "UserIdentity",
            Value = ""
        };

        private static readonly ILog logger = LogManager.GetLogger(typeof (CookieCommon));

        /// <summary>
        /// Shared in place like userIdentity; serverToken gets only the value half of the cookie.
        /// </summary>
        private static readonly BaseRequestViewModel socketRequestVM = new BaseRequestViewModel() {
            sh = "",
            dqbm = "",
            serverToken = ""
        };

        public static void Init() {
            RefreshCookie();
        }

        /// <summary>
        /// Makes one refresh attempt per call while empty; if that fails, "" is returned.
        /// </summary>
        private static string GetCookie() {
            if (string.IsNullOrEmpty(_cookie)) {
                RefreshCookie();
            }
            return _cookie;
        }

        /// <summary>
        /// "SESSION=abc" gives {"SESSION": "abc"}. An empty cookie splits into one part and yields
        /// an empty dictionary. Only the text between the first and second '=' becomes the value.
        /// </summary>
        private static Dictionary<String, String> GetCookies() {
            String[] parts = GetCookie().Split('=');
            if (parts.Length < 2) {
                return new Dictionary<String, String>();
            }
            var cookies = new Dictionary<String, String>();
            cookies.Add(parts[0], parts[1]);
            return cookies;
        }

        public static void RefreshCookie() {
            try {
                string url = string.Format("{0}/xqyb/api/yhxx/session/id/get{1}", httpServer, (httpServer.Contains("localhost") ? "/Default.aspx" : ""));
                // Sends a new random value on each call, so repeated requests differ.
                var parms = ReflectionHelper.ToDictionary(new {
                    timestamp = RandomHelper.NewRandomLong()
                });
                string json = RestSharpHelper.GetForm(url, parms, null, null);
                // The data field of the JSON envelope is taken as the session id; a null parse
                // result throws here and lands in the catch.
                string sessionId = SerializeHelper.FromJson<HttpResultViewModel<string>>(json).data;
                _cookie = string.Format("{0}={1}", (httpServer.Contains("localhost") ? "ASP.NET_SessionId" : "SESSION"), sessionId);
            } catch (Exception e) {
                logger.Fatal(e);
                _cookie = "";
            }
        }

        public static void RefreshUserIdentity(string userName) {
            userIdentity.Value = userName;
            // Token is the full "name=value" string; GetCookie may trigger a refresh if the cookie
            // is empty.
            userIdentity.Token = GetCookie();
        }
        
        private static void RefreshSocketRequestVM(LoginResultViewModel loginResultVM) {
            socketRequestVM.sh = loginResultVM.sh;
            socketRequestVM.dqbm = loginResultVM.dqbm;
            // The ?? covers an empty dictionary, which leaves serverToken as "".
            socketRequestVM.serverToken = GetCookies().Values.FirstOrDefault() ?? "";
        }

        private static void ClearUserIdentity() {
            userIdentity.Value = "";
            userIdentity.Token = "";
        }
        private static void ClearSocketRequestVM(){
            socketRequestVM.sh = "";
            socketRequestVM.dqbm = "";
            socketRequestVM.serverToken = "";
        }

        public static BaseRequestViewModel GetSocketRequestVM() {
            return socketRequestVM;
        }

        public static CookieModel GetUserIdentity() {
            return userIdentity;
        }


        /// <summary>
        /// True once RefreshUserIdentity has stored a non-empty name, until Clear runs.
        /// </summary>
        public static bool IsUserIdentity() {
            return !string.IsNullOrEmpty(userIdentity.Value);
        }


        public static Image GetCodeImage() {
            string url = string.Format("{0}/xqyb/api/system/getYzm{1}", httpServer, (httpServer.Contains("localhost") ? "/Default.aspx" : ""));
            var parms = ReflectionHelper.ToDictionary(new {
                timestamp = RandomHelper.NewRandomLong()
            });
            // Uses the same session cookie as the later Login request.
            var cookieList = GetCookies();
            byte[] data = RestSharpHelper.GetFormForBytes(url, parms, null, cookieList);
            try {
                // A null download reaches FromStream as a null stream; that throws, is caught, and
                // null is returned.
                return Image.FromStream(data == null ? null : new MemoryStream(data));
            } catch (Exception ex) {
                logger.Error(ex);
                return null;
            }
        }

        public static bool Login(LoginRequestViewModel vm, out string errorMessage) {
            errorMessage = "";
            // Checks account, password and captcha in that order and reports only the first empty
            // one.
            if (string.IsNullOrEmpty(vm.yhZh)) {
                errorMessage = "请正确填写用户名";
                return false;
            }
            if (string.IsNullOrEmpty(vm.yhMm)) {
                errorMessage = "请正确填写登录密码";
                return false;
            }
            if (string.IsNullOrEmpty(vm.yzm)) {
                errorMessage = "请正确填写验证码";
                return false;
            }

            string url = string.Format("{0}/xqyb/api/yhxx/login{1}", httpServer, (httpServer.Contains("localhost") ? "/Default.aspx" : ""));
            var parms = ReflectionHelper.ToDictionary(vm);
            var cookieList = GetCookies();
            string result = RestSharpHelper.PostForm(url, parms, null, cookieList);
            HttpResultViewModel<LoginResultViewModel> ret = SerializeHelper.FromJson<HttpResultViewModel<LoginResultViewModel>>(result);
            if (ret == null) {
                errorMessage = "用户名或密码不正确";
                return false;
            }
            // The first server message becomes the error text even on success; the checks below
            // may overwrite it.
            if (ret.msgs.Count > 0) {
                errorMessage = ret.msgs[0].content;
            }
            // An account type other than 1 is refused even if success is true, before any state is
            // stored.
            if (ret.data != null &&ret.data.yhLx !=1)
            {
                errorMessage = "没有客户端登录权限";
                return false;
            }
            // Identity and socket state are filled in only on success.
            if (ret.success) {
                RefreshUserIdentity(vm.yhZh);
                RefreshSocketRequestVM(ret.data);
            } else {
                if (string.IsNullOrEmpty(errorMessage)) {
                    errorMessage = "用户名或密码不正确";
                }
            }
            return ret.success;
        }

        /// <summary>
        /// Leaves _cookie untouched, so the same session is reused by the next login.
        /// </summary>
        public static void Clear() {
            ClearUserIdentity();
            ClearSocketRequestVM();
        }

        public static bool ChangePwd(string newPwd, string oldPwd, out string msgs) {
            msgs = string.Empty;
            //先做签名处理，再提交服务器验证
            var sb = new StringBuilder();
            // Builds the signed text as newPassword, oldPassword, signatureNonce, timestamp in
            // that fixed order.
            sb.Append("newPassword=" + newPwd);
            sb.Append("&oldPassword=" + oldPwd);
            //随机数
            string nonce = RandomHelper.NewRandomLong().ToString();
            sb.Append("&signatureNonce=" + nonce);
            //生成时间戳
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            timestamp = timestamp.Replace(' ', 'T');
            timestamp += "Z";
            sb.Append("&timestamp=" + timestamp);
            //使用HMACSHA1算法进行加密
            var hmacsha1 = new System.Security.Cryptography.HMACSHA1();
            hmacsha1.Key = Encoding.UTF8.GetBytes("SIGN_KEY_PLACEHOLDER");
            var byteArray = Encoding.UTF8.GetBytes(sb.ToString());
            var hashValue = hmacsha1.ComputeHash(byteArray);
            //使用md5进行加密
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Hashes the 20-byte HMAC-SHA1 result again with MD5, giving 16 bytes.
            var md5hb = md5.ComputeHash(hashValue);
            //得到sign(签名结果)
            string sign = BitConverter.ToString(md5hb).Replace("-", "");
            //构造http请求需要的参数
            var parms = new Dictionary<string, string>();
            parms.Add("newPassword", newPwd);
            parms.Add("oldPassword", oldPwd);
            // Timestamp and nonce are sent with the exact values that were signed above.
            parms.Add("timestamp", timestamp);
            parms.Add("signatureNonce", nonce);
            parms.Add("sign", sign);
            var cookieList = GetCookies();
            string url = string.Format("{0}/xqyb/api/yhxx/changePass{1}", httpServer, (httpServer.Contains("localhost") ? "/Default.aspx" : ""));
            string result =RestSharpHelper.PostForm(url, parms, null, cookieList);
            HttpResultViewModel<ChangePwdResultViewModel> ret = SerializeHelper.FromJson<HttpResultViewModel<ChangePwdResultViewModel>>(result);
            // An unparseable reply is reported as a wrong original password.
            if (ret == null) {
                msgs = "原始密码不正确，请重试";
                return false;
            }
            if (ret.msgs.Count > 0) {
                msgs = ret.msgs[0].content;
            }
            // msgs may hold a server message even when this returns true.
            return ret.success;
        }
    }
}
