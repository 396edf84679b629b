/// <summary>
/// An object that saves itself as a string through SaveDataManager.
/// </summary>
public interface ISaveData
{
    string WriteSave();

    void LoadSave(string data);

    void SaveConfig();
}
