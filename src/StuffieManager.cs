using UnityEngine;
using System;

/// <summary>
/// One entry per toy: its normal sprites by name and its glow sprites.
/// </summary>
[Serializable]
public class StuffieData
{
    public string _Name;
    public Normal[] NormalStuffie;
    public Sprite[] _Glow;
}

[Serializable]
public class Normal
{
    public string StuffieName;
    public Sprite _Normal;
}

/// <summary>
/// Keeps the toy collection: the sprites of every toy and the saved list of toys won in each game.
/// </summary>
public class StuffieManager : MonoBehaviour
{
    [SerializeField]
    private StuffieData[] _Stuffies;

    private static StuffieManager instance = null;
    public static StuffieManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType(typeof(StuffieManager)) as StuffieManager;
            return instance;
        }
    }

    /// <summary>
    /// The saved collection: a JSON object with the arrays "CDK", "PT" and "MH" of {"ID", "TS", "Size"},
    /// or "{}" while nothing is saved.
    /// </summary>
    public string JnDataAsString
    {
        get { return PlayerPrefs.GetString("StuffieCollection", "{}"); }
    }

    /// <summary>
    /// The id comes as the JSON text of "ID", so a quoted name is read without its quotes. Game ids:
    /// MH 0, CDK 1, PT 2.
    /// </summary>
    public Sprite GetStuffiefromID(string pID, int pGameID)
    {
        return GetStuffie(pID).NormalStuffie[pGameID]._Normal;
    }

    public Sprite GetGlowfromID(string pID, int pGameID)
    {
        return GetStuffie(pID)._Glow[pGameID];
    }

    private StuffieData GetStuffie(string pID)
    {
        string lName = pID.Trim('"');
        return Array.Find(_Stuffies, s => s._Name == lName);
    }

    /// <summary>
    /// The toy's size for its star count, 1 to 5; FillStarForStuffie reads the count back from it.
    /// </summary>
    public float getSizefromStar(int pStar)
    {
        switch (pStar)
        {
            case 1: return 1.08f;
            case 2: return 1.35f;
            case 3: return 1.44f;
            case 4: return 1.8f;
            case 5: return 1.98f;
        }
        return 1f;
    }
}
