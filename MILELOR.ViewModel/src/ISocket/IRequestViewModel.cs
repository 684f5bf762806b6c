/*
 * Contract for socket requests; implementers need only a settable serverToken string.
 */
namespace MILELOR.ViewModel.ISocket
{
    public interface IRequestViewModel
    {
        /// <summary>
        /// 服务器Token，公司信息包含serverToken，其他请求需要
        /// </summary>
        string serverToken { get; set; }
    }
}
