/*
 * Gates the app's start on a one-time prompt and then runs login in two chained requests. If the
 * stored "fist_add" key is absent, a yes/no prompt decides between logging in and quitting;
 * otherwise login starts at once. Login sets platform, frame-rate and logging values, shows an
 * optional splash image, then waits for the network. A successful login response triggers a second
 * request that fills the shared mainstart.show_exp_app text list, and the registration scene loads
 * only when that list is non-empty.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static HttpHelper;
using UnityEngine.Networking;


public class login : MonoBehaviour
{
    public RawImage image_load;
    //提示窗口加载按钮
    public Button buton_yes;
    public Button buton_no;
    //提示窗口
    public GameObject obj_show;
    void Start()
    {
        // The yes and no listeners are attached only in this branch, so the buttons do nothing
        // once the key exists.
        if (!PlayerPrefs.HasKey("fist_add"))
        {
                obj_show.SetActive(true);
                buton_yes.onClick.AddListener(() =>
                {
                    add_yes();
                });
              
                buton_no.onClick.AddListener(() =>
                {
                    add_no();
                });
        }
        else
        {
            obj_show.SetActive(false);
            start_logoin();
    }

    }
    private void add_yes()
    {
        start_logoin();
     }
    private void add_no()
    {
        
        // Declining removes both stored keys before quitting, so the prompt appears again on the
        // next launch.
        PlayerPrefs.DeleteKey("user_xy_love_bit");
        PlayerPrefs.DeleteKey("fist_add");
        ExitGame();
    }

    public void ExitGame()
    {
        //退出游戏
        Application.Quit();
    }
    private void start_logoin()
    {
        //加载启动页面图片
        mainstart.run_system_platform = mainstart.bool_run_sys();
        mainstart.run_system_platform_path = mainstart.ret_system_platform_path();
        // Both branches target 30 frames; they differ only in that logging is enabled when the
        // platform value is 0.
        if (mainstart.run_system_platform == 0)
        {
            Application.targetFrameRate = 30; //30帧
            Debug.unityLogger.logEnabled = true;
        }
        else
        {
            Application.targetFrameRate = 30;
            Debug.unityLogger.logEnabled = false;
        }
        // The splash image is optional: a missing file is skipped, and any exception is swallowed
        // so login still goes on.
        try
        {
            string pic_urla = mainstart.PathForFile("index_start.png", "Start_Pic");
            if (File.Exists(pic_urla))
            {
                image_load.texture = mainstart.GetNativeFile(pic_urla, 300, 300);
            }
        }
        catch (Exception)
        {

        }
     
       
        check_newwork(); 

    }
    private void check_newwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            mainstart.show_auto_plan_exp(gameObject, "没有网络，正在重试");
            // The call repeats every 2 seconds, first after 2 seconds, until a response with code
            // "200" reaches the CancelInvoke below.
            InvokeRepeating("ad_newwork", 2f, 2f);
        }
        else
        {
            ad_newwork();

        }
    }
    void ad_newwork()
    {//开始登录
        HttpHelper.Request(this, web_api.str,MethodType.GET, mainstart.sign_data_ret.login_start(), value =>
        {
            mainstart.results = (Base_key)JsonConvert.DeserializeObject(value.ToString(), typeof(Base_key));

            if (mainstart.results != null && mainstart.results.code == "200")//登录成功转页面
            {
                // Online again: the offline retries stop.
                CancelInvoke("ad_newwork");
                GameData_head head = new GameData_head();
                head.read_xml();
                show_exp_app();
            }


        }, "TEXT");
    }
    void show_exp_app()
    {
        HttpHelper.Request(this, web_api.show_exp_app, MethodType.POST, mainstart.sign_data_ret.login_appexp(), value =>
        {
            mainstart.appexp = (Base_key_appexp)JsonConvert.DeserializeObject(value.ToString(), typeof(Base_key_appexp));
            if (mainstart.appexp.code == 200)
            {
                mainstart.show_exp_app.Clear();
                for (int x=0;x  < mainstart.appexp.data.Count;x++)
                {

                    // The login response's flag chooses per entry: "1" takes key_show, anything
                    // else key_values, so the list keeps response order and load_pop_au reads it
                    // by index.
                    if (mainstart.results.data.mainstart == "1")
                    {
                        mainstart.show_exp_app.Add(mainstart.appexp.data[x].key_show);
                    }
                    else
                    {
                        mainstart.show_exp_app.Add(mainstart.appexp.data[x].key_values);
                    }
                }
                // A 200 response with empty data leaves the screen unchanged and shows no message.
                if (mainstart.show_exp_app.Count > 0)
                {
                    SceneManager.LoadScene(scenes_def.regedit);
                }
            }
            else
            {
                mainstart.show_messagebox_ok_button(gameObject, "格式错误，连接失败");
            }
        }, "TEXT");
    }
}
