/*
 * Lets the user submit a text through an M660 message, prefilled from
 * mainstart.user_send_addres_food. Update takes the replies one at a time from the shared
 * accpet_add queue.
 */
using UnityEngine;
using UnityEngine.UI;
public class plan_write_addres : MonoBehaviour
{
    public Button buton_ok;
    public Button buton_close;
    public Text addres_text;
    public Text addres_text_info;
    public InputField Input_txt;
    void Start()
    {
        buton_ok.onClick.AddListener(send_addres);
        buton_close.onClick.AddListener(buton_close_fun);
        Input_txt.text = mainstart.user_send_addres_food;
        addres_text_info.text = mainstart.show_exp_app[209];
    }
   
    void send_addres()
    {
        // Text shorter than five characters is refused with a message and never sent.
        if (addres_text.text.Length<5)
        {
            mainstart.show_messagebox(gameObject, "不完整");
            return;
        }
        Jump_date_all.Instance_data.Send_Message(user_data.userid+"-0", "M660", addres_text.text);
    }
    void buton_close_fun()
    {
        Destroy(gameObject);
    }
    void Update()
    {
        if (mainstart.accpet_add.Count>0)
        {
            if (mainstart.accpet_add[0]=="200")
            {
                // Only a "200" reply stores the sent text in the shared field, which the next
                // Start puts back into the input.
                mainstart.user_send_addres_food = addres_text.text;
                mainstart.show_messagebox(gameObject,"填写成功");
            }
            else
            {
                mainstart.show_messagebox(gameObject, "填写失败");
            }
            mainstart.accpet_add.RemoveAt(0);
        }
    }
}
