/*
 * Request with fpdm, fphm and skssq, inheriting serverToken, sh and dqbm from
 * BaseRequestViewModel.
 */
namespace MILELOR.ViewModel.Socket
{
    public class FpdkRequestViewModel : BaseRequestViewModel
    {
        public string fpdm { get; set; }

        public string fphm { get; set; }

        public string skssq { get; set; }
    }
}
