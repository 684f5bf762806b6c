/*
 * Common socket request base implementing IRequestViewModel; derived requests inherit sh, dqbm and
 * serverToken from it.
 */
using MILELOR.ViewModel.ISocket;

namespace MILELOR.ViewModel.Socket
{
    public class BaseRequestViewModel : IRequestViewModel
    {
        public string sh { get; set; }

        public string dqbm { get; set; }

        /// <summary>
        /// 服务器Token，公司信息包含serverToken，其他请求需要
        /// </summary>
        public string serverToken { get; set; }
    }
}
