using UnityEngine;

/// <summary>
/// The furnace: crafts a queue of one block from its recipe's ingredients. The ingredients of the
/// whole queue are taken when it starts; each craft then runs its recipe's time on the frame loop
/// (faster while an ad boost lasts) and adds the crafted block when it completes.
/// </summary>
public class FurnaceController : MonoBehaviour
{
    /// <summary>The craft in progress.</summary>
    public class FurnaceOperation
    {
        public BlockIndex CraftedBlock;
        /// <summary>Seconds left until this craft completes.</summary>
        public float RemainingCraftTime;
    }

    public static FurnaceController Instance { get; private set; }

    /// <summary>True while a queue of crafts runs.</summary>
    public static bool FurnaceActive;
    /// <summary>Crafts still to complete in the running queue, the current one included.</summary>
    public static int CraftQueueSize;
    /// <summary>Crafts the running queue was started with.</summary>
    public static int CraftQueueTotalSize;
    /// <summary>The block chosen to craft.</summary>
    public static BlockIndex SelectedBlock;

    /// <summary>The craft in progress; null when the furnace has not run.</summary>
    public FurnaceOperation CurrentOperation;
    /// <summary>How much faster crafts run while the ad boost lasts.</summary>
    public FurnaceBoostLevel BoostLevel;
    /// <summary>Whole seconds left of the ad boost.</summary>
    public int AdBoostDurationSec;

    float m_boostSecondFraction;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    void Update()
    {
        float delta = Time.unscaledDeltaTime;
        float speed = 1f;
        if (AdBoostDurationSec > 0)
        {
            speed = GetBoostMultiplier(BoostLevel);
            m_boostSecondFraction += delta;
            while (m_boostSecondFraction >= 1f && AdBoostDurationSec > 0)
            {
                m_boostSecondFraction -= 1f;
                AdBoostDurationSec--;
            }
            if (AdBoostDurationSec <= 0)
            {
                BoostLevel = FurnaceBoostLevel.None;
                m_boostSecondFraction = 0f;
            }
        }

        if (!FurnaceActive || CurrentOperation == null)
            return;

        CurrentOperation.RemainingCraftTime -= delta * speed;
        if (CurrentOperation.RemainingCraftTime <= 0f)
            CompleteCurrentOperation(1);
    }

    /// <summary>The speed of a boost level: x2 runs crafts twice as fast, None at normal speed.</summary>
    public static float GetBoostMultiplier(FurnaceBoostLevel level)
    {
        switch (level)
        {
            case FurnaceBoostLevel.x2: return 2f;
            case FurnaceBoostLevel.x3: return 3f;
            case FurnaceBoostLevel.x4: return 4f;
            case FurnaceBoostLevel.x8: return 8f;
            case FurnaceBoostLevel.x10: return 10f;
            default: return 1f;
        }
    }

    /// <summary>
    /// Blocks of one ingredient needed for crafts crafts, as FurnaceIngredientWidget shows it: the
    /// FurnaceRecipeDiscount percentage is taken off, floored to whole blocks, never below one.
    /// </summary>
    public static int GetIngredientCost(FurnaceRecipeComponent ingredient, int crafts)
    {
        int needed = ingredient.number * crafts;
        if (StatController.CalculatedStats[Stat.FurnaceRecipeDiscount] > 0)
        {
            int discount = Mathf.FloorToInt(StatController.CalculatedStats[Stat.FurnaceRecipeDiscount] / 100f * needed);
            if (discount > 0)
                needed = Mathf.Max(1, needed - discount);
        }
        return needed;
    }

    /// <summary>
    /// Starts crafting crafts of the block: takes every ingredient of the queue and starts the
    /// first craft. Refused (false, nothing taken) while the furnace runs, for a block without a
    /// recipe, for a count below one, or when an ingredient is short.
    /// </summary>
    public bool StartCraft(BlockIndex block, int crafts)
    {
        FurnaceRecipeData.FurnaceRecipe recipe = Fentetix.ScriptableSingleton<FurnaceRecipeData>.Instance.GetRecipe(block);
        if (FurnaceActive || recipe == null || crafts < 1)
            return false;

        foreach (FurnaceRecipeComponent ingredient in recipe.ingredients)
        {
            if (GameData.activeBlockInventory[(int)ingredient.block] < GetIngredientCost(ingredient, crafts))
                return false;
        }
        foreach (FurnaceRecipeComponent ingredient in recipe.ingredients)
            GameData.RemoveBlockFromInventory(ingredient.block, GetIngredientCost(ingredient, crafts));

        SelectedBlock = block;
        CraftQueueSize = crafts;
        CraftQueueTotalSize = crafts;
        FurnaceActive = true;
        CurrentOperation = new FurnaceOperation { CraftedBlock = block, RemainingCraftTime = recipe.craftTimeSec };
        return true;
    }

    /// <summary>
    /// Completes the current craft and the ones after it, count in all, at once: each adds its
    /// crafted block. The queue goes on with the next craft, or the furnace stops when it is empty.
    /// </summary>
    public void CompleteCurrentOperation(int count)
    {
        for (int i = 0; i < count && FurnaceActive; i++)
        {
            GameData.AddBlockToInventory(CurrentOperation.CraftedBlock, 1, false, 1, true);
            CraftQueueSize--;
            CurrentOperation.RemainingCraftTime = 0f;
            if (CraftQueueSize <= 0)
            {
                CraftQueueSize = 0;
                FurnaceActive = false;
            }
            else
            {
                FurnaceRecipeData.FurnaceRecipe recipe = Fentetix.ScriptableSingleton<FurnaceRecipeData>.Instance.GetRecipe(CurrentOperation.CraftedBlock);
                CurrentOperation.RemainingCraftTime = recipe != null ? recipe.craftTimeSec : 0f;
            }
        }
    }

    /// <summary>
    /// Stops the queue: the ingredients of the crafts not completed (the current one included) go
    /// back to what the player has to spend (not counted as blocks gained); completed crafts are kept.
    /// </summary>
    public void CancelOps()
    {
        if (!FurnaceActive)
            return;

        FurnaceRecipeData.FurnaceRecipe recipe = Fentetix.ScriptableSingleton<FurnaceRecipeData>.Instance.GetRecipe(CurrentOperation.CraftedBlock);
        if (recipe != null)
        {
            foreach (FurnaceRecipeComponent ingredient in recipe.ingredients)
                GameData.activeBlockInventory[(int)ingredient.block] += GetIngredientCost(ingredient, CraftQueueSize);
        }
        FurnaceActive = false;
        CraftQueueSize = 0;
        CraftQueueTotalSize = 0;
        CurrentOperation = null;
    }
}
