/*
 * Serializable user record returned by login. It holds a numeric id, type and status, the account
 * and region code, and two administrator flags.
 */
using System;

namespace MILELOR.ViewModel.Http
{
    [Serializable]
    public class LoginResultViewModel
    {
        public int yhId { get; set; }

        public string yhZh { get; set; }

        public int yhLx { get; set; }

        /// <summary>
        /// 地区编码
        /// </summary>
        public string dqbm { get; set; }

        public string yhMm { get; set; }
        public string yhMc { get; set; }
        public string yhDh { get; set; }
        public int zt { get; set; }
        public string sh { get; set; }
        public string zhdlsj { get; set; }
        public bool admin { get; set; }
        public bool htAdmin { get; set; }
    }
}
