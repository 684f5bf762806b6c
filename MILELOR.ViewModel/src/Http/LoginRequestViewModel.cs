/*
 * Holds the three string fields sent with a login request.
 */
using System;

namespace MILELOR.ViewModel.Http
{
    [Serializable]
    public class LoginRequestViewModel
    {
        public string yhZh { get; set; }

        public string yhMm { get; set; }

        public string yzm { get; set; }
    }
}
