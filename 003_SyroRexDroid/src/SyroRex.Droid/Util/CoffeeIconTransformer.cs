/*
 * Maps each RecipeIcon value to the id of its drawable resource, and any value without a case
 * falls back to icon_mycoffee.
 */
using SyroRex.Model.CoffeeRecipes;

namespace SyroRex.Droid
{
    /// <summary>
    /// Helper class for transforming a recipe icon to its drawable
    /// </summary>
    public static class CoffeeIconTransformer
    {
        /// <summary>
        /// Transform recipe icon to drawable resource int
        /// </summary>
        /// <param name="recipeIcon">recipe icon</param>
        /// <returns>int resource drawable</returns>
        public static int TransformToResource(RecipeIcon recipeIcon)
        {
            // Each case returns the drawable named icon_ plus the lowercased enum name (CaffeLatte
            // gives icon_caffelatte). A new RecipeIcon member therefore needs both a case here and
            // a matching drawable resource; without the case it shows the default icon and nothing
            // fails. The returned ids are generated at build time and can change between builds,
            // so they suit views but not storage.
            switch (recipeIcon)
            {
                case RecipeIcon.Espresso:
                    return Resource.Drawable.icon_espresso;
                case RecipeIcon.Creme:
                    return Resource.Drawable.icon_creme;
                case RecipeIcon.Lungo:
                    return Resource.Drawable.icon_lungo;
                case RecipeIcon.Coffee:
                    return Resource.Drawable.icon_coffee;
                case RecipeIcon.Americano:
                    return Resource.Drawable.icon_americano;
                case RecipeIcon.Cappuccino:
                    return Resource.Drawable.icon_cappuccino;
                case RecipeIcon.CaffeLatte:
                    return Resource.Drawable.icon_caffelatte;
                case RecipeIcon.Macchiato:
                    return Resource.Drawable.icon_macchiato;
                case RecipeIcon.Milk:
                    return Resource.Drawable.icon_milk;
                case RecipeIcon.WarmMilk:
                    return Resource.Drawable.icon_warmmilk;
                case RecipeIcon.HotMilk:
                    return Resource.Drawable.icon_hotmilk;
                case RecipeIcon.FrothyMilk:
                    return Resource.Drawable.icon_frothymilk;
                case RecipeIcon.Water:
                    return Resource.Drawable.icon_water;
                case RecipeIcon.ChilledEspresso:
                    return Resource.Drawable.icon_chilledespresso;
                case RecipeIcon.ChilledLungo:
                    return Resource.Drawable.icon_chilledlungo;
                case RecipeIcon.ChilledAmericano:
                    return Resource.Drawable.icon_chilledamericano;
                case RecipeIcon.Heart:
                    return Resource.Drawable.icon_heart;
                case RecipeIcon.Star:
                    return Resource.Drawable.icon_star;
                case RecipeIcon.Sun:
                    return Resource.Drawable.icon_sun;
                case RecipeIcon.Cloud:
                    return Resource.Drawable.icon_cloud;
                case RecipeIcon.Flower:
                    return Resource.Drawable.icon_flower;
                case RecipeIcon.Smily:
                    return Resource.Drawable.icon_smily;
                // Also catches any integer cast to RecipeIcon that no member names, such as
                // (RecipeIcon)999.
                default:
                    return Resource.Drawable.icon_mycoffee;
            }
        }
    }
}
