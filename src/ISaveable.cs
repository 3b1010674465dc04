/// <summary>
/// A saveable hands over its data and its key; a saveable object saves and loads itself.
/// </summary>
public interface ISaveable<T>
{
    T GetSaveable();
    string GetSaveKey();
}

public interface ISaveableObject
{
    void Save();
    void Load();
}
