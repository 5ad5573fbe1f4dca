/*
 * Presents a two-option recipe setting as a milk-first or coffee-first toggle. Init stores a
 * callback and sets MilkBeforeCoffee from whether the selected value equals the first selectable
 * key. Update does the same for a new item but keeps the existing callback. Setting
 * MilkBeforeCoffee writes the first or second key back into the recipe item and refreshes the step
 * labels and the image. The callback runs only when the flag actually changed.
 */
using System;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Model.CoffeeRecipeItems;

namespace SyroRex.ViewModel.CoffeeRecipe
{
    public class CappuccinoConnaisseurViewModel : BaseViewModel
    {
        private bool _milkBeforeCoffee;

        Action _valueChangedEvent;

        public RecipeItemLookUp RecipeItem { get; private set; }

        public CappuccinoConnaisseurViewModel()
        {
            ToggleMilkBeforeCommand = new RelayCommand(ToggleMilkBefore);
        }

        public void Init(RecipeItemLookUp recipeItem, Action valueChangedEvent)
        {
            _valueChangedEvent = valueChangedEvent;

            // The flag is set before RecipeItem is assigned, so the setter does not write back to
            // the item on Init, though the callback may still fire.
            MilkBeforeCoffee = recipeItem.SelectedValue.SequenceEqual(recipeItem.SelectableValues.Keys.ToArray()[0]);

            RecipeItem = recipeItem;
        }

        public void Update(RecipeItemLookUp recipeItem)
        {
            RecipeItem = recipeItem;

            MilkBeforeCoffee = recipeItem.SelectedValue.SequenceEqual(recipeItem.SelectableValues.Keys.ToArray()[0]);
        }

        public void ToggleMilkBefore()
        {
            MilkBeforeCoffee = !MilkBeforeCoffee;
        }

        public ICommand ToggleMilkBeforeCommand { get; }

        public bool MilkBeforeCoffee
        {
            get => _milkBeforeCoffee;

            set
            {
                var valueChanged = SetProperty(ref _milkBeforeCoffee, value);

                OnPropertyChanged("FirstStepLabel");
                OnPropertyChanged("SecondStepLabel");
                OnPropertyChanged("SelectedImageSource");

                if (RecipeItem != null)
                {
                    var keysArray = RecipeItem.SelectableValues.Keys.ToArray();

                    // At least two keys are needed, and key order defines the meaning: index 0 is
                    // milk first and index 1 is coffee first.
                    RecipeItem.SelectedValue = MilkBeforeCoffee ? keysArray[0] : keysArray[1];
                }

                if (valueChanged)
                {
                    _valueChangedEvent?.Invoke();
                }
            }
        }

        public string SelectedImageSource => MilkBeforeCoffee ? "ic_combined_erst_milch" : "ic_combined_erst_kaffee";

        public string FirstStepLabel => MilkBeforeCoffee ? "1. " + Strings["App_Milch"] : "1. " + Strings["App_Kaffee"];

        public string SecondStepLabel => MilkBeforeCoffee ? "2. " + Strings["App_Kaffee"] : "2. " + Strings["App_Milch"];
    }
}
