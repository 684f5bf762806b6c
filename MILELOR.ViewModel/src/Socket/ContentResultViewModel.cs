/*
 * Generic socket reply wrapping a typed data payload with string code and message.
 */
using System;

namespace MILELOR.ViewModel.Socket
{
    [Serializable]
    public class ContentResultViewModel<T>
    {
        public string code { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }
}
