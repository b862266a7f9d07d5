// A stand-in for the game's item, backpack, assembly and crafting controllers of its XUi (7 Days to Die),
// written for this mod from its calls; not the game's code. They hold the data the mod reads, and answer no
// binding of their own.
using System;
using System.Collections.Generic;
using System.Linq;

public class XUiC_SelectableEntry : XUiController
{
    bool selected;

    // Selecting or unselecting the entry (a click) tells it through SelectedChanged.
    public bool Selected
    {
        get => selected;
        set
        {
            selected = value;
            SelectedChanged(value);
        }
    }

    public virtual void SelectedChanged(bool isSelected) { }
}

public class XUiC_ItemStack : XUiC_SelectableEntry
{
    protected ItemStack itemStack = ItemStack.Empty;
    protected bool userLockedSlot;

    public int SlotNumber;

    public ItemStack ItemStack
    {
        get => itemStack;
        set => itemStack = value;
    }

    public bool UserLockedSlot
    {
        get => userLockedSlot;
        set => userLockedSlot = value;
    }

    public override bool GetBindingValue(ref string _value, string _bindingName) => false;
}

// A tool slot of a workstation: the tool it asks for.
public class XUiC_RequiredItemStack : XUiC_ItemStack
{
    public ItemClass RequiredItemClass;
}

// Its item slots are the XUiC_ItemStack views under it, numbered in order.
public class XUiC_ItemStackGrid : XUiController
{
    protected XUiC_ItemStack[] itemControllers = Array.Empty<XUiC_ItemStack>();

    public override void Init()
    {
        base.Init();
        itemControllers = Descendants<XUiC_ItemStack>().ToArray();
        for (int i = 0; i < itemControllers.Length; i++)
        {
            itemControllers[i].SlotNumber = i;
        }
    }
}

public class XUiC_Backpack : XUiC_ItemStackGrid { }

public class XUiC_BackpackWindow : XUiController
{
    // The game redraws its sort and stash buttons for the locked slots; nothing is drawn here.
    public void UpdateLockedSlots(XUiC_ContainerStandardControls _controls) { }
}

public class XUiC_ContainerStandardControls : XUiController { }

public class XUiC_ComboBoxInt : XUiController
{
    public event Action<XUiController, long, long> OnValueChanged;

    public long Value;

    // The player presses the combo box's forward arrow.
    public void ForwardPressed()
    {
        long oldValue = Value;
        Value++;
        OnValueChanged?.Invoke(this, oldValue, Value);
    }
}

public class XUiC_BasePartStack : XUiC_SelectableEntry
{
    public ItemStack ItemStack = ItemStack.Empty;

    public ItemClass ItemClass => ItemStack?.itemValue.ItemClass;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_ItemPartStack : XUiC_BasePartStack { }

public class XUiC_ItemCosmeticStack : XUiC_BasePartStack { }

public class XUiC_ItemDronePartStack : XUiC_BasePartStack { }

public class XUiC_VehiclePartStack : XUiC_BasePartStack { }

public class XUiC_ItemInfoWindow : XUiController
{
    public ItemClass itemClass;
    ItemStack itemStack = ItemStack.Empty;
    ItemDisplayEntry itemDisplayEntry;
    CachedStringFormatterInt durabilitytextFormatter = new CachedStringFormatterInt();

    public ItemStack CompareStack = ItemStack.Empty;
    public ItemStack EquippedStack = ItemStack.Empty;

    // Shows the item of a slot, with the stat rows of its display type.
    public void SetItemStack(XUiC_ItemStack _stack)
    {
        itemStack = _stack.ItemStack;
        itemClass = itemStack.itemValue.ItemClass;
        itemDisplayEntry = itemClass == null ? null : UIDisplayInfoManager.Current.GetDisplayStatsForTag(itemClass.DisplayType);
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_AssembleWindow : XUiController
{
    ItemStack itemStack = ItemStack.Empty;
    ItemDisplayEntry itemDisplayEntry;

    // The item being assembled, with the stat rows of its display type.
    public ItemStack ItemStack
    {
        get => itemStack;
        set
        {
            itemStack = value;
            itemDisplayEntry = value.IsEmpty() ? null : UIDisplayInfoManager.Current.GetDisplayStatsForTag(value.itemValue.ItemClass.DisplayType);
        }
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The recipe picked in the list, its craft count, tier and ingredients; the game shows its description first.
public class XUiC_CraftingInfoWindow : XUiController
{
    public enum TabTypes { Description, Ingredients }

    Recipe recipe;
    XUiC_RecipeList recipeList;
    public XUiC_RecipeCraftCount recipeCraftCount;
    public XUiC_RecipeEntry selectedEntry;
    public int craftCount = 1;
    public int SelectedCraftingTier = 1;
    public TabTypes TabType;

    public override void Init()
    {
        base.Init();
        recipeCraftCount = windowGroup.Controller.GetChildByType<XUiC_RecipeCraftCount>();
        recipeList = windowGroup.Controller.GetChildByType<XUiC_RecipeList>();
    }

    public void SetRecipe(XUiC_RecipeEntry _recipeEntry)
    {
        selectedEntry = _recipeEntry;
        TabType = TabTypes.Description;
        IsDirty = true;
    }

    // Nothing is drawn: the tab's button looks selected.
    public void SetSelectedButtonByType(TabTypes _tabType) { }

    public override void Update(float _dt)
    {
        if (IsDirty)
        {
            recipe = selectedEntry?.Recipe;
            SelectedCraftingTier = recipe?.GetCraftingTier(xui.playerUI.entityPlayer) ?? 1;
            windowGroup.Controller.GetChildByType<XUiC_IngredientList>()?.SetRecipe(recipe);
            IsDirty = false;
        }
        base.Update(_dt);
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_RecipeEntry : XUiC_SelectableEntry
{
    Recipe recipe;
    protected bool isHovered;
    CachedStringFormatterXuiRgbaColor hasingredientsstatecolorFormatter = new CachedStringFormatterXuiRgbaColor();
    CachedStringFormatterXuiRgbaColor recipeicontintcolorFormatter = new CachedStringFormatterXuiRgbaColor();
    CachedStringFormatterXuiRgbaColor unlockstatecolorFormatter = new CachedStringFormatterXuiRgbaColor();

    public XUiC_RecipeList RecipeList;
    public bool HasIngredients;
    public bool IsCurrentWorkstation;

    public Recipe Recipe => recipe;

    public void SetRecipeAndHasIngredients(Recipe recipe, bool hasIngredients)
    {
        this.recipe = recipe;
        HasIngredients = hasIngredients;
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The recipes the player can craft here, one a row, with whether the player has the ingredients; pressing a
// row selects it and shows it in the crafting info window.
public class XUiC_RecipeList : XUiController
{
    XUiC_RecipeEntry selectedEntry;
    XUiC_RecipeEntry[] entries = Array.Empty<XUiC_RecipeEntry>();

    public XUiC_RecipeCraftCount CraftCount;

    public XUiC_RecipeEntry SelectedEntry
    {
        get => selectedEntry;
        set
        {
            if (selectedEntry != null) selectedEntry.Selected = false;
            selectedEntry = value;
            if (value != null) value.Selected = true;
        }
    }

    public override void Init()
    {
        base.Init();
        CraftCount = windowGroup.Controller.GetChildByType<XUiC_RecipeCraftCount>();
        entries = Descendants<XUiC_RecipeEntry>().ToArray();
        foreach (XUiC_RecipeEntry entry in entries)
        {
            entry.RecipeList = this;
            entry.OnPress += (_sender, _button) =>
            {
                SelectedEntry = entry;
                windowGroup.Controller.GetChildByType<XUiC_CraftingInfoWindow>()?.SetRecipe(entry);
            };
        }
    }

    public override void OnOpen()
    {
        List<Recipe> recipes = XUiM_Recipes.GetRecipes();
        for (int i = 0; i < entries.Length; i++)
        {
            Recipe recipe = i < recipes.Count ? recipes[i] : null;
            entries[i].SetRecipeAndHasIngredients(recipe, recipe != null && CraftCount.MaxCountFor(recipe) > 0);
        }
        base.OnOpen();
    }
}

public delegate void XUiEvent_OnCountChanged(XUiController _sender, OnCountChangedEventArgs _e);

public class OnCountChangedEventArgs : EventArgs
{
    public int Count;
}

// How many to craft (the player's + and - buttons set it), and the most the player's items allow.
public class XUiC_RecipeCraftCount : XUiController
{
    int count = 1;

    public event XUiEvent_OnCountChanged OnCountChanged;

    public int Count
    {
        get => count;
        set
        {
            count = value;
            OnCountChanged?.Invoke(this, new OnCountChangedEventArgs { Count = value });
        }
    }

    public int MaxCount => windowGroup.Controller.GetChildByType<XUiC_RecipeList>()?.SelectedEntry?.Recipe is Recipe recipe ? MaxCountFor(recipe) : 0;

    internal int MaxCountFor(Recipe _recipe) => _recipe.ingredients.Count == 0 ? 0 : _recipe.ingredients.Min(i => xui.PlayerInventory.GetItemCount(i.itemValue) / i.count);
}

// The rows of the recipe's ingredients.
public class XUiC_IngredientList : XUiController
{
    public Recipe Recipe { get; private set; }

    internal void SetRecipe(Recipe _recipe)
    {
        Recipe = _recipe;
        XUiC_IngredientEntry[] rows = Descendants<XUiC_IngredientEntry>().ToArray();
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].Ingredient = _recipe != null && i < _recipe.ingredients.Count ? _recipe.ingredients[i] : null;
        }
    }
}

public class XUiC_IngredientEntry : XUiController
{
    ItemStack ingredient;
    protected XUiC_RecipeCraftCount craftCountControl;
    protected bool isDirty;

    public ItemStack Ingredient
    {
        get => ingredient;
        set
        {
            ingredient = value;
            isDirty = true;
        }
    }

    public override void Init()
    {
        base.Init();
        craftCountControl = windowGroup.Controller.GetChildByType<XUiC_RecipeCraftCount>();
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// A forge's input: the weight of each material in its slots.
public class XUiC_WorkstationMaterialInputGrid : XUiController
{
    public int GetWeight(string _forgeCategory) => Descendants<XUiC_ItemStack>().Where(s => !s.ItemStack.IsEmpty() && s.ItemStack.itemValue.ItemClass.MadeOfMaterial?.ForgeCategory == _forgeCategory).Sum(s => s.ItemStack.count);
}

// The HUD's tracked recipe, how many of it the player wants, and its ingredient rows.
public class XUiC_RecipeTrackerWindow : XUiController
{
    Recipe currentRecipe;
    public int Count = 1;

    public Recipe CurrentRecipe
    {
        get => currentRecipe;
        set
        {
            if (currentRecipe != null) currentRecipe.IsTracked = false;
            currentRecipe = value;
            if (value != null) value.IsTracked = true;
            foreach (XUiC_RecipeTrackerIngredientsList list in Descendants<XUiC_RecipeTrackerIngredientsList>())
            {
                list.Recipe = value;
                XUiC_RecipeTrackerIngredientEntry[] rows = list.Descendants<XUiC_RecipeTrackerIngredientEntry>().ToArray();
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i].Owner = this;
                    rows[i].Ingredient = value != null && i < value.ingredients.Count ? value.ingredients[i] : null;
                }
            }
        }
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_RecipeTrackerIngredientsList : XUiController
{
    public Recipe Recipe;
}

// A tracked ingredient: how many the player has, against what the tracked count needs.
public class XUiC_RecipeTrackerIngredientEntry : XUiController
{
    ItemStack ingredient;
    int currentCount;
    protected CachedStringFormatter<int, int> countFormatter = new CachedStringFormatter<int, int>((_have, _need) => _have + "/" + _need);
    protected bool isDirty;

    public XUiC_RecipeTrackerWindow Owner;

    public ItemStack Ingredient
    {
        get => ingredient;
        set
        {
            ingredient = value;
            isDirty = true;
        }
    }

    public override void Update(float _dt)
    {
        currentCount = ingredient == null ? 0 : xui.PlayerInventory.GetItemCount(ingredient.itemValue);
        base.Update(_dt);
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// A tab of the recipe categories: its name, and whether it is the selected one.
public class XUiC_CategoryEntry : XUiController
{
    string categoryDisplayName;

    public bool Selected;

    public string CategoryDisplayName
    {
        get => categoryDisplayName;
        set
        {
            categoryDisplayName = value;
            IsDirty = true;
        }
    }
}

// The workstation's tool slots.
public class XUiC_WorkstationToolGrid : XUiController
{
    public bool HasRequirement(Recipe _recipe) =>
        _recipe.craftingToolType == 0 || Descendants<XUiC_ItemStack>().Any(s => s.ItemStack.itemValue.type == _recipe.craftingToolType);
}
