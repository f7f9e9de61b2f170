/// <summary>
/// 列表格子的通用显示属性
/// </summary>
public interface styleCell
{
    /// <summary>
    /// Every member has both get and set, so implementers need writable properties.
    /// </summary>
    string name { get; set; }

    int quality { get; set; }

    string info { get; set; }

    string urlPic { get; set; }
}
