/*
 * Shared result base plus one list-flagged subclass. BaseFpResultViewModel implements
 * IResultViewModel with thirteen string fields and the checkStatus flag, all defaulted by its
 * constructor. FpdkResultViewModel, FpdkztResultViewModel and YqfpResultViewModel inherit these
 * fields unchanged.
 */
using MILELOR.ViewModel.ISocket;

namespace MILELOR.ViewModel.Socket
{
    public class BaseFpResultViewModel : IResultViewModel
    {
        /// <summary>
        /// Because strings start empty and checkStatus starts false, fields that are never assigned
        /// on an instance built here read as empty or unchecked instead of null.
        /// </summary>
        public BaseFpResultViewModel()
        {
            fpdm = "";
            fphm = "";
            je = "";
            se = "";
            kprq = "";
            xfsh = "";
            xfmc = "";
            dkzt = "";
            skssq = "";
            dksj = "";
            fplx = "";
            fpzt = "";
            sbyy = "";
            checkStatus = false;
        }



        public string fpdm { get; set; }

        public string fphm { get; set; }

        /// <summary>
        /// 不含税金额
        /// </summary>
        public string je { get; set; }

        public string se { get; set; }

        public string kprq { get; set; }

        public string xfsh { get; set; }

        public string xfmc { get; set; }

        /// <summary>
        /// 抵扣状态：0：未抵扣 1：已成功抵扣
        /// </summary>
        public string dkzt { get; set; }

        /// <summary>
        /// 本次抵扣统计的抵扣期（
        /// 如不在指定认证期则显示‘非本地当前认证期’ 为空显示空）
        /// </summary>
        public string skssq { get; set; }

        /// <summary>
        /// 抵扣日期
        /// </summary>
        public string dksj { get; set; }

        public string fplx { get; set; }

        public string fpzt { get; set; }

        /// <summary>
        /// 失败原因
        /// </summary>
        public string sbyy { get; set; }
        /// <summary>
        /// 查验是否成功
        /// </summary>
        public bool checkStatus { get; set; }
    }

    /// <summary>
    /// Unlike the other two BaseFpResultViewModel subclasses, which carry no attribute, this one
    /// sets IsDataList to true.
    /// </summary>
    [ResultViewModel(IsDataList = true)]
    public class YqfpResultViewModel : BaseFpResultViewModel
    {
    }
}
