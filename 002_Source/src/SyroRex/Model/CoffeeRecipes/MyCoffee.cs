/*
 * Configurable MyCoffee slot identified by myCoffeeId. Its name is the localized MyCoffee text
 * with the id appended, so id 2 gives that text followed by 2.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Services.Localization;
using SyroRex.Model.CoffeeMachine;

namespace SyroRex.Model.CoffeeRecipes
{
    public class MyCoffee : CoffeeRecipe
    {
        public bool Enabled { get; set; }
        public ICoffeeRecipe BaseRecipe { get; set; }

        /// <summary>
        /// Unlike fixed recipes it exposes a writable name and type, a custom icon and an enable
        /// flag. It starts disabled and leaves BaseRecipe null until a caller sets it.
        /// </summary>
        public MyCoffee(int myCoffeeId) : base(CoffeeRecipeType.MyCoffee)
        {
            var localazationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            MyCoffeeId = myCoffeeId;
            RecipeName = localazationService.GetString("App_MyCoffee") + MyCoffeeId;
            RecipeIcon = RecipeIcon.MyCoffee;
            NoOfCups = 0;
            HasCustomIcon = true;
            Enabled = false;
            HasWriteableName = true;
            HasEnabled = true;
            HasWriteableType = true;
            HasTotalVolume = true;
            MaxVolume = 360;
        }

        public int MyCoffeeId { get; }
    }
}
