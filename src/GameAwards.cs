using UnityEngine;

/// <summary>
/// One award of the catalogue: what it costs (strCoin, e.g. "500 tickets"), its name, its kind
/// (awardType 4 = a coin pack) and its picture, downloaded from imgUrl on demand.
/// </summary>
public class GameAwards
{
    public int awardType;
    public string strName;
    public string strCoin;
    public string imgUrl;
    public Texture image;
    public bool imgLoading;
}
