using System;
using System.Collections.Generic;
using Fentetix;

/// <summary>
/// The furnace's recipes: the block each one crafts, its ingredients and its craft time. Loaded
/// from Resources/ScriptableObjects/FurnaceRecipeData.
/// </summary>
public class FurnaceRecipeData : ScriptableSingleton<FurnaceRecipeData>
{
    /// <summary>One recipe: one craftedBlock per craft, made from the ingredients in craftTimeSec seconds.</summary>
    [Serializable]
    public class FurnaceRecipe
    {
        public BlockIndex craftedBlock;
        public float craftTimeSec;
        public List<FurnaceRecipeComponent> ingredients = new List<FurnaceRecipeComponent>();
    }

    public List<FurnaceRecipe> recipes = new List<FurnaceRecipe>();

    /// <summary>The recipe that crafts the block, or null when the furnace cannot craft it.</summary>
    public FurnaceRecipe GetRecipe(BlockIndex craftedBlock)
    {
        foreach (FurnaceRecipe recipe in recipes)
        {
            if (recipe.craftedBlock == craftedBlock)
                return recipe;
        }
        return null;
    }
}
