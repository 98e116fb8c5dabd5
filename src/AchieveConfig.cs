using System.Collections.Generic;

/// <summary>
/// The achievement definitions (levels of each achievement, from Chinese/achieveConfig).
/// achList holds one row per achievement: its first level.
/// </summary>
public static class AchieveConfig
{
    private static List<AchieveType> levels;
    private static List<AchieveType> m_achList;

    public static List<AchieveType> achList
    {
        get
        {
            Init();
            return m_achList;
        }
    }

    public static void Init()
    {
        if (levels != null)
        {
            return;
        }
        levels = XMlDesSer.XmlDeserialize<List<AchieveType>>(HallResHelper.LoadTexgAsset("Chinese/achieveConfig").text);
        levels.Sort((a, b) => a.id != b.id ? a.id.CompareTo(b.id) : a.need.CompareTo(b.need));
        m_achList = new List<AchieveType>();
        int lastId = int.MinValue;
        int index = 0;
        foreach (AchieveType t in levels)
        {
            index = t.id == lastId ? index + 1 : 1;
            t.index = index;
            if (index == 1)
            {
                m_achList.Add(t);
            }
            lastId = t.id;
        }
    }

    /// <summary>
    /// The highest level the count has reached; below the first level, that level marked as not
    /// reached (index 0). Null for an unknown achievement.
    /// </summary>
    public static AchieveType GetAchieveType(achieve ach)
    {
        Init();
        AchieveType reached = null;
        AchieveType first = null;
        foreach (AchieveType t in levels)
        {
            if (t.id != ach.id)
            {
                continue;
            }
            if (first == null)
            {
                first = t;
            }
            if (ach.val >= t.need)
            {
                reached = t;
            }
        }
        if (reached != null || first == null)
        {
            return reached;
        }
        AchieveType notYet = new AchieveType();
        notYet.id = first.id;
        notYet.need = first.need;
        notYet.strName = first.strName;
        notYet.strDesc = first.strDesc;
        notYet.PrizeType = first.PrizeType;
        notYet.PrizeVal = first.PrizeVal;
        return notYet;
    }
}
