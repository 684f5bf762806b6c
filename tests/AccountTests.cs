/*
 * Checks the login flow kept in CookieCommon's static state against the Server that Fixture
 * starts: the captcha image on the main form, refused logins, the identity and socket request a
 * good login sets, password change and Clear. Each test reads or replaces the same static session,
 * so a test may depend on clearing or logging in first. Tests that stop the Server restart it in a
 * finally block on the same ports as Fixture's static constructor, so later tests still reach it.
 */
using System.Windows.Forms;
using MILELOR.MainFrame;
using MILELOR.ViewModel.Http;
using Xunit;

namespace MILELOR.Tests
{
    public class AccountTests
    {
        [Fact]
        public void StartShowsTheCaptchaAndWithoutServerStaysEmpty()
        {
            // Gets a fresh session while the Server runs, so the form built next is expected to
            // show an image in picCode.
            Fixture.NewCaptcha();
            using (var form = new xfrmMain())
            {
                Assert.NotNull(Fixture.Field<PictureBox>(form, "picCode").Image);
            }
            Fixture.Server.Stop();
            try
            {
                // With the Server stopped, a new session and a new form must leave picCode without
                // an image.
                CookieCommon.Init();
                using (var form = new xfrmMain())
                {
                    Assert.Null(Fixture.Field<PictureBox>(form, "picCode").Image);
                }
            }
            finally
            {
                Fixture.Server.Start(18081, 18082);
            }
        }

        [Fact]
        public void LoginAsksForEachEmptyField()
        {
            string message;
            // Each request leaves out exactly one of yhZh, yhMm and yzm, in that order, and each
            // gets its own message.
            Assert.False(CookieCommon.Login(new LoginRequestViewModel { yhMm = "1", yzm = "1" }, out message));
            Assert.Equal("请正确填写用户名", message);
            Assert.False(CookieCommon.Login(new LoginRequestViewModel { yhZh = "admin", yzm = "1" }, out message));
            Assert.Equal("请正确填写登录密码", message);
            Assert.False(CookieCommon.Login(new LoginRequestViewModel { yhZh = "admin", yhMm = "1" }, out message));
            Assert.Equal("请正确填写验证码", message);
        }

        [Fact]
        public void LoginRefusesWrongPasswordCaptchaAndAccountWithoutClientRight()
        {
            string message;
            // Clears any login left by an earlier test, so the final IsUserIdentity check measures
            // only these refused attempts.
            CookieCommon.Clear();
            Assert.False(Fixture.Login("admin", "wrong", out message));
            Assert.Equal("用户名或密码不正确", message);
            Fixture.NewCaptcha();
            // The fresh captcha is not sent; the fixed "0000" goes instead, and the reply is the
            // captcha message rather than the password one.
            Assert.False(CookieCommon.Login(new LoginRequestViewModel { yhZh = "admin", yhMm = "123456", yzm = "0000" }, out message));
            Assert.Equal("验证码不正确", message);
            // Right password, but the "web" account lacks the client right, so the login is still
            // refused.
            Assert.False(Fixture.Login("web", "123456", out message));
            Assert.Equal("没有客户端登录权限", message);
            Assert.False(CookieCommon.IsUserIdentity());
        }

        [Fact]
        public void LoginSetsTheIdentityAndTheSocketRequest()
        {
            Fixture.Login();
            Assert.Equal("admin", CookieCommon.GetUserIdentity().Value);
            Assert.Equal("91110108MA01ABCD2X", CookieCommon.GetSocketRequestVM().sh);
            Assert.Equal("1100", CookieCommon.GetSocketRequestVM().dqbm);
            // The identity's Token is the session cookie built from the socket request's
            // serverToken.
            Assert.Equal("ASP.NET_SessionId=" + CookieCommon.GetSocketRequestVM().serverToken, CookieCommon.GetUserIdentity().Token);
        }

        [Fact]
        public void ChangePasswordChecksTheOldOne()
        {
            string message;
            Fixture.Login();
            // The new password comes first and the old one second; a wrong old one is refused.
            Assert.False(CookieCommon.ChangePwd("654321", "wrong", out message));
            Assert.Equal("原始密码不正确，请重试", message);
            Assert.True(CookieCommon.ChangePwd("654321", "123456", out message));
            Assert.Equal("密码修改成功", message);
            Assert.False(Fixture.Login("admin", "123456", out message));
            Assert.True(Fixture.Login("admin", "654321", out message));
            // Sets the password back, since Fixture.Login() and other tests log in with 123456.
            Assert.True(CookieCommon.ChangePwd("123456", "654321", out message));
        }

        [Fact]
        public void LogoutEmptiesIdentityAndSocketRequest()
        {
            Fixture.Login();
            CookieCommon.Clear();
            Assert.False(CookieCommon.IsUserIdentity());
            // After Clear the tokens and sh are empty strings, not null.
            Assert.Equal("", CookieCommon.GetUserIdentity().Token);
            Assert.Equal("", CookieCommon.GetSocketRequestVM().serverToken);
            Assert.Equal("", CookieCommon.GetSocketRequestVM().sh);
        }
    }
}
