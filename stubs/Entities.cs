// A stand-in for the game's player, progression, quest and network parts (7 Days to Die), written for this
// mod from its calls; not the game's code. They hold data only.
using System;
using System.Collections.Generic;
using System.Linq;

public class Entity : UnityEngine.Object
{
    // What the entity rides, if anything.
    public Entity AttachedToEntity;
}

public class EntityVehicle : Entity { }

public class EntityAlive : Entity
{
    readonly Dictionary<string, float> cvars = new Dictionary<string, float>();

    public readonly Inventory inventory = new Inventory();
    public readonly Bag bag = new Bag();

    public float GetCVar(string _name) => cvars.GetValueOrDefault(_name);

    public void SetCVar(string _name, float _value) => cvars[_name] = _value;
}

public class EntityPlayer : EntityAlive
{
    public Progression Progression = new Progression();
}

public class EntityPlayerLocal : EntityPlayer { }

// Slots of items; the host fills them with SetItem.
public class Bag
{
    protected readonly ItemStack[] slots;

    public event Action OnChanged;

    public Bag(int _size = 45) => slots = Enumerable.Range(0, _size).Select(_ => ItemStack.Empty).ToArray();

    public ItemStack GetItem(int _idx) => slots[_idx];

    public void SetItem(int _idx, ItemStack _stack)
    {
        slots[_idx] = _stack;
        OnChanged?.Invoke();
    }

    public int GetItemCount(ItemValue _itemValue) => slots.Where(s => s.itemValue.type == _itemValue.type).Sum(s => s.count);
}

// The toolbelt: the player holds the item of the focused slot, or bare hands when it is empty.
public class Inventory : Bag
{
    int focusedItemIdx;

    public Inventory() : base(10) { }

    public ItemValue holdingItemItemValue => slots[focusedItemIdx].IsEmpty() ? ItemClass.GetItem("meleeHandPlayer") : slots[focusedItemIdx].itemValue;

    public int GetFocusedItemIdx() => focusedItemIdx;

    public void SetFocusedItemIdx(int _idx) => focusedItemIdx = _idx;
}

// The local player's toolbelt and backpack as the XUi sees them.
public class XUiM_PlayerInventory
{
    readonly EntityAlive player;

    public event Action OnToolbeltItemsChanged;
    public event Action OnBackpackItemsChanged;

    public XUiM_PlayerInventory(EntityAlive _player)
    {
        player = _player;
        player.inventory.OnChanged += () => OnToolbeltItemsChanged?.Invoke();
        player.bag.OnChanged += () => OnBackpackItemsChanged?.Invoke();
    }

    public Inventory Toolbelt => player.inventory;

    public int GetItemCount(ItemValue _itemValue) => player.inventory.GetItemCount(_itemValue) + player.bag.GetItemCount(_itemValue);

    // The game's currency is an item too; the stand-in's is named casinoCoin.
    public int CurrencyAmount => GetItemCount(ItemClass.GetItem("casinoCoin"));
}

public static class XUiM_Player
{
    public static EntityPlayer GetPlayer() => LocalPlayerUI.GetUIForPrimaryPlayer().entityPlayer;

    public static int GetLevel(EntityPlayer _player) => _player.Progression.Level;

    public static int GetXPToNextLevel(EntityPlayer _player) => _player.Progression.ExpToNextLevel;
}

public class Progression
{
    public int Level = 1;
    public int ExpToNextLevel;
    public int ExpDeficit;
    public readonly Dictionary<string, ProgressionValue> ProgressionValues = new Dictionary<string, ProgressionValue>();

    public ProgressionValue GetProgressionValue(string _name) => ProgressionValues.GetValueOrDefault(_name);
}

public class ProgressionValue
{
    public int Level;
    public ProgressionClass ProgressionClass;
}

public class ProgressionClass
{
    public int MaxLevel;
}

public class Quest
{
    public List<BaseObjective> Objectives = new List<BaseObjective>();
    public Dictionary<string, string> DataVariables = new Dictionary<string, string>();
    public PrefabInstance QuestPrefab;
}

public class BaseObjective { }

public class ObjectiveRandomPOIGoto : BaseObjective { }

public class PrefabInstance
{
    public PathAbstractions.AbstractedLocation location;
}

public static class PathAbstractions
{
    public struct AbstractedLocation
    {
        public string Name;
    }
}

public class SingletonMonoBehaviour<T> where T : new()
{
    public static T Instance = new T();
}

public class ConnectionManager
{
    // The stand-in plays a single-player game, which is its own server.
    public bool IsServer = true;
}
