/*
 * Adds no members and reuses every field and empty-string default of BaseFpResultViewModel.
 */
namespace MILELOR.ViewModel.Socket
{
    public class FpdkResultViewModel : BaseFpResultViewModel
    {
    }
}
