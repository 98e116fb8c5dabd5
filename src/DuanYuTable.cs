using System.Collections.Generic;

/// <summary>
/// The bots' chat phrases of the hall string table.
/// </summary>
public class DuanYuTable
{
    public List<DuanYuItem> duanyu = new List<DuanYuItem>();
}
