/*
 * On each left-button press, casts a ray from the main camera through the mouse position and
 * forwards the click to the MH_Control of any hit object whose name contains "Ball ". Nothing
 * happens while FlickCam is unassigned.
 */
using UnityEngine;

public class ClickDetection : MonoBehaviour {
    public Camera FlickCam;
    RaycastHit hit = new RaycastHit();
    Ray ray = new Ray();

	void Start () {
    }
    // Update is called once per frame
    void Update()
    {
        if (FlickCam == null)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name.Contains("Ball "))
                {
                    hit.transform.gameObject.GetComponent<MH_Control>().OnClick();
                }
            }
        }
    }
}
