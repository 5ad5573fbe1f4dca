/*
 * Base for view models, with change notification, a busy flag only subclasses set, and localized
 * strings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using I18NPortable;

namespace SyroRex.ViewModel
{
    public class BaseViewModel : ObservableObject
    {
        public bool IsBusy { get; protected set; }
        public II18N Strings => I18N.Current;

        public BaseViewModel()
        {
        }
    }
}
