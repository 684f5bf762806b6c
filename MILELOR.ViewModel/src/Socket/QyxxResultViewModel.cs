/*
 * Flat result record of twenty-two string properties, all emptied by the parameterless
 * constructor. The middle twelve form four prefix groups, kdkfp, ydkfp, ysfp and yqfp, and each
 * group has zs, je and se variants.
 */
using MILELOR.ViewModel.ISocket;

namespace MILELOR.ViewModel.Socket
{
    public class QyxxResultViewModel : IResultViewModel
    {
        /// <summary>
        /// Keeps every property non-null for a fresh instance and for any key that a deserializer
        /// using this constructor leaves unset; a new property needs its own line here.
        /// </summary>
        public QyxxResultViewModel()
        {
            dqsh = "";
            jsh = "";
            qymc = "";
            skssq = "";
            gxkssj = "";
            gxjssj = "";
            kdkfpzs = "";
            kdkfpje = "";
            kdkfpse = "";
            ydkfpzs = "";
            ydkfpje = "";
            ydkfpse = "";
            ysfpzs = "";
            ysfpje = "";
            ysfpse = "";
            yqfpzs = "";
            yqfpje = "";
            yqfpse = "";
            qyxydj = "";
            appPeriod = "";
            sqkssj = "";
            sqjssj = "";
        }
        public string dqsh { get; set; }

        public string jsh { get; set; }

        public string qymc { get; set; }

        public string skssq { get; set; }

        public string gxkssj { get; set; }

        public string gxjssj { get; set; }

        /// <summary>
        /// Counts and amounts are strings, so decimal.Parse on the empty default throws, and
        /// callers must check the value before converting it.
        /// </summary>
        public string kdkfpzs { get; set; }

        public string kdkfpje { get; set; }

        public string kdkfpse { get; set; }

        public string ydkfpzs { get; set; }

        public string ydkfpje { get; set; }

        public string ydkfpse { get; set; }

        public string ysfpzs { get; set; }

        public string ysfpje { get; set; }

        public string ysfpse { get; set; }

        public string yqfpzs { get; set; }

        public string yqfpje { get; set; }

        public string yqfpse { get; set; }

        public string qyxydj { get; set; }


        public string appPeriod { get; set; }

        public string sqkssj { get; set; }

        public string sqjssj { get; set; }
    }
}
