/*
 * Lets the user choose with a slider how many of the first entry in mainstart.send_one_box_fire to
 * open, then sends an M665 message with the chosen ids. Start fills the view from that shared
 * list, and the send, slider and reply handlers all read its index 0, so it must hold an entry
 * while the panel lives. Update takes one reply per frame from the shared send_box_reback queue.
 * On "200" it builds one sele_box_number_view entry per opened box and opens the
 * Panel_sele_box_click prefab two levels up. Closing clears the shared entry and sets
 * ag_mybag_list so the bag list reloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class open_box_bag_number : MonoBehaviour
{
    public Button send_button;
    public Button close_button;
    public RawImage send_pic;
    public Text number;
    public Text yuaang_number;
    public Text boxname;
    public Slider slider;
    void Start()
    {
        slider.onValueChanged.AddListener((float a) => { onnumber_fun(); });
        if (mainstart.send_one_box_fire.Count > 0)
        {
            StartCoroutine(mainstart.DownloadImage(mainstart.send_one_box_fire[0].food_pic, tex => send_pic.texture = tex));
            number.text = "×" + mainstart.send_one_box_fire[0].number;
            slider.minValue = 0;
            slider.maxValue = mainstart.send_one_box_fire[0].number;
            slider.value = 0;
            boxname.text = mainstart.send_one_box_fire[0].food_name;
        }
        else
        {
            mainstart.show_messagebox(gameObject, "没有获取到数据");
        }

        send_button.onClick.AddListener(send_bt_box);
        close_button.onClick.AddListener(close_fun);
    }
    void send_bt_box()
    {
        if (slider.value == 0)
        {
            mainstart.show_messagebox(gameObject, mainstart.show_exp_app[173]);
            return;
        }
        string dd = "";
        // Below the full count, only the first slider.value ids of the comma-separated dataidal
        // are sent, for example dataidal "a,b,c" with the slider at 2 gives "a,b-2".
        if (slider.value<mainstart.send_one_box_fire[0].number)
        {
            string[] deta_one= mainstart.send_one_box_fire[0].dataidal.Split(',');
            for (int i=0;i< slider.value;i++)
            {
                dd = dd + deta_one[i] + ',';
            }
            // Drops the trailing comma the loop leaves after the last id.
            dd=dd.Remove(dd.Length-1,1);
            Jump_date_all.Instance_data.Send_Message(user_data.userid + "-0", "M665", dd+"-"+ slider.value);
        }
        else
        {
            // At the maximum, the whole dataidal string goes with the full number.
            Jump_date_all.Instance_data.Send_Message(user_data.userid + "-0", "M665", mainstart.send_one_box_fire[0].dataidal+ "-"+ mainstart.send_one_box_fire[0].number);
        }
        
    }
    void close_fun()
    {
        mainstart.ag_mybag_list = true;
        mainstart.send_one_box_fire.Clear();
        Destroy(gameObject);
    }
    void onnumber_fun()
    {
        number.text = "×" + (mainstart.send_one_box_fire[0].number - slider.value);
        yuaang_number.text = slider.value.ToString();

    }
    void Update()
    {
        if (mainstart.send_box_reback.Count > 0)
        {
            if (mainstart.send_box_reback[0]=="200")
            {
                mainstart.ag_mybag_list = true;
                mainstart.sele_box_number_view.Clear();
                // slider.value is read again here, so the count of entries matches the amount that
                // was sent only if the slider was not moved while waiting for the reply.
                for (int i = 0; i < slider.value; i++)
                {
                    sele_box_info_open one = new sele_box_info_open();
                    one.type_int = mainstart.send_one_box_fire[0].type_int;
                    one.box_pic = mainstart.send_one_box_fire[0].food_pic;
                    mainstart.sele_box_number_view.Add(one);
                }
                GameObject look_set = Instantiate(Resources.Load<GameObject>("Prefab/Panel_sele_box_click"));
                look_set.transform.SetParent(transform.parent.parent.transform, false);
                look_set.name = "Panel_sele_box_click_open";
                close_fun();
            }
            else
            {
                mainstart.show_messagebox(gameObject, mainstart.show_exp_app[174]);
            }
            mainstart.send_box_reback.RemoveAt(0);
        }
    }
}
