/// <summary>
/// Tells TableManager which tables there are, where each one's text is, and how to read a row.
/// </summary>
public interface ITableManagerConfig<T>
{
    T[] GetAllTable();

    string GetPath(T table);

    ATableBase LoadConfig(T table, string config);
}
