/*
 * Builds a list of purchase options under add_plan_per once the base key data and a first-purchase
 * status are available, then tracks which option the player picked. Start fetches
 * mainstart.base_key_date over HTTP only when it or its user_zfbmoney list is missing or empty,
 * and start_data runs only after that data is in place. start_data asks the server for the
 * first-purchase status and passes it to show_fist, which clones the Image_showcode template once
 * for each entry of the list chosen by sele_code_number. Each clone's button calls sele_ccc, which
 * stores the clicked amount text in code_ccc and recolours the rows.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;



public class playonclickjump : MonoBehaviour
{
	/// <summary>
	/// Chooses the price list: 1 reads user_zfbmoney, and any other value reads user_weiximoney.
	/// </summary>
	public int sele_code_number;
	/// <summary>
	/// Parent that holds the Image_showcode template and receives every cloned option row; sele_ccc
	/// scans its direct children, so the template is compared as well.
	/// </summary>
	public GameObject add_plan_per;
    /// <summary>
    /// Holds the full label of the selected row, so a group_key of 6 is stored as "￥6", not as the
    /// bare number; it stays "0" until a row is clicked.
    /// </summary>
    public string code_ccc = "0";//当前的购买数额
    void Start()
    {
        // Only the user_zfbmoney list is checked, so cached data with that list filled goes
        // straight to start_data even when sele_code_number selects user_weiximoney.
        if (mainstart.base_key_date == null || mainstart.base_key_date.user_zfbmoney == null || mainstart.base_key_date.user_zfbmoney.Count == 0)
        {
            // If parsing fails or the code is not 200, start_data is never called and the panel
            // stays empty.
            HttpHelper.Request(this, web_api.basekey, HttpHelper.MethodType.GET, mainstart.sign_data_ret.userid(), (csfromdata) =>
            {
                base_json_key res = JsonConvert.DeserializeObject(csfromdata.ToString(), typeof(base_json_key)) as base_json_key;
                if (res != null && res.code == 200)
                {
                    mainstart.base_key_date = res.data;
                    start_data();
                }
            }, "TEXT");
        }
        else start_data();
        
        
    }


    void start_data()
    {//查询首充
        // The data field is compared as a string: exactly "0" calls show_fist(false), and any
        // other value calls show_fist(true); a non-200 code shows a retry message box instead.
        HttpHelper.Request(this, web_api.fisthead_z, HttpHelper.MethodType.GET, mainstart.sign_data_ret.fist_ppp_code(), (csfromdata) =>
        {
            return_all_data res = JsonConvert.DeserializeObject(csfromdata.ToString(), typeof(return_all_data)) as return_all_data;
            if (res.code == 200)
            {
                if (res.data == "0")
                {//不存在了
                    show_fist(false);
                }
                else//可以无限购买
                    show_fist(true);
            }
            else
                mainstart.show_messagebox_ok_button(mainstart.ret_canvase_act_name_obj(), "获取数据失败，请重试");
        }, "TEXT");
    }

	/// <summary>
	/// Both switch branches build rows the same way and differ only in which list they read, so a
	/// change to the row layout has to be made in both.
	/// </summary>
	void show_fist(bool bit_fist)
	{
		
		switch (sele_code_number)
		{
			case 1:
				for (int i = 0; i < mainstart.base_key_date.user_zfbmoney.Count; i++)
				{
					base_key_date_all data_all = mainstart.base_key_date.user_zfbmoney[i];
					GameObject Objc_w_code = GameObject.Instantiate(FindGameObject.FindChild(add_plan_per.transform, "Image_showcode").gameObject);//克隆对象
					Objc_w_code.name = "show_a_w_code_child" + i;
					// Passing false keeps the clone's local layout from the template instead of
					// preserving its world position.
					Objc_w_code.transform.SetParent(add_plan_per.transform, false);//设置父物体


                    Text sele_ONE = FindGameObject.FindChild(Objc_w_code.transform, "Text_get_mm").GetComponent<Text>();
                    sele_ONE.text ="￥" + data_all.group_key;//支付数额
                    FindGameObject.FindChild(Objc_w_code.transform, "Text_shijiget").GetComponent<Text>().text = data_all.group_values+"金条";//实际到账
                    Text miaoshu = FindGameObject.FindChild(Objc_w_code.transform, "Text_mmexp").GetComponent<Text>();
                    string ccs = "";

                    // With bit_fist false, the text starts with the group_values_two percentage
                    // and adds the group_values_one gift when that is not "0". With bit_fist true,
                    // only the gift is shown, and when it is "0" the text keeps whatever the
                    // template already had.
                    if (!bit_fist)
                    {//不是首充
                        ccs = "首冲加" + data_all.group_values_two + "%";
                        if (data_all.group_values_one != "0")
                        {
                            miaoshu.text = ccs + ",再赠送：" + data_all.group_values_one + "金条";
                        }
                        else miaoshu.text = ccs;
                    }
                    else
                    {
                        if (data_all.group_values_one != "0")
                            miaoshu.text = "赠送：" + data_all.group_values_one + "金条";
                    }

                    // This is appended after the branch above, so with bit_fist true and
                    // group_values_one equal to "0", the free-play line is added to the template's
                    // existing text.
                    if (data_all.create_sys != "0")//存在系统赠送
                        miaoshu.text += "\r\n免费游戏:" + data_all.create_sys + "次";

                    Button buttn_click = Objc_w_code.GetComponent<Button>();
					Image sele_coloc = Objc_w_code.GetComponent<Image>();
					// The lambda captures this iteration's sele_ONE and sele_coloc, which are
					// declared inside the loop body, so each button selects its own row.
					buttn_click.onClick.AddListener(() =>
					{
                        sele_ccc(sele_ONE.text, sele_coloc);
					});
					Objc_w_code.SetActive(true);//显示出来
				}
				break;
			default:
				for (int i = 0; i < mainstart.base_key_date.user_weiximoney.Count; i++)
				{
					base_key_date_all data_all = mainstart.base_key_date.user_weiximoney[i];

					GameObject Objc_w_code = GameObject.Instantiate(FindGameObject.FindChild(add_plan_per.transform, "Image_showcode").gameObject);//克隆对象
					Objc_w_code.name = "show_a_w_code_child" + i;
					Objc_w_code.transform.SetParent(add_plan_per.transform, false);//设置父物体

                    Text sele_ONE = FindGameObject.FindChild(Objc_w_code.transform, "Text_get_mm").GetComponent<Text>();
                    sele_ONE.text ="￥" + data_all.group_key;//支付数额
                    FindGameObject.FindChild(Objc_w_code.transform, "Text_shijiget").GetComponent<Text>().text = data_all.group_values + "金条";//实际到账
                    Text miaoshu = FindGameObject.FindChild(Objc_w_code.transform, "Text_mmexp").GetComponent<Text>();
                    string ccs = "";
                    if (!bit_fist)
                    {//不是首充
                        ccs = "首冲加" + data_all.group_values_two + "%";
                        if (data_all.group_values_one != "0")
                        {
                            miaoshu.text = ccs + ",再赠送：" + data_all.group_values_one + "金条";
                        }
                        else miaoshu.text = ccs;
                    }
                    else
                    {
                        if (data_all.group_values_one != "0")
                            miaoshu.text = "赠送：" + data_all.group_values_one + "金条";
                    }
                    if (data_all.create_sys != "0")//存在系统赠送
                        miaoshu.text += "\r\n免费游戏:" + data_all.create_sys + "次";

                    Button buttn_click = Objc_w_code.GetComponent<Button>();
					Image sele_coloc = Objc_w_code.GetComponent<Image>();
					buttn_click.onClick.AddListener(() =>
					{
						sele_ccc(sele_ONE.text, sele_coloc);
					});
					Objc_w_code.SetActive(true);//显示出来
				}
				break;
		}
	}

	/// <summary>
	/// Marks the clicked row green and resets to white every child of add_plan_per whose
	/// Text_get_mm text differs from one. Rows with identical text are never reset by each other,
	/// so two entries with the same group_key keep their colours together.
	/// </summary>
	void sele_ccc(string one, Image sele_color)
	{
		code_ccc = one;
		sele_color.color = Color.green;
		for (int i = 0; i < add_plan_per.transform.childCount; i++)
		{
			if (FindGameObject.FindChild(add_plan_per.transform.GetChild(i).transform, "Text_get_mm").GetComponent<Text>().text != one)
			{
				add_plan_per.transform.GetChild(i).GetComponent<Image>().color = Color.white;
			}
		}
	}
}
