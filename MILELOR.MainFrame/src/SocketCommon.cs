using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using MILELOR.Common;
using MILELOR.Socket;
using MILELOR.ViewModel.ISocket;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;

namespace MILELOR.MainFrame
{
    /// <summary>
    /// The socket to the tax service: each request goes out as one JSON line, its kind (the class
    /// name less "RequestViewModel") and its fields, and one JSON line comes back.
    /// </summary>
    public class SocketCommon
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(SocketCommon));

        private static TcpClient client;

        private static StreamReader reader;

        private static StreamWriter writer;

        private static Action<TaskSocketMessage> successCallback;

        private static Action<Exception> errorCallback;

        private static TaskSocketMessage currentTaskSocketMessage = new TaskSocketMessage();

        public static TaskSocketMessage CurrentTaskSocketMessage
        {
            get { return currentTaskSocketMessage; }
        }

        /// <summary>
        /// Connects to the socket server of the settings; a failure is logged.
        /// </summary>
        public static void Init()
        {
            try
            {
                Connect();
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        private static void Connect()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
            var tcpClient = new TcpClient(ConfigHelper.ConfigGetValue("SocketHost", ConfigHelper.ConfigType.AppSettings),
                Convert.ToInt32(ConfigHelper.ConfigGetValue("SocketPort", ConfigHelper.ConfigType.AppSettings)));
            NetworkStream stream = tcpClient.GetStream();
            reader = new StreamReader(stream, Encoding.UTF8);
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            client = tcpClient;
        }

        public static void BeforeSend(Action<TaskSocketMessage> success, Action<Exception> error)
        {
            successCallback = success;
            errorCallback = error;
        }

        /// <summary>
        /// Sends the request and waits for its reply, then calls the success callback, or the
        /// error callback with the exception, on the caller's thread.
        /// </summary>
        public static void Send(IRequestViewModel request)
        {
            var message = new TaskSocketMessage { parameters = ReflectionHelper.ToDictionary(request) };
            currentTaskSocketMessage = message;
            try
            {
                if (client == null)
                {
                    Connect();
                }
                JObject line = JObject.FromObject(request);
                line.AddFirst(new JProperty("kind", request.GetType().Name.Replace("RequestViewModel", "")));
                writer.WriteLine(line.ToString(Formatting.None));
                message.content = reader.ReadLine();
                if (message.content == null)
                {
                    throw new IOException("服务器已断开连接");
                }
                message.async = true;
            }
            catch (Exception e)
            {
                logger.Error(e);
                if (errorCallback != null)
                {
                    errorCallback(e);
                }
                return;
            }
            if (successCallback != null)
            {
                successCallback(message);
            }
        }
    }
}
