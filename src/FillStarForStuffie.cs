/*
 * Shows one to five yellow stars according to the width of the _Stuffie rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillStarForStuffie : MonoBehaviour {

    [SerializeField] private Sprite YellowStar;

    [SerializeField] private Image[] FiveStar; 

    [SerializeField] private RectTransform _Stuffie;

    private int StarCount;

	void Start()
    {
        float Scale = _Stuffie.sizeDelta.x / 100f;
        // Scale is width divided by 100, so a width of 135 gives 1.35 and two stars; any unlisted
        // width leaves StarCount at 0 and changes no star.
        if (Scale.Equals(1.08f))
            StarCount = 1;
        else if (Scale.Equals(1.35f))
            StarCount = 2;
        else if (Scale.Equals(1.44f))
            StarCount = 3;
        else if (Scale.Equals(1.8f))
            StarCount = 4;
        else if (Scale.Equals(1.98f))
            StarCount = 5;

        for (int i = 0; i < StarCount; i++)
        {
            FiveStar[i].sprite = YellowStar;
        }
	}
}
