/*
 * Plain holder of a cookie's name and value plus a token.
 */
namespace MILELOR.DBEntity
{
    public class CookieModel
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Token { get; set; }
    }
}
