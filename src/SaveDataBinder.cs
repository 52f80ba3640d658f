using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Lets a save file name only the types that SaveData is made of; any other type stops the load.
/// </summary>
public class SaveDataBinder : SerializationBinder
{
    static readonly Type[] types = { typeof(SaveData), typeof(TDifficultyData), typeof(TMatchedGroups), typeof(TMatchedCards), typeof(TCompletedBuildings) };

    public override Type BindToType(string assemblyName, string typeName)
    {
        // List<int> names the runtime that wrote it, so only the start of its name is compared
        if (typeName.StartsWith("System.Collections.Generic.List`1[[System.Int32,", StringComparison.Ordinal)) return typeof(List<int>);

        foreach (Type t in types)
        {
            if (t.FullName == typeName) return t;
        }

        throw new SerializationException("a save can't hold " + typeName);
    }
}
