// A stand-in for the game's item, backpack, assembly and crafting controllers of its XUi (7 Days to Die),
// written for this mod from its calls; not the game's code. They hold the data the mod reads, and answer no
// binding of their own.
using System;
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

public class XUiC_CraftingInfoWindow : XUiController
{
    public int SelectedCraftingTier;
}

public class XUiC_RecipeEntry : XUiC_SelectableEntry
{
    public Recipe Recipe { get; set; }
    public bool IsCurrentWorkstation;
}

public class XUiC_RecipeList : XUiController
{
    public XUiC_RecipeEntry SelectedEntry;
}

// The workstation's tool slots.
public class XUiC_WorkstationToolGrid : XUiController
{
    public bool HasRequirement(Recipe _recipe) =>
        _recipe.craftingToolType == 0 || Descendants<XUiC_ItemStack>().Any(s => s.ItemStack.itemValue.type == _recipe.craftingToolType);
}
