using MILELOR.Common;
using MILELOR.ViewModel.Socket;

namespace MILELOR.Socket
{
    public class SocketHelper
    {
        /// <summary>
        /// The reply as a result of T, null where it is not one.
        /// </summary>
        public static ContentResultViewModel<T> ResolveObjectResult<T>(string content)
        {
            return SerializeHelper.FromJson<ContentResultViewModel<T>>(content);
        }
    }
}
