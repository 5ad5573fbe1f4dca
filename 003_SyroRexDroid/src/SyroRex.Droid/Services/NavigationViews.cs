/*
 * String keys identifying each app screen; IocManager pairs them with the activity types that
 * display them.
 */
namespace SyroRex.Droid
{
	public static class NavigationViews
	{
		/// <summary>
		/// Each property returns a fixed literal, so keys compare by string value rather than by
		/// reference.
		/// </summary>
		public static string Home => "View_Home";

		public static string AromaPreSelect => "View_AromaPreSelect";

		public static string DynamicContentTable => "View_DynamicContent";

		public static string DynamicContentPresenter => "View_DynamicContentPresenter";

		/// <summary>
		/// Values are used exactly as written; changing a literal changes the key for every caller
		/// going through this property.
		/// </summary>
		public static string CoffeeMachineSelector => "View_CoffeMaschineSelector";

		public static string CustomizeCoffee => "View_CustomizeCoffee";

		public static string MakeCoffees => "View_MakeCoffees";
				
		public static string CreateRecipeCoffees => "View_CreateRecipeCoffees";

		public static string MyCoffees => "View_MyCoffees";

		public static string CreateCoffee => "View_CreateCoffee";

		public static string DefaultCoffees => "View_DefaultCoffees";

		public static string CoffeeSymbols => "View_CoffeeSymbols";
		
		public static string AllCoffeeIcons => "View_AllCoffeeIcons";

		public static string Statistics => "View_Statistics";
		
		public static string CoffeeMachineSettings => "View_CoffeeMachineSettings";

		public static string Settings => "View_Settings";
		
		public static string MakeMyCoffees => "View_MakeMyCoffees";
	}
}
