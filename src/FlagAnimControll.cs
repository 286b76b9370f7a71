using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class FlagAnimControll : MonoBehaviour {
    public Sprite[] _FlagSprit;
    public float _DelayTime;
    public Image _ThisImg;
    private int FlagIndex;
    

    void OnEnable() {
        _ThisImg = GetComponent<Image>();
        StartCoroutine(StartChangingSprite());
    }

   
    /// <summary>
    /// Shows each sprite for _DelayTime seconds, then starts itself again from index 0 to loop
    /// forever. An empty array never shows anything and ends.
    /// </summary>
    private IEnumerator StartChangingSprite() {
        while (_FlagSprit.Length > FlagIndex) {
            _ThisImg.sprite = _FlagSprit[FlagIndex];
            FlagIndex++;
            yield return new WaitForSeconds(_DelayTime);
        }
        if (FlagIndex > 0 && FlagIndex.Equals(_FlagSprit.Length)) {
            FlagIndex = 0;
            StartCoroutine(StartChangingSprite());
        }

    }



}
