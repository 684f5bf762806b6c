/*
 * Empty subclass whose payload is only the inherited serverToken, sh and dqbm.
 */
namespace MILELOR.ViewModel.Socket
{
    public class QyxxRequestViewModel : BaseRequestViewModel
    {
    }
}
