using UnityEngine;
using System;

/// <summary>
/// AllowMultiple defaults to false, so each member can carry this tag only once.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class JALVIBEXSerializableAttribute : System.Attribute
{
    /// <summary>
    /// Flag for only storing this class of obj in the editor.
    /// Useful for data that doesnt need to be saved in the app bundle.
    /// </summary>
    public bool EditorOnly = false;

    /// <summary>
    /// If defined, this will be the columnname in the database.
    /// </summary>
    public string ShortName = string.Empty;
}

/// <summary>
/// Classes only. A fractional order such as 1.5 places a class between orders 1 and 2.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class JALVIBEXSerializableClassAttribute : System.Attribute
{
    /// <summary>
    /// This float defines what save order this object class will happen.
    /// The higher the number, the later this class will save.
    /// </summary>
    public float SQLiteSaveOrder = 0;
}

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class JALVIBEXForeignKeyAttribute : System.Attribute
{
    public Type ForeignType = null;
}

/// <summary>
/// No members; the meaning comes from the tag being present.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class JALVIBEXPrimaryKeyAttribute : System.Attribute {}

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class JALVIBEXNotNullAttribute : System.Attribute {}



// This is for defining if a data obj should be shown in the list view of the data editor.
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class JALVIBEXShowInListViewAttribute : System.Attribute
{
    /// <summary>
    /// The display priority, 
    ///     if a prop has a priory less than 100 then its shown first.
    ///     After that, this prop will show after props w/out a display priority value.
    /// </summary>
    public float DisplayPriority = 0;
}



// This defines that a property should NOT be shown on the generic data object editor screen.
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class JALVIBEXDontDrawInEditorWindowAttribute : System.Attribute {}
