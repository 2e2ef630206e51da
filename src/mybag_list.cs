/*
 * Runs the bag list screen: each enable turns on the show_bit camera and adds a new
 * BagWindow_mybag_list prefab as a child, each disable hides the camera, and back switches
 * canvases.
 */
using UnityEngine;
using UnityEngine.UI;

public class mybag_list : MonoBehaviour
{
    public Button back_button;
    public Camera show_bit;
    void Start()
    {
        back_button.onClick.AddListener(back_button_fun);
    }

    void back_button_fun()
    {
       mainstart.swich_canvase_data(Canvas_def.Canvas_Call_All_preempt);
    }
    private void OnEnable()
    {
        show_bit.gameObject.SetActive(true);
       
        GameObject one = Instantiate(Resources.Load<GameObject>("Prefab/BagWindow_mybag_list"));
        one.transform.SetParent(this.transform, false);


    }
    private void OnDisable()
    {
        show_bit.gameObject.SetActive(false);
    }
}
