using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class load_pop_au : MonoBehaviour
{
    public InputField UserSearchInput;
    //搜索按钮
    public Button SearchButton;
   
    void Start()
    {
        SearchButton.onClick.AddListener(UserSearchInput_fun); //搜索
        // Pressing Enter or leaving the field runs the same search as the button, then clears the
        // box so the next edit starts empty.
        UserSearchInput.onEndEdit.AddListener((string value) => {
            UserSearchInput_fun();
            UserSearchInput.text = "";
        });
    }
    void UserSearchInput_fun()
    {
        string search_id = UserSearchInput.text;
        // Leaving the box by tapping the button ends the edit first, which searches and clears
        // it, so the click then finds it empty and sends nothing.
        if (search_id.Length == 0)
        {
            return;
        }
        HttpHelper.Request(this, web_api.findpop, HttpHelper.MethodType.GET, mainstart.sign_data_ret.findpop(search_id), value =>
        {
            findpop code_u =  (findpop)JsonConvert.DeserializeObject(value.ToString(), typeof(findpop));
            if (code_u.code == 200)
            {
                // Reached only on code 200; the id is parsed and stored, along with the return
                // canvas, before the profile canvas opens.
                Jump_date_all.Instance_data.userid = Convert.ToInt32(search_id);
                Jump_date_all.Instance_data.scenes_name = Canvas_def.Canvas_Call_All_preempt;
                mainstart.swich_canvase_data(Canvas_def.Canvas_my_data);
                return;
            }
            // Any other code shows the display text at index 34 from the list loaded at login.
            mainstart.show_messagebox(mainstart.ret_canvase_act_name_obj(), mainstart.show_exp_app[34]);
        }, "TEXT");
    }
  
  
}
