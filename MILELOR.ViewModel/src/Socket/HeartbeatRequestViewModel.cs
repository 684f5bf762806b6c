/*
 * Empty subclass: a heartbeat request sends only the inherited serverToken, sh and dqbm.
 */
namespace MILELOR.ViewModel.Socket
{
    public class HeartbeatRequestViewModel : BaseRequestViewModel
    {
    }
}
