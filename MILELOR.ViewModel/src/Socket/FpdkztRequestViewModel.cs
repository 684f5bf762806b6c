/*
 * Request carrying fpdm and fphm on top of the serverToken, sh and dqbm inherited from
 * BaseRequestViewModel.
 */
namespace MILELOR.ViewModel.Socket
{
    /// <summary>
    /// 控税token('{"fpdm":"123","fphm":"789"}')
    /// </summary>
    public class FpdkztRequestViewModel : BaseRequestViewModel
    {
        public string fpdm { get; set; }

        public string fphm { get; set; }
    }
}
