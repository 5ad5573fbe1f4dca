using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroRex.Views
{
    /// <summary>
    /// The app's Forms colours and styles.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Style : ResourceDictionary
    {
        public Style()
        {
            InitializeComponent();
        }
    }
}
