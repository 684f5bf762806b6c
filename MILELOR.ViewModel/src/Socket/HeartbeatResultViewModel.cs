using MILELOR.ViewModel.ISocket;

namespace MILELOR.ViewModel.Socket
{
    /// <summary>
    ///{"success":1}
    /// </summary>
    public class HeartbeatResultViewModel : IResultViewModel
    {
        /// <summary>
        /// 1成功 2无公司信息(数据委托方没有向数据受托方发送公司信息) 3失效（心跳失效）
        /// </summary>
        public int success { get; set; }
    }
}
