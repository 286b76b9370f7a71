/*
 * Two seconds after ResetAfterSometime, sets the child StuffieRef image to the sprite
 * StuffieManager returns for the given toy name and game id.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StuffieItem : MonoBehaviour
{
    private string IDname;
    private Image img;

    private void Awake()
    {
        img = transform.FindChild("StuffieRef").GetComponent<Image>();
    }

    public void ResetAfterSometime(string pStuffieName,int pGameID)
    {
        // The name is read when the wait ends.
        IDname=pStuffieName;
        StartCoroutine(ChangeTexture(pGameID));
    }

    IEnumerator ChangeTexture(int pGameID)
    {
        yield return new WaitForSeconds(2);
        img.sprite = StuffieManager.Instance.GetStuffiefromID(IDname,pGameID);
        
    }
}
