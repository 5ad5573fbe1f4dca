/*
 * Holds one coffee recipe, set in the constructor and read-only afterward.
 */
using SyroRex.Model.CoffeeRecipes;

public class CreateCoffeeRecipeMessage
{
    public CreateCoffeeRecipeMessage(ICoffeeRecipe recipe)
    {
        Recipe = recipe;
    }

    public ICoffeeRecipe Recipe { get; }
}
