/// <summary>
/// Generic IInfo pairing one key with one value, of any types.
/// </summary>
public struct ShortInfo<KeyWord, ValueWord> : IInfo
{
    public KeyWord keyWord;
    public ValueWord value;

    public ShortInfo(KeyWord _keyWord, ValueWord _value)
    {
        keyWord = _keyWord;
        value = _value;
    }
}
