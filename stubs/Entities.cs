// A stand-in for the game's player, progression, quest and network parts (7 Days to Die), written for this
// mod from its calls; not the game's code. They hold data only.
using System.Collections.Generic;

public class EntityPlayerLocal
{
    readonly Dictionary<string, float> cvars = new Dictionary<string, float>();

    public Progression Progression = new Progression();

    public float GetCVar(string _name) => cvars.GetValueOrDefault(_name);

    public void SetCVar(string _name, float _value) => cvars[_name] = _value;
}

public class Progression
{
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
