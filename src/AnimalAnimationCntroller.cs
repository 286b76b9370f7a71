/*
 * Passes pointer enter and exit on this object to the serialized StuffieUI as down and up calls,
 * sending its own GameObject.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class AnimalAnimationCntroller : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
{

    [SerializeField]
    private StuffieUI stuffUI;

   

   
    public void OnPointerEnter(PointerEventData evd)
    {
        stuffUI.OnPointerDownOnImage(gameObject);
    }

    public void OnPointerExit(PointerEventData evd)
    {
        stuffUI.OnPointerUpOnImage(gameObject);
    }

   
}
