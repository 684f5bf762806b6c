using System.Collections.Generic;

namespace MILELOR.Socket
{
    /// <summary>
    /// One request over the socket and its reply.
    /// </summary>
    public class TaskSocketMessage
    {
        public TaskSocketMessage()
        {
            parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// The reply's JSON.
        /// </summary>
        public string content { get; set; }

        /// <summary>
        /// The request's fields by name.
        /// </summary>
        public Dictionary<string, string> parameters { get; set; }

        /// <summary>
        /// True once the reply is in.
        /// </summary>
        public bool async { get; set; }
    }
}
