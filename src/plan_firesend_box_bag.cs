/*
 * Gives part of the first entry in mainstart.send_one_box_fire to another user, whose id is read
 * from send_userid, with a slider choosing the amount from 0 to the entry's number. Start fills
 * the view from that shared list, and the send, slider and reply handlers all read its index 0, so
 * it must stay filled while the panel lives. send_bt_box checks the id and amount, then sends an
 * M668 message. Update takes one reply per frame from the shared send_box_reback queue. A "200"
 * reply shows a message box whose button closes this panel through close_fun.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class plan_firesend_box_bag : MonoBehaviour
{
    public Button send_button;
    public Button close_button;
    public Text send_userid;
    public RawImage send_pic;
    public Text number;
    public Text yuaang_number;
    public Text boxname;
    public Slider slider;
    void Start()
    {
        slider.onValueChanged.AddListener((float a)=> { onnumber_fun(); });
        if (mainstart.send_one_box_fire.Count>0)
        {
            StartCoroutine(mainstart.DownloadImage(mainstart.send_one_box_fire[0].food_pic, tex => send_pic.texture = tex));
            yuaang_number.text = "×"+mainstart.send_one_box_fire[0].number;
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
        // An id shorter than six characters is refused before anything is sent.
        if (send_userid.text.Length<6)
        {
            mainstart.show_messagebox(gameObject, "用户ID不正确");
            return;
        }
        if (slider.value == 0)
        {
            mainstart.show_messagebox(gameObject, "赠送数量不能为0");
            return;
        }
        // The check compares strings, so the typed id must match the string form of
        // user_data.userid exactly.
        if (send_userid.text== user_data.userid.ToString())
        {
            mainstart.show_messagebox(gameObject, "不能自己赠送自己");
            return;
        }
        string dd = "";
        if (slider.value<mainstart.send_one_box_fire[0].number)
        {
            string[] deta_one = mainstart.send_one_box_fire[0].dataidal.Split(',');
            for (int i = 0; i < slider.value; i++)
            {
                dd = dd + deta_one[i] + ',';
            }
            dd = dd.Remove(dd.Length - 1, 1);
            // The payload is the recipient id, then the chosen ids, so recipient "123456" with ids
            // "a,b" gives "123456-a,b"; unlike the opening panel, no count is appended.
            Jump_date_all.Instance_data.Send_Message(user_data.userid + "-"+ send_userid.text, "M668", send_userid.text+"-"+dd);
        }
        else
        {
            Jump_date_all.Instance_data.Send_Message(user_data.userid + "-" + send_userid.text, "M668", send_userid.text + "-" + mainstart.send_one_box_fire[0].dataidal);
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
        // yuaang_number shows what stays and number what is given: with 5 owned and the slider at
        // 2 they read "×3" and "2".
        yuaang_number.text = "×" + (mainstart.send_one_box_fire[0].number - slider.value);
        number.text = slider.value.ToString();

    }
    void Update()
    {
        if (mainstart.send_box_reback.Count > 0)
        {
            if (mainstart.send_box_reback[0] == "200")
            {
                mainstart.ag_mybag_list = true;
                dele("赠送成功");
            }
            else
            {
                mainstart.show_messagebox(gameObject, "赠送失败");
            }

            mainstart.send_box_reback.RemoveAt(0);
        }
    }
    void dele(string one)
    {
        GameObject onesetobj = Instantiate(Resources.Load<GameObject>("Panel_back_messbox"));
        onesetobj.transform.SetParent(transform, false);
        onesetobj.transform.SetAsLastSibling();
        messbox_button_ok mess_showbox_s = onesetobj.GetComponent<messbox_button_ok>();
        mess_showbox_s.show_message.text = one;
        mess_showbox_s.on_click_dele.onClick.AddListener(() =>{
            mess_showbox_s.startmessage();
            close_fun();
        });
    }
}
