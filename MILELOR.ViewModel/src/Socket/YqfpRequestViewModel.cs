namespace MILELOR.ViewModel.Socket
{
    /// <summary>
    /// 逾期发票
    /// </summary>
    public class YqfpRequestViewModel : BaseRequestViewModel
    {
    }
}
