/*
 * Xamarin.Forms page that takes its view model from the default CommunityToolkit IoC container and
 * binds its XAML to it.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.ViewModel.AromaPreSelect;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroRex.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AromaPreSelectView : ContentPage
{
	/// <summary>
	/// Throws on construction if the container has no registration for this view model.
	/// </summary>
	public AromaPreSelectViewModel ViewModel { get; } = Ioc.Default.GetRequiredService<AromaPreSelectViewModel>();

	public AromaPreSelectView()
	{
		InitializeComponent();

		BindingContext = ViewModel;
	}
}
