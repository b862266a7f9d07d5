// A stand-in for the game's XUi, the UI system of 7 Days to Die, written for this mod; not the game's code.
// Window groups and windows are built from the loaded mods' Config/XUi XML: each element is a view whose
// name is its id and whose controller attribute names its controller class (a plain XUiController when
// none). Nothing is drawn: views hold their attributes and the values their {bindings} give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Creating a LocalPlayerUI builds its XUi and window manager and makes that instance the one
/// GetUIForPrimaryPlayer returns. The XUi constructor indexes every window definition by name, so a
/// later definition with the same name replaces an earlier one. It then builds one controller tree
/// per window group: each child controller is created and attached before the group's Init runs
/// down the finished tree. The window manager opens or closes a group by its ID and passes OnOpen
/// or OnClose down its tree, and only open groups are updated and have their bindings refreshed by
/// XUi.Update. A binding is answered by the view's own controller or by the nearest parent that
/// answers, and becomes an empty string when none does.
/// </summary>
public class LocalPlayerUI
{
    public readonly XUi xui;
    public readonly GUIWindowManager windowManager;
    public EntityPlayerLocal entityPlayer;
    public readonly PlayerActionsLocal playerInput = new PlayerActionsLocal();
    public readonly CursorController CursorController = new CursorController();

    // The newest one is the primary (local) player's.
    static LocalPlayerUI primary;

    public LocalPlayerUI()
    {
        xui = new XUi(this);
        windowManager = new GUIWindowManager(xui);
        primary = this;
    }

    public static LocalPlayerUI GetUIForPrimaryPlayer() => primary;

    public static LocalPlayerUI GetUIForPlayer(EntityPlayerLocal _player) => primary?.entityPlayer == _player ? primary : null;
}

public class GUIWindowManager
{
    readonly XUi xui;

    public GUIWindowManager(XUi _xui) => xui = _xui;

    public void Open(string _windowName, bool _bModal, bool _bIsNotEscClosable = false, bool _bCloseAllOpenWindows = true)
    {
        XUiWindowGroup group = xui.WindowGroups.Find(g => g.ID == _windowName);
        if (group != null && !group.isOpen)
        {
            group.isOpen = true;
            group.Controller.OnOpen();
        }
    }

    public void OpenIfNotOpen(string _windowName, bool _bModal) => Open(_windowName, _bModal);

    public void CloseIfOpen(string _windowName) => Close(_windowName);

    // The stand-in always shows the whole HUD.
    public bool IsHUDEnabled() => true;
    public bool IsFullHUDDisabled() => false;
    public bool IsHUDPartialHidden() => false;

    public void Close(string _windowName)
    {
        XUiWindowGroup group = xui.WindowGroups.Find(g => g.ID == _windowName);
        if (group != null && group.isOpen)
        {
            group.isOpen = false;
            group.Controller.OnClose();
        }
    }
}

public class XUiWindowGroup
{
    public string ID;
    public XUiController Controller;
    public bool isOpen;
}

public class XUi : UnityEngine.Object
{
    public readonly LocalPlayerUI playerUI;
    public readonly List<XUiWindowGroup> WindowGroups = new List<XUiWindowGroup>();
    public readonly XUiC_GamepadCalloutWindow calloutWindow = new XUiC_GamepadCalloutWindow();
    public readonly XUiC_CollectedItemList CollectedItemList = new XUiC_CollectedItemList();
    public readonly XUiC_DragAndDropWindow dragAndDrop = new XUiC_DragAndDropWindow();
    public readonly XUiM_Dialog Dialog = new XUiM_Dialog();
    XUiM_PlayerInventory playerInventory;

    // The local player's inventory, once there is a player.
    public XUiM_PlayerInventory PlayerInventory => playerInventory ??= playerUI.entityPlayer == null ? null : new XUiM_PlayerInventory(playerUI.entityPlayer);

    // The game's own windows and window groups that the mods' views replace or fill; a mod's window of
    // the same name takes the place of the game's.
    static readonly XElement gameXui = XElement.Parse(
        "<xui><window name='ingameMenu' controller='InGameMenuWindow'/>" +
        "<window name='windowBackpack' controller='BackpackWindow'/><window name='windowAssemble' controller='AssembleWindow'/>" +
        "<window name='windowpaging' controller='WindowSelector'/><window name='tipWindow' controller='TipWindow'/>" +
        "<window name='loadingScreen' controller='LoadingScreen'/>" +
        "<window name='windowCraftingList' controller='RecipeList'/><window name='windowCraftingInfo' controller='CraftingInfoWindow'/>" +
        "<window name='windowForgeInput' controller='WorkstationMaterialInputGrid'/><window name='windowRecipeTracker' controller='RecipeTrackerWindow'/>" +
        "<window name='windowSkillList' controller='SkillListWindow'/><window name='windowTrader'/>" +
        "<window name='windowQuestTracker' controller='QuestTrackerWindow'/><window name='windowQuestDescription' controller='QuestDescriptionWindow'/>" +
        "<window name='windowQuestOffer' controller='QuestOfferWindow'/><window name='windowQuestTurnIn'/><window name='windowSpawnSelection' controller='SpawnSelectionWindow'/>" +
        "<window name='windowVehicleParts'/><window name='windowDroneParts'/><window name='windowToolsGrid' controller='WorkstationToolGrid'/>" +
        "<window_group name='ingameMenu'><window name='ingameMenu'/></window_group>" +
        "<window_group name='windowpaging'><window name='windowpaging'/></window_group>" +
        "<window_group name='tipWindow'><window name='tipWindow'/></window_group>" +
        "<window_group name='loadingScreen'><window name='loadingScreen'/></window_group>" +
        "<window_group name='crafting'><window name='windowCraftingList'/><window name='windowCraftingInfo'/></window_group>" +
        "<window_group name='forge'><window name='windowCraftingList'/><window name='windowCraftingInfo'/><window name='windowForgeInput'/>" +
        "<window name='windowToolsGrid'/></window_group>" +
        "<window_group name='recipeTracker'><window name='windowRecipeTracker'/></window_group>" +
        "<window_group name='skills'><window name='windowSkillList'/></window_group><window_group name='trader'><window name='windowTrader'/></window_group>" +
        "<window_group name='questTracker'><window name='windowQuestTracker'/></window_group>" +
        "<window_group name='questDescription'><window name='windowQuestDescription'/></window_group>" +
        "<window_group name='questOffer'><window name='windowQuestOffer'/></window_group>" +
        "<window_group name='questTurnIn'><window name='windowQuestTurnIn'/></window_group>" +
        "<window_group name='spawnSelection'><window name='windowSpawnSelection'/></window_group>" +
        "<window_group name='backpack'><window name='windowBackpack'/></window_group>" +
        "<window_group name='assemble'><window name='windowAssemble'/></window_group>" +
        "<window_group name='vehicle'><window name='windowVehicleParts'/></window_group>" +
        "<window_group name='drone'><window name='windowDroneParts'/></window_group>" +
        "<window_group name='workstation'><window name='windowToolsGrid'/></window_group></xui>");

    public XUi(LocalPlayerUI _playerUI)
    {
        playerUI = _playerUI;
        Dictionary<string, XElement> windows = new Dictionary<string, XElement>();
        foreach (XElement window in gameXui.Elements("window").Concat(WorldStaticData.ConfigElements("XUi/windows.xml", "window")))
        {
            windows[window.GetAttribute("name")] = window;
        }
        foreach (XElement groupElement in gameXui.Elements("window_group").Concat(WorldStaticData.ConfigElements("XUi/xui.xml", "window_group")))
        {
            XUiWindowGroup group = new XUiWindowGroup { ID = groupElement.GetAttribute("name") };
            group.Controller = CreateController(new XElement(groupElement.Name, groupElement.Attributes()), null, group);
            foreach (XElement window in groupElement.Elements("window"))
            {
                CreateController(windows[window.GetAttribute("name")], group.Controller, group);
            }
            group.Controller.Init();
            WindowGroups.Add(group);
        }
    }

    // The game loads the asset from its bundles; the stand-in makes an empty one named by its path.
    public void LoadData<T>(string _path, Action<T> _callback) where T : UnityEngine.Object, new() => _callback(new T { name = _path });

    public static string UppercaseFirst(string _s) => _s.Length == 0 ? _s : char.ToUpper(_s[0]) + _s.Substring(1);

    public static bool IsGameRunning() => GameManager.Instance.World != null;

    public XUiController FindWindowGroupByName(string _name) => WindowGroups.Find(g => g.ID == _name)?.Controller;

    // Runs Update down the tree of every open window group, then shows its bindings' current values.
    public void Update(float _dt)
    {
        foreach (XUiWindowGroup group in WindowGroups.Where(g => g.isOpen))
        {
            group.Controller.Update(_dt);
            group.Controller.RefreshBindings();
        }
    }

    XUiController CreateController(XElement _element, XUiController _parent, XUiWindowGroup _group)
    {
        string name = _element.GetAttribute("controller");
        Type type = name == "" ? typeof(XUiController)
            : ModManager.GetLoadedMods().SelectMany(m => m.AllAssemblies).Append(typeof(XUi).Assembly).SelectMany(a => a.GetTypes())
                .First(t => typeof(XUiController).IsAssignableFrom(t) && (t.Name == "XUiC_" + name || t.FullName == name));
        XUiController controller = (XUiController)Activator.CreateInstance(type);
        controller.xui = this;
        controller.Parent = _parent;
        controller.windowGroup = _group;
        XUiView view = controller.viewComponent = _element.Name.LocalName switch
        {
            "sprite" => new XUiV_Sprite(),
            "label" => new XUiV_Label(),
            "grid" => new XUiV_Grid(),
            "rect" => new XUiV_Rect(),
            "texture" => new XUiV_Texture(),
            _ => new XUiView(),
        };
        view.ID = _element.GetAttribute("name");
        view.Controller = controller;
        view.UiTransform = new GameObject(view.ID).transform;
        view.UiTransform.parent = _parent?.ViewComponent.UiTransform;
        if (view is XUiV_Label) view.UiTransform.gameObject.AddComponent<UILabel>();
        if (view is XUiV_Grid) view.UiTransform.gameObject.AddComponent<UIGrid>();
        int.TryParse(_element.GetAttribute("width"), out view.Size.x);
        int.TryParse(_element.GetAttribute("height"), out view.Size.y);
        _parent?.children.Add(controller);
        foreach (XAttribute attribute in _element.Attributes().Where(a => a.Name != "name" && a.Name != "controller"))
        {
            controller.ViewComponent.Attributes[attribute.Name.LocalName] = attribute.Value;
            if (!controller.ParseAttribute(attribute.Name.LocalName, attribute.Value, _parent))
            {
                controller.CustomAttributes[attribute.Name.LocalName] = attribute.Value;
            }
        }
        foreach (XElement child in _element.Elements())
        {
            CreateController(child, controller, _group);
        }
        return controller;
    }
}

public class XUiView
{
    public string ID;
    public XUiController Controller;
    // Its object in the scene, and its width and height.
    public Transform UiTransform;
    public Vector2i Size;
    public bool Enabled = true;
    public bool IsVisible = true;
    public bool SoundPlayOnClick;
    // The attributes as the XML gives them, and their values with each {binding} filled in.
    public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
    public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

    static readonly Regex binding = new Regex(@"\{([^{}|]+)(\|[^{}]*)?\}");

    public void RefreshBindings()
    {
        foreach (KeyValuePair<string, string> attribute in Attributes)
        {
            Values[attribute.Key] = binding.Replace(attribute.Value, m => BindingValue(m.Groups[1].Value));
        }
    }

    // Asks the view's controller, then its parents, until one answers.
    string BindingValue(string _bindingName)
    {
        for (XUiController controller = Controller; controller != null; controller = controller.Parent)
        {
            string value = "";
            if (controller.GetBindingValue(ref value, _bindingName))
            {
                return value;
            }
        }
        return "";
    }
}

public class XUiV_Sprite : XUiView
{
    public Color Color;
    public string SpriteName;
}

public class XUiV_Label : XUiView
{
    public string Text;
}

public class XUiV_Rect : XUiView { }

public class XUiV_Texture : XUiView
{
    public Texture Texture;
}

public class XUiV_Grid : XUiView { }

public class XUiController
{
    public XUi xui;
    public XUiController Parent;
    public XUiWindowGroup windowGroup;
    public readonly List<XUiController> children = new List<XUiController>();
    public XUiView viewComponent;
    public readonly Dictionary<string, string> CustomAttributes = new Dictionary<string, string>();
    public bool IsDirty;

    public XUiWindowGroup WindowGroup => windowGroup;
    public XUiView ViewComponent => viewComponent;
    public bool IsOpen => windowGroup.isOpen;

    public event XUiEvent_OnPressEventHandler OnPress;
    public event XUiEvent_OnScrollEventHandler OnScroll;

    // The player clicks the view, or turns the mouse wheel over it.
    public void Pressed(int _mouseButton = 0) => OnPress?.Invoke(this, _mouseButton);
    public void Scrolled(float _delta) => OnScroll?.Invoke(this, _delta);

    public virtual void Init() => children.ForEach(c => c.Init());
    public virtual void OnOpen() => children.ForEach(c => c.OnOpen());
    public virtual void OnClose() => children.ForEach(c => c.OnClose());
    public virtual void Update(float _dt) => children.ForEach(c => c.Update(_dt));

    // The pointer enters (true) or leaves (false) the view.
    public virtual void OnHovered(bool _isOver) { }

    public virtual bool ParseAttribute(string _name, string _value, XUiController _parent) => false;

    public virtual bool GetBindingValue(ref string value, string bindingName) => false;

    public void RefreshBindings(bool _forceAll = false)
    {
        ViewComponent.RefreshBindings();
        children.ForEach(c => c.RefreshBindings(_forceAll));
    }

    internal IEnumerable<T> Descendants<T>() where T : XUiController =>
        children.SelectMany(c => c.Descendants<T>().Prepend(c as T)).Where(c => c != null);

    public T GetChildByType<T>() where T : XUiController => Descendants<T>().FirstOrDefault();

    public T GetParentByType<T>() where T : XUiController
    {
        for (XUiController controller = Parent; controller != null; controller = controller.Parent)
        {
            if (controller is T found)
            {
                return found;
            }
        }
        return null;
    }

    public XUiController GetChildById(string _id)
    {
        foreach (XUiController child in children)
        {
            XUiController found = child.ViewComponent.ID == _id ? child : child.GetChildById(_id);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}

public class XUiC_MainMenu : XUiController
{
    public static bool shownNewsScreenOnce;

    public override bool GetBindingValue(ref string _value, string _bindingName) => false;
}

public class XUiC_InGameMenuWindow : XUiController
{
    public override bool GetBindingValue(ref string _value, string _bindingName) => false;
}

public delegate void XUiEvent_OnPressEventHandler(XUiController _sender, int _mouseButton);

public delegate void XUiEvent_OnScrollEventHandler(XUiController _sender, float _delta);

public delegate void XUiEvent_InputOnChangedEventHandler(XUiController _sender, string _text, bool _changeFromCode);

public class XUiC_SimpleButton : XUiController
{
    public event XUiEvent_OnPressEventHandler OnPressed;

    // The player clicks the button.
    public void Press() => OnPressed?.Invoke(this, 0);
}

public class XUiC_EmptyInfoWindow : XUiController
{
    protected XUiV_Label descriptionText;
}

public class XUiC_VideoPlayer : XUiController
{
    public static bool IsVideoPlaying;
}

// Nothing is drawn: the stand-in shows no gamepad callouts.
public class XUiC_GamepadCalloutWindow : XUiController
{
    public enum CalloutType { None, Menu, MenuPaging, QuestLog, All }

    public void ClearCallouts(CalloutType _type) { }
    public void AddCallout(UIUtils.ButtonIcon _icon, string _action, CalloutType _type) { }
    public void EnableCallouts(CalloutType _type) { }
    public void DisableCallouts(CalloutType _type) { }
    public void SetCalloutsEnabled(CalloutType _type, bool _enabled) { }
}

public static class UIUtils
{
    public enum ButtonIcon { LeftStick, FaceButtonSouth, FaceButtonEast, Paging }
}

// Pages of a list: the page shown and the last one.
public class XUiC_Paging : XUiController
{
    public event Action OnPageChanged;

    public int CurrentPageNumber { get; private set; }
    int lastPage;

    public void SetPage(int _page) => CurrentPageNumber = Math.Clamp(_page, 0, lastPage);

    public void SetLastPageByElementsAndPageLength(int _elements, int _pageLength) => lastPage = Math.Max(0, (_elements - 1) / _pageLength);

    // The player pages forward (up) or back (down).
    public void PageUp() => Turn(CurrentPageNumber + 1);
    public void PageDown() => Turn(CurrentPageNumber - 1);

    void Turn(int _page)
    {
        int page = CurrentPageNumber;
        SetPage(_page);
        if (page != CurrentPageNumber)
        {
            OnPageChanged?.Invoke();
        }
    }
}

public class XUiC_TextInput : XUiController
{
    public event XUiEvent_InputOnChangedEventHandler OnChangeHandler;
    string text = "";

    // The text, typed by the player or set by code: either way OnChangeHandler hears of it.
    public string Text
    {
        get => text;
        set
        {
            text = value;
            OnChangeHandler?.Invoke(this, value, true);
        }
    }
}

// The tabs of the menu windows: the selected one.
public class XUiC_WindowSelector : XUiController
{
    public string Selected;

    public void SetSelected(string _name) => Selected = _name;
}

// The game's window that shows a journal tip.
public class XUiC_TipWindow : XUiController
{
    public string TipText, TipTitle, nextTip;
    public ToolTipEvent CloseEvent;
}

// The icons shown beside the toolbelt as the player collects things, kept in order; and its height.
public class XUiC_CollectedItemList : XUiController
{
    public readonly List<string> notifications = new List<string>();
    public int yOffset;

    public void AddIconNotification(string _iconName, int _count, bool _bAddItem) => notifications.Add(_iconName);

    public void SetYOffset(int _yOffset) => yOffset = _yOffset;
}

public class XUiC_DragAndDropWindow : XUiController
{
    public bool InMenu;
}

// The loading screen: the backgrounds and tips of loadingscreen.xml; it shows the tip after the one shown last.
public class XUiC_LoadingScreen : XUiController
{
    static readonly List<string> backgrounds = new List<string>();
    public static readonly List<string> tips = new List<string>();
    public int currentTipIndex = -1;

    // <loadingscreen><backgrounds><tex file=""/></backgrounds><tips><tip key=""/></tips></loadingscreen>
    public static IEnumerator LoadXml(XmlFile _xmlFile)
    {
        backgrounds.Clear();
        tips.Clear();
        backgrounds.AddRange(_xmlFile.XmlDoc.Root.Elements("backgrounds").Elements("tex").Select(t => t.GetAttribute("file")));
        tips.AddRange(_xmlFile.XmlDoc.Root.Elements("tips").Elements("tip").Select(t => t.GetAttribute("key")));
        yield break;
    }

    public override void OnOpen()
    {
        currentTipIndex = tips.Count == 0 ? -1 : (GamePrefs.GetInt(EnumGamePrefs.LoadingScreenHint) + 1) % tips.Count;
        GamePrefs.Set(EnumGamePrefs.LoadingScreenHint, currentTipIndex);
        base.OnOpen();
    }

    public override bool GetBindingValue(ref string _value, string _bindingName) => false;
}

public class XUiC_CharacterFrameWindow : XUiController
{
    EntityPlayer player;
    List<DisplayInfoEntry> displayInfoEntries = new List<DisplayInfoEntry>();

    public override void OnOpen()
    {
        player = xui.playerUI.entityPlayer;
        displayInfoEntries = UIDisplayInfoManager.Current.GetCharacterDisplayInfo();
        base.OnOpen();
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The HUD's bar of the held item: its class, and the ammo for it the player carries.
public class XUiC_HUDStatBar : XUiController
{
    int currentAmmoCount;
    CachedStringFormatter<int> statcurrentFormatterInt = new CachedStringFormatterInt();
    ItemClass itemClass;

    public EntityPlayer LocalPlayer => xui.playerUI.entityPlayer;

    public override void Update(float _dt)
    {
        if (LocalPlayer != null)
        {
            itemClass = LocalPlayer.inventory.holdingItemItemValue.ItemClass;
            currentAmmoCount = itemClass.Actions[0] is ItemActionAttack attack && attack.MagazineItemNames?.Length > 0
                ? xui.PlayerInventory.GetItemCount(ItemClass.GetItem(attack.MagazineItemNames[0])) : 0;
        }
        base.Update(_dt);
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_SkillListWindow : XUiController
{
    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The skills of one display type (the window's tab).
public class XUiC_SkillList : XUiController
{
    public ProgressionClass.DisplayTypes DisplayType { get; set; }

    public void RefreshSkillList() => IsDirty = true;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_SkillEntry : XUiController
{
    public ProgressionValue currentSkill;
    public bool IsSelected;
    public bool IsHovered { get; private set; }

    public ProgressionValue Skill
    {
        get => currentSkill;
        set => currentSkill = value;
    }

    public override void OnHovered(bool _isOver) => IsHovered = _isOver;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_SkillCraftingInfoEntry : XUiController
{
    public ProgressionClass.DisplayData Data;

    public override bool GetBindingValue(ref string _value, string _bindingName) => false;
}

public class XUiC_VehicleFrameWindow : XUiController
{
    public EntityVehicle Vehicle { get; set; }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_BuffInfoWindow : XUiController
{
    public EntityUINotification Notification;
    public BuffValue overridenBuff;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_ActiveBuffEntry : XUiController
{
    public EntityUINotification Notification;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_CompassWindow : XUiController
{
    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// A trader's item for sale.
public class XUiC_TraderItemEntry : XUiC_SelectableEntry
{
    ItemStack item;
    ItemClass itemClass;
    CachedStringFormatterInt durabilityValueFormatter = new CachedStringFormatterInt();
    CachedStringFormatterInt itemPriceFormatter = new CachedStringFormatterInt();
    protected bool isHovered;

    public int SlotIndex;

    public ItemStack Item
    {
        get => item;
        set
        {
            item = value;
            itemClass = value?.itemValue.ItemClass;
        }
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_QuestEntry : XUiC_SelectableEntry
{
    public Quest Quest;
    public bool IsHovered { get; private set; }

    public override void OnHovered(bool _isOver) => IsHovered = _isOver;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The tracker's objective rows and the colours they take.
public class XUiC_QuestTrackerObjectiveList : XUiController
{
    public string completeColor = "0,255,0,255", incompleteColor = "255,255,255,255", warningColor = "255,255,0,255";
    public string completeHexColor = "00FF00", incompleteHexColor = "FFFFFF", warningHexColor = "FFFF00";
}

public class XUiC_QuestTrackerObjectiveEntry : XUiController
{
    public BaseObjective questObjective;
    public Challenges.BaseChallengeObjective challengeObjective;
    public XUiC_QuestTrackerObjectiveList Owner;
    // The objective shows a checkbox.
    public bool isBool;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The HUD's tracked quest.
public class XUiC_QuestTrackerWindow : XUiController
{
    public Quest currentQuest;

    public Quest CurrentQuest
    {
        get => currentQuest;
        set => currentQuest = value;
    }

    public override void Init() => base.Init();

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// A reward row of a quest being turned in.
public class XUiC_QuestTurnInEntry : XUiC_SelectableEntry
{
    CachedStringFormatterInt durabilityValueFormatter = new CachedStringFormatterInt();
    protected bool isHovered;

    public BaseReward Reward;

    public ItemStack Item => Reward?.Item;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_QuestDescriptionWindow : XUiController
{
    public Quest CurrentQuest { get; set; }

    public override void Init() => base.Init();

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The trader's quest offer; opening it for a quest shows it.
public class XUiC_QuestOfferWindow : XUiController
{
    public enum OfferTypes { Offer, Dialog }

    public Quest Quest { get; set; }

    public override void Init() => base.Init();

    public XUiC_QuestOfferWindow OpenQuestOfferWindow(XUi xui, Quest q, int listIndex = -1, OfferTypes offerType = OfferTypes.Offer, int questGiverID = -1, Action<EntityNPC> onCancel = null)
    {
        Quest = q;
        xui.playerUI.windowManager.Open(windowGroup.ID, true);
        return this;
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_ChallengeEntry : XUiController
{
    public Challenges.Challenge Entry;
    public bool IsChallengeVisible = true;
    public bool IsHovered { get; private set; }
    public string disabledColor = "128,128,128,255", redeemableColor = "0,255,0,255";

    public override void OnHovered(bool _isOver) => IsHovered = _isOver;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_ChallengeEntryDescriptionWindow : XUiController
{
    Challenges.Challenge currentChallengeEntry;
    public Challenges.ChallengeClass challengeClass;

    public Challenges.Challenge CurrentChallengeEntry
    {
        get => currentChallengeEntry;
        set
        {
            currentChallengeEntry = value;
            challengeClass = value?.ChallengeClass;
        }
    }

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// The spawn screen of a new or dead player.
public class XUiC_SpawnSelectionWindow : XUiController
{
    public override void OnOpen() => base.OnOpen();
}

public class XUiC_DialogResponseEntry : XUiC_SelectableEntry
{
    public DialogResponse currentResponse;
    public bool HasRequirement { get; private set; }
    public bool IsHovered { get; private set; }

    // The response, and whether the player meets its requirements.
    public DialogResponse CurrentResponse
    {
        get => currentResponse;
        set
        {
            currentResponse = value;
            HasRequirement = value != null && value.RequirementList.All(r => r.CheckRequirement(xui.playerUI.entityPlayer));
        }
    }

    public override void OnHovered(bool _isOver) => IsHovered = _isOver;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

public class XUiC_DialogRespondentName : XUiController
{
    public override bool GetBindingValue(ref string value, string bindingName) => false;
}

// A row of what unlocks a recipe.
public class XUiC_UnlockByEntry : XUiController
{
    public RecipeUnlockData UnlockData;
    public Recipe Recipe;

    public override bool GetBindingValue(ref string value, string bindingName) => false;
}
