/*
 * Marker attribute for result types; its IsDataList flag defaults to false.
 */
using System;

namespace MILELOR.ViewModel.ISocket
{
    public class ResultViewModelAttribute : Attribute
    {
        public ResultViewModelAttribute()
        {
            IsDataList = false;
        }

        public bool IsDataList { get; set; }
    }
}
