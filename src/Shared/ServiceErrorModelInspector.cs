using System.Linq.Expressions;
using MvvmCross.ViewModels;

namespace Shared
{
    /// <summary>
    /// Holds the latest service error code. Each assignment raises a change notification, even when
    /// the value is unchanged.
    /// </summary>
    public class ServiceErrorModelInspector : MvxNotifyPropertyChanged, IServiceErrorModelInspector
	{

        private int _errorCode;

        public int errorCode
        {
            get { return _errorCode; }
            set
            {
                _errorCode = value;
                RaisePropertyChanged(() => errorCode);
            }
        }



    }
}
