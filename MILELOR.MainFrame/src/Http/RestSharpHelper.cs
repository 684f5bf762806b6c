using System.Collections.Generic;
using RestSharp;

namespace MILELOR.Http
{
    public class RestSharpHelper
    {
        /// <summary>
        /// GET with the parameters in the query; the body as text.
        /// </summary>
        public static string GetForm(string url, Dictionary<string, string> parameters, Dictionary<string, string> headers, Dictionary<string, string> cookies)
        {
            return Execute(url, Method.GET, parameters, headers, cookies).Content;
        }

        /// <summary>
        /// GET with the parameters in the query; the body as bytes, null where none came.
        /// </summary>
        public static byte[] GetFormForBytes(string url, Dictionary<string, string> parameters, Dictionary<string, string> headers, Dictionary<string, string> cookies)
        {
            return Execute(url, Method.GET, parameters, headers, cookies).RawBytes;
        }

        /// <summary>
        /// POST with the parameters as a form; the body as text.
        /// </summary>
        public static string PostForm(string url, Dictionary<string, string> parameters, Dictionary<string, string> headers, Dictionary<string, string> cookies)
        {
            return Execute(url, Method.POST, parameters, headers, cookies).Content;
        }

        private static IRestResponse Execute(string url, Method method, Dictionary<string, string> parameters, Dictionary<string, string> headers, Dictionary<string, string> cookies)
        {
            var client = new RestClient(url);
            var request = new RestRequest(method);
            foreach (var parameter in parameters)
            {
                request.AddParameter(parameter.Key, parameter.Value);
            }
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    request.AddHeader(header.Key, header.Value);
                }
            }
            if (cookies != null)
            {
                foreach (var cookie in cookies)
                {
                    request.AddCookie(cookie.Key, cookie.Value);
                }
            }
            return client.Execute(request);
        }
    }
}
