/*
 * Fetches a list of currency records from the server each time this panel is enabled, and shows
 * one row per record. OnEnable first clears the rows from the previous visit, then Start_data
 * sends the request. Its callback clones the "team1" object once per record and fills in the date,
 * amount and explanation. The back button and the Escape key both switch to the Canvas_MyComein
 * canvas.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Draw_exp : MonoBehaviour
{
    #region 属性
    public Button back_btn;

    #endregion

    private void Start()
    {

        back_btn.onClick.AddListener(back_MyComein);

    }

    private void OnEnable()
    {
        Transform part = FindGameObject.FindChild(gameObject.transform, "ListContent_Draw_money");
        if (part.childCount >= 1)
        {
            // Starts at index 1, so child 0 of the list container is kept and every later child is
            // destroyed.
            for (int i = 1; i < part.childCount; i++)
            {
                Destroy(part.GetChild(i).gameObject);
            }
        }
        Start_data();

    }

    /// <summary>
    /// 获取数据
    /// </summary>
    private void Start_data()
    {
        HttpHelper.Request(this, web_api.assessmoney, HttpHelper.MethodType.GET, mainstart.sign_data_ret.assessmoney("1"), (System.Object value) => {
            assessmoney js = (assessmoney)JsonConvert.DeserializeObject(value.ToString(), typeof(assessmoney));
            // Rows are built only when the response code is 200; any other code leaves the list
            // empty.
            if (js.code == 200)
            {
                for (int i = 0; i < js.data.Count; i++)
                {

                    Transform copyed = Instantiate(FindGameObject.FindChild(transform, "team1").GetComponent<Transform>());
                    copyed.gameObject.SetActive(true);
                    // The parent is looked up by name across the scene, and false keeps the
                    // clone's local layout values.
                    copyed.transform.SetParent(GameObject.Find("ListContent_Draw_money").transform, false);
                    string receive_type = "元宝";
                    // Maps typemoney 0 to 金条 and 1 to 元宝; any other value keeps the 元宝 default.
                    switch (Convert.ToInt32(js.data[i].typemoney))
                    {
                        case 0: receive_type = "金条"; break;
                        case 1: receive_type = "元宝"; break;
                    }
                    copyed.transform.Find("Date").GetComponent<Text>().text = mainstart.ToDateTime(js.data[i].createtime).ToString();
                    copyed.transform.Find("Details").GetComponent<Text>().text = js.data[i].moneyall + "  " + receive_type;
                    copyed.transform.Find("explain").GetComponent<Text>().text = js.data[i].explain;


                }
            }

        }, "TEXT");
    }



    private void Update()
    {
        //如果手机用户按设备返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The Escape key reports the Android back key, so it does the same thing as back_btn.
            back_MyComein();
        }

    }

    private void back_MyComein()
    {
        mainstart.swich_canvase_data(Canvas_def.Canvas_MyComein);
    }


}
