/*
 * Generic envelope for HTTP responses: a typed data payload, a success flag, a list of scripts, a
 * cause string and a list of messages, each message holding a code, type and content.
 */
using System.Collections.Generic;

namespace MILELOR.ViewModel.Http
{
    public class HttpResultViewModel<T>
    {
        public T data { get; set; }
        public List<HttpMsgResultViewModel> msgs { get; set; }
        public bool success { get; set; }
        public List<string> scripts { get; set; }
        public string cause;
    }

    public class HttpMsgResultViewModel
    {
        public string code { get; set; }

        public string type { get; set; }

        public string content { get; set; }
    }
}
