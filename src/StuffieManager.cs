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
