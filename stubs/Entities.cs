// A stand-in for the game's player, progression, quest and network parts (7 Days to Die), written for this
// mod from its calls; not the game's code. They hold data only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Entity : UnityEngine.Object
{
    // What the entity rides, if anything.
    public Entity AttachedToEntity;
}

public class EntityVehicle : Entity
{
    readonly Vehicle vehicle = new Vehicle();

    public Vehicle GetVehicle() => vehicle;
}

public class Vehicle { }

public class EntityAlive : Entity
{
    public int Health = 100;

    public bool IsDead() => Health <= 0;

    readonly Dictionary<string, float> cvars = new Dictionary<string, float>();

    public readonly Inventory inventory = new Inventory();
    public readonly Bag bag = new Bag();
    public Progression Progression = new Progression();

    public float GetCVar(string _name) => cvars.GetValueOrDefault(_name);

    public void SetCVar(string _name, float _value) => cvars[_name] = _value;
}

public class EntityPlayer : EntityAlive { }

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

    public static float GetLevelPercent(EntityPlayer _player) => 1f - (float)_player.Progression.ExpToNextLevel / Math.Max(1, _player.Progression.ExpForNextLevel);

    // The stand-in keeps the player's stats in cvars named after them.
    public static string GetStatValue(PassiveEffects _stat, EntityPlayer _player, DisplayInfoEntry _infoEntry) =>
        _player.GetCVar(_stat.ToString()).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
}

public class Progression
{
    // The game's progression classes (progression.xml), by name.
    public static Dictionary<string, ProgressionClass> ProgressionClasses = new Dictionary<string, ProgressionClass>();

    public int Level = 1;
    public int ExpToNextLevel;
    public int ExpForNextLevel = 1;
    public int ExpDeficit;
    public int SkillPoints;
    public readonly Dictionary<string, ProgressionValue> ProgressionValues = new Dictionary<string, ProgressionValue>();

    // The player's value of a class, at level 0 until set.
    public ProgressionValue GetProgressionValue(string _name) =>
        ProgressionValues.TryGetValue(_name, out ProgressionValue value) ? value
        : ProgressionClasses.TryGetValue(_name, out ProgressionClass progressionClass) ? ProgressionValues[_name] = new ProgressionValue { ProgressionClass = progressionClass } : null;
}

public enum ProgressionType { Attribute, Skill, Perk, BookGroup, Book, Crafting, SkillGroup, Recipe }

// A class of progression.xml: an attribute, skill, perk, book group, book or crafting skill, under its parent.
public class ProgressionClass
{
    public enum DisplayTypes { AttributesOnly, ProfessionSkills, Skills }

    public string Name, NameKey, Icon, ParentName = "";
    public ProgressionType Type;
    public int MaxLevel = 1;
    public int BaseCostToLevel = 1;
    public List<DisplayData> DisplayDataList = new List<DisplayData>();

    public ProgressionClass Parent => Progression.ProgressionClasses.GetValueOrDefault(ParentName);
    public List<ProgressionClass> Children => Progression.ProgressionClasses.Values.Where(c => c.ParentName == Name).ToList();

    public bool IsAttribute => Type == ProgressionType.Attribute;
    public bool IsSkill => Type == ProgressionType.Skill;
    public bool IsPerk => Type == ProgressionType.Perk;
    public bool IsBookGroup => Type == ProgressionType.BookGroup;
    public bool IsBook => Type == ProgressionType.Book;
    public bool IsCrafting => Type == ProgressionType.Crafting;

    // What a crafting skill shows for an item: the levels at which each quality starts.
    public class DisplayData
    {
        public ProgressionClass Owner;
        public int[] QualityStarts = Array.Empty<int>();

        public int GetQualityLevel(int _level) => QualityStarts.Count(start => _level >= start);
    }
}

public class ProgressionValue
{
    public int Level;
    public ProgressionClass ProgressionClass;

    public string Name => ProgressionClass.Name;

    public int CalculatedLevel(EntityPlayer _player) => Level;

    // A level up to the class's maximum, for its cost in skill points.
    public bool CanPurchase(EntityPlayer _player, int _level) => _level <= ProgressionClass.MaxLevel && _player.Progression.SkillPoints >= ProgressionClass.BaseCostToLevel;
}

// A quest: its objectives, its data (POIName, the localised name of its POI), its POI, and who shared it.
public class Quest
{
    public List<BaseObjective> Objectives = new List<BaseObjective>();
    public Dictionary<string, string> DataVariables = new Dictionary<string, string>();
    public PrefabInstance QuestPrefab;
    public bool Active = true;
    public bool RallyMarkerActivated;
    public int SharedOwnerID = -1;

    public string GetPOIName() => DataVariables.GetValueOrDefault("POIName", "");
}

public class BaseObjective
{
    public enum ObjectiveStates { NotStarted, InProgress, Warning, Complete, Failed }

    public Quest OwnerQuest;
    public ObjectiveStates ObjectiveState = ObjectiveStates.InProgress;

    public bool Complete => ObjectiveState == ObjectiveStates.Complete;
}

public class ObjectiveRandomPOIGoto : BaseObjective { }

// A reward of a quest: an item.
public class BaseReward
{
    public ItemStack Item;
}

public class Prefab
{
    public string PrefabName;
}

// A prefab placed in the world, and where its files are.
public class PrefabInstance
{
    public Prefab prefab;
    public PathAbstractions.AbstractedLocation location;
}

public static class PathAbstractions
{
    public struct AbstractedLocation
    {
        public string Name;
        public string FullPathNoExtension;
    }
}

// The world's loaded area and the prefabs the world generator placed in it.
public class ChunkCluster
{
    public readonly ChunkProviderGenerateWorld ChunkProvider = new ChunkProviderGenerateWorld();
}

public class ChunkProviderGenerateWorld
{
    readonly DynamicPrefabDecorator decorator = new DynamicPrefabDecorator();

    public DynamicPrefabDecorator GetDynamicPrefabDecorator() => decorator;
}

public class DynamicPrefabDecorator
{
    public readonly List<PrefabInstance> allPrefabs = new List<PrefabInstance>();
}

public class BiomeDefinition
{
    public string m_sBiomeName;
}

// The players the game knows, by entity id.
public class PersistentPlayerList
{
    public readonly Dictionary<int, PersistentPlayerData> Players = new Dictionary<int, PersistentPlayerData>();

    public PersistentPlayerData GetPlayerDataFromEntityID(int _entityId) => Players.GetValueOrDefault(_entityId);
}

public class PersistentPlayerData
{
    public PlayerName PlayerName;
}

public class PlayerName
{
    public string DisplayName;
}

public class EntityNPC : EntityAlive
{
    public NPCInfo NPCInfo = new NPCInfo();
}

public class EntityDrone : EntityNPC { }

public class NPCInfo
{
    public string Portrait;
}

// A response the player can give in a dialog; it needs the cvars of its requirements.
public class DialogResponse
{
    public string Text;
    public List<DialogRequirement> RequirementList = new List<DialogRequirement>();

    public string GetRequiredDescription(EntityPlayerLocal _player) => RequirementList.FirstOrDefault(r => !r.CheckRequirement(_player))?.Description ?? "";
}

public class DialogRequirement
{
    public string CVar, Description;

    public bool CheckRequirement(EntityPlayer _player) => _player.GetCVar(CVar) > 0f;
}

// The dialog the player is in, and who answers.
public class XUiM_Dialog
{
    public EntityNPC Respondent;
}

namespace Challenges
{
    public class ChallengeClass
    {
        public string Name;
    }

    public class BaseChallengeObjective
    {
        public string DescriptionText, StatusText, ObjectiveText;
        public float FillAmount;
        public bool Complete;
    }

    public class Challenge
    {
        public enum ChallengeStates { Active, Completed, Redeemed }

        public ChallengeClass ChallengeClass;
        public ChallengeStates ChallengeState;
        public bool IsTracked;
        public List<BaseChallengeObjective> ObjectiveList = new List<BaseChallengeObjective>();

        public bool ReadyToComplete => ChallengeState == ChallengeStates.Completed;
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

// Buffs of buffs.xml: <buff name="" description_key="" icon_color="r,g,b"><effect_group><passive_effect name="" value=""/></effect_group></buff>.
public static class BuffManager
{
    public static Dictionary<string, BuffClass> Buffs = new Dictionary<string, BuffClass>();

    public static BuffClass GetBuff(string _name) => Buffs.GetValueOrDefault(_name);
}

public class BuffClass
{
    public string Name, Description;
    public Color IconColor = Color.white;
    public MinEffectController Effects = new MinEffectController();
}

public class MinEffectController
{
    public List<MinEffectGroup> EffectGroups = new List<MinEffectGroup>();
}

public class MinEffectGroup
{
    public List<PassiveEffect> PassiveEffects = new List<PassiveEffect>();
}

public class PassiveEffect
{
    public PassiveEffects Type;
    public float Value;

    // A line "name: +value" (or -value) for the buff's info.
    public void AddColoredInfoStrings(ref List<string> _infoList, float _duration) =>
        _infoList.Add($"[DECEA3]{Type}[-]: {(Value > 0f ? "+" : "")}{Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)}");
}

public class BuffValue
{
    public BuffClass BuffClass;
    public float DurationInSeconds;
}

// A buff the player has, as the HUD lists it.
public class EntityUINotification
{
    public BuffValue Buff;

    public Color GetColor() => Buff.BuffClass.IconColor;
}

public static class XUiM_PlayerBuffs
{
    // The lines of the buff's passive effects (of the overriding buff when there is one).
    public static string GetInfoFromBuff(EntityPlayerLocal _player, EntityUINotification _notification, BuffValue _overridenBuff)
    {
        BuffValue buff = _overridenBuff ?? _notification.Buff;
        List<string> lines = new List<string>();
        foreach (PassiveEffect effect in buff.BuffClass.Effects.EffectGroups.SelectMany(g => g.PassiveEffects))
        {
            effect.AddColoredInfoStrings(ref lines, buff.DurationInSeconds);
        }
        return string.Join("\n", lines);
    }
}

public static class XUiM_Trader
{
    // The stand-in's traders sell at the items' EconomicValue, times the count.
    public static int GetBuyPrice(XUi _xui, ItemValue _itemValue, int _count, ItemClass _itemClass, int _index) =>
        (int)(float.Parse(_itemValue.ItemClass.Properties.Value("EconomicValue", "0"), System.Globalization.CultureInfo.InvariantCulture) * _count);
}
