/*
 * Carries a password-change outcome, with data, messages, scripts and cause all kept as plain
 * strings.
 */
using System;

namespace MILELOR.ViewModel.Http
{
    [Serializable]
    public class ChangePwdResultViewModel
    {
        public string data { get; set; }

        public string msgs { get; set; }

        public bool success { get; set; }

        public string scripts { get; set; }

        public string cause { get; set; }
    }
}
