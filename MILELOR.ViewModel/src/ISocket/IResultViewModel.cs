namespace MILELOR.ViewModel.ISocket
{
    /// <summary>
    /// Marks the view models that a socket reply carries in its data.
    /// </summary>
    public interface IResultViewModel
    {
    }
}
