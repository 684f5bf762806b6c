namespace MILELOR.ViewModel.Socket
{
    /// <summary>
    /// {
    //"fpdm":"下载申请发票代码",
    //"fphm":"下载申请发票号码",
    //"je":"不含税金额",
    //"se":"下载申请发票税额",
    //"kprq":"开票日期",
    //"xfsh":"下载申请发票销方税号",
    //"xfmc":"下载申请发票销方名称",
    //"dkzt":"抵扣状态：0：未抵扣|1：已抵扣",
    //"skssq":"本次抵扣统计的抵扣期"，
    //"checkStatus ":"false",
    //"dksj":"抵扣日期",
    //"fplx":"发票类型",
    //"fpzt":"发票状态",
    //"sbyy":"失败原因"
    //}
    /// </summary>
    public class FpdkztResultViewModel : BaseFpResultViewModel
    {

    }
}
