/*
 * Holds only fpdm and fphm; it does not derive from BaseRequestViewModel, so it has no
 * serverToken.
 */
namespace MILELOR.ViewModel.Socket
{
    public class FpRequestViewModel
    {
        public string fpdm { get; set; }

        public string fphm { get; set; }
    }
}
