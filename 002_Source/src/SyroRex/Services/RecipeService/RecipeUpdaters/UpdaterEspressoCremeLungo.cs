/*
 * Only the base total range of 20 to 240 applies; no single ingredient is clamped.
 */
namespace SyroRex.Services.RecipeService.RecipeUpdaters
{
    internal class UpdaterEspressoCremeLungo : BaseRecipeUpdater
    {
        protected override int GetMaxVolume() => 240;

        protected override int GetMinVolume() => 20;

        protected override void FixIngredience()
        {

        }
    }
}
