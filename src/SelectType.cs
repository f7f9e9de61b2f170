/// <summary>
/// 选择方式
/// </summary>
public enum SelectType
{
    Multple,
    One,
}
