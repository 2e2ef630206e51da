/*
 * Drives a verification-status panel. Each time the panel is enabled, Start_data fires five GET
 * requests: profile review, phone binding, bank card review, real-name review and love identity
 * review. Each callback relabels a status button and decides whether its Image_* twin stays
 * clickable. The official WeChat number and image are shown once in Start and again whenever
 * Update sees mainstart.wx_bit set. The love identity flow reads audi_int_start, which only the
 * profile request fills in, so its result depends on that response having arrived first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;

public class RZ : MonoBehaviour {

    //返回
    public Button BackBtn;
    public Button bindPhoneNumbers_btn;
    public Button Image_bindPhoneNumbers;

    public Button udi_bank_btn;
    public Button Image_audi_bank;

    public Button RZ_Realy_btn;
    public Button Image_RZ_Realy;

    public Button RZ_love_btn;
    public Button Image_love_rz;

    public GameObject show_sub_love_rz;
    public Button RZ_love_btn_sub;
    public Button Panel_exp_back_btn;

    /// <summary>
    /// Profile review state. It starts at 0 and is only overwritten by a code-200 profile response,
    /// so a failed request keeps the value from an earlier enable. While it is 0, RZ_love_btn_fun
    /// refuses to open the love submit panel.
    /// </summary>
    private int audi_int_start=0;

    public Text zhibo_body;
    public Text zhibo_body_exp;

    public Button wx_number;

    public UnityEngine.UI.RawImage image_wx;
    public Text wx_text;
    /// <summary>
    /// Start runs once, so the listeners here are added a single time. The status buttons are
    /// instead rewired on every enable inside Start_data.
    /// </summary>
    void Start () {

        BackBtn.onClick.AddListener (jump_BackBtn);

        RZ_love_btn_sub.onClick.AddListener (RZ_love_btn_sub_fun);
        Panel_exp_back_btn.onClick.AddListener (Panel_exp_back_btn_fun);

        wx_number.onClick.AddListener (wx_number_fun);

        Jump_date_all.Instance_data.Send_Message (user_data.userid.ToString () + "-0", "APPWXN", "0");

        // The download runs as a coroutine, so the texture appears only after the image arrives.
        StartCoroutine (mainstart.DownloadImage (mainstart.wx_PIC_addres, (Texture2D tex) => {
                image_wx.texture = tex;
            }));

        wx_text.text = "官方微信号：" + mainstart.wx_number;
    }

    private void wx_number_fun () {
        // Puts the WeChat number on the system clipboard before confirming it in a message box.
        GUIUtility.systemCopyBuffer = mainstart.wx_number;

        mainstart.show_messagebox (this.gameObject, "复制微信号<" + mainstart.wx_number + ">成功");
    }

    private void Panel_exp_back_btn_fun () {
        show_sub_love_rz.SetActive (false);
    }

    /// <summary>
    /// On the first activation Unity calls OnEnable before Start, and it calls it again on every
    /// re-show, so the statuses are refreshed each time the panel opens.
    /// </summary>
    void OnEnable () {
        Start_data ();
    }

    private void Start_data () {

        Color onColor;
        Color offColor;
        // onColor marks states the user still has to act on or wait for. offColor marks finished
        // states.
        ColorUtility.TryParseHtmlString ("#FF3AA3", out onColor);
        ColorUtility.TryParseHtmlString ("#37DB1E", out offColor);

        HttpHelper.Request (this, web_api.personaleditget, HttpHelper.MethodType.GET, mainstart.sign_data_ret.personaleditget (),
            (object value) => {
                personaleditget USER_data_G = (personaleditget) JsonConvert.DeserializeObject (value.ToString (), typeof (personaleditget));

                // 200
                if (USER_data_G.code == 200) {

                    audi_int_start = Convert.ToInt32(USER_data_G.data.audi_int);
                }
            }, "TEXT");

        // 绑定手机号
        HttpHelper.Request (this, web_api.bindPhoneNumbers_get, HttpHelper.MethodType.GET, mainstart.sign_data_ret.MySound_List (),
            (object value) => {
                bindPhoneNumbers_1 USER_data_G = (bindPhoneNumbers_1) JsonConvert.DeserializeObject (value.ToString (), typeof (bindPhoneNumbers_1));
                string user_mobile_phone = USER_data_G.data.user_mobile_phone;

                Text text_bindPhoneNumbers = bindPhoneNumbers_btn.transform.Find ("Text").GetComponent<Text> ();
                // A null or empty phone string counts as unbound. Only the unbound case gets a
                // click handler, leading to the phone binding canvas.
                if (user_mobile_phone != null && user_mobile_phone.Length > 0) {

                    // Each status callback clears listeners before it may add one, so repeated
                    // OnEnable calls never stack duplicate handlers.
                    Image_bindPhoneNumbers.onClick.RemoveAllListeners ();
                    text_bindPhoneNumbers.text = "已绑定";
                    text_bindPhoneNumbers.color = offColor;
                } else {

                    Image_bindPhoneNumbers.onClick.RemoveAllListeners ();
                    text_bindPhoneNumbers.text = "未绑定";
                    text_bindPhoneNumbers.color = onColor;

                    Image_bindPhoneNumbers.onClick.AddListener (bindPhoneNumbers_fun);
                }

            }, "TEXT");

        //银行卡审核
        HttpHelper.Request (this, web_api.bankconfirmation, HttpHelper.MethodType.GET, mainstart.sign_data_ret.bankconfirmation_get (),
            (object value) => {
                bankconfirmation_1 USER_data_G = (bankconfirmation_1) JsonConvert.DeserializeObject (value.ToString (), typeof (bankconfirmation_1));
                int audi_bank_int = USER_data_G.data.audi_bank;

                // Labels live on the child named "Text" of the *_btn button, while clicks are
                // wired to the separate Image_* button.
                Text text_udi_bank_btn = udi_bank_btn.transform.Find ("Text").GetComponent<Text> ();
                // Bank states: 0 not submitted, 1 reviewing, 2 rejected, 3 approved. Only 0 and 2
                // can be clicked to resubmit. Any other value leaves the label and listeners as
                // they were.
                if (audi_bank_int == 0) {

                    Image_audi_bank.onClick.RemoveAllListeners ();
                    text_udi_bank_btn.text = "未提交";
                    text_udi_bank_btn.color = onColor;

                    Image_audi_bank.onClick.AddListener (audi_bank_fun);
                } else if (audi_bank_int == 1) {
                    Image_audi_bank.onClick.RemoveAllListeners ();
                    text_udi_bank_btn.text = "审核中";
                    text_udi_bank_btn.color = onColor;
                } else if (audi_bank_int == 2) {
                    Image_audi_bank.onClick.RemoveAllListeners ();

                    text_udi_bank_btn.text = "审核驳回";
                    text_udi_bank_btn.color = onColor;

                    Image_audi_bank.onClick.AddListener (audi_bank_fun);
                } else if (audi_bank_int == 3) {
                    Image_audi_bank.onClick.RemoveAllListeners ();

                    text_udi_bank_btn.text = "审核通过";
                    text_udi_bank_btn.color = offColor;
                }

            }, "TEXT");

        // 实名认证
        HttpHelper.Request (this, web_api.authentication_show, HttpHelper.MethodType.GET, mainstart.sign_data_ret.authentication_show (),
            (object value) => {
                authentication_show USER_data_G = (authentication_show) JsonConvert.DeserializeObject (value.ToString (), typeof (authentication_show));

                int audi_Authentication_int = Convert.ToInt32(USER_data_G.data.audi_Authentication);

                Text text_RZ_Realy_btn = RZ_Realy_btn.transform.Find ("Text").GetComponent<Text> ();
                // Same 0 to 3 mapping as the bank status. States 0 and 2 open the real-name
                // canvas.
                if (audi_Authentication_int == 0) {

                    Image_RZ_Realy.onClick.RemoveAllListeners ();
                    text_RZ_Realy_btn.text = "未绑定";
                    text_RZ_Realy_btn.color = onColor;

                    Image_RZ_Realy.onClick.AddListener (jump_RZ_Realy);
                } else if (audi_Authentication_int == 1) {
                    Image_RZ_Realy.onClick.RemoveAllListeners ();
                    text_RZ_Realy_btn.text = "审核中";
                    text_RZ_Realy_btn.color = onColor;
                } else if (audi_Authentication_int == 2) {
                    Image_RZ_Realy.onClick.RemoveAllListeners ();

                    text_RZ_Realy_btn.text = "审核驳回";
                    text_RZ_Realy_btn.color = onColor;

                    Image_RZ_Realy.onClick.AddListener (jump_RZ_Realy);
                } else if (audi_Authentication_int == 3) {
                    Image_RZ_Realy.onClick.RemoveAllListeners ();

                    text_RZ_Realy_btn.text = "审核通过";
                    text_RZ_Realy_btn.color = offColor;
                }
            }, "TEXT");

        // This request reuses the authentication_show signing data.
        HttpHelper.Request (this, web_api.audi_love_identity_check, HttpHelper.MethodType.GET, mainstart.sign_data_ret.authentication_show (),
            (object value) => {
                ret_User_All_love_sound_audi_hoirst aa = (ret_User_All_love_sound_audi_hoirst) JsonConvert.DeserializeObject (value.ToString (), typeof (ret_User_All_love_sound_audi_hoirst));

                Text text_RZ_RZ = RZ_love_btn.transform.Find ("Text").GetComponent<Text> ();

                // Here the codes differ from the bank and real-name checks. Under code 200,
                // love_audi 1 means rejected and stays clickable, 0 means reviewing, and 2 means
                // success. Code 300 means never submitted and is also clickable.
                if (aa.code == 200) {

                    if (aa.data.love_audi == 1) {
                        Image_love_rz.onClick.RemoveAllListeners ();
                        text_RZ_RZ.text = "被驳回";
                        text_RZ_RZ.color = onColor;

                        Image_love_rz.onClick.AddListener (RZ_love_btn_fun);
                    } else if (aa.data.love_audi == 0) {
                        text_RZ_RZ.text = "审核中";
                        text_RZ_RZ.color = onColor;

                        Image_love_rz.onClick.RemoveAllListeners ();
                    } else if (aa.data.love_audi == 2) {
                        text_RZ_RZ.text = "认证成功";
                        text_RZ_RZ.color = offColor;
                        Image_love_rz.onClick.RemoveAllListeners ();
                    }
                } else if (aa.code == 300) {
                    Image_love_rz.onClick.RemoveAllListeners ();
                    text_RZ_RZ.text = "未认证";
                    text_RZ_RZ.color = onColor;

                    Image_love_rz.onClick.AddListener (RZ_love_btn_fun);

                }
            }, "TEXT");

        // These labels are filled from fixed slots 99 and 100 of the shared mainstart.show_exp_app
        // table.
        zhibo_body.text = mainstart.show_exp_app[99];
        zhibo_body_exp.text = mainstart.show_exp_app[100];
    }

    void Update () {
        //返回键
        if (Input.GetKeyDown (KeyCode.Escape)) {
            jump_BackBtn ();
        }

        // The flag is cleared before the refresh, so each set of the shared flag triggers one
        // reload by whichever instance's Update sees it first.
        if(mainstart.wx_bit==true){
            mainstart.wx_bit=false;

            StartCoroutine (mainstart.DownloadImage (mainstart.wx_PIC_addres, (Texture2D tex) => {
                    image_wx.texture = tex;
                }));

            wx_text.text = "官方微信号：" + mainstart.wx_number;
        }
    }

    void jump_BackBtn () {
        mainstart.swich_canvase_data (Canvas_def.Canvas_centon);
    }

    public void bindPhoneNumbers_fun () {
        mainstart.swich_canvase_data (Canvas_def.Canvas_RZ_PhoneNumbers);
    }

    public void audi_bank_fun () {
        // Records this canvas in the shared Jump_date_all.scenes_name before switching to the bank
        // proof canvas.
        Jump_date_all.Instance_data.scenes_name = Canvas_def.Canvas_RZ;

        mainstart.swich_canvase_data (Canvas_def.Canvas_RZ_Prove);
    }

    public void jump_RZ_Realy () {
        mainstart.swich_canvase_data (Canvas_def.Canvas_RZ_Realy);
    }

    /// <summary>
    /// The click handler for the Image_love_rz button when it is actionable. With the profile still
    /// unreviewed (audi_int_start 0), it only shows a message instead of opening the submit panel.
    /// </summary>
    public void RZ_love_btn_fun () {

        if (audi_int_start == 0) {
            string err_str = "个人资料未通过审核";
            mainstart.show_messagebox (this.gameObject, err_str);
        } else {
            show_sub_love_rz.SetActive (true);
        }
    }

    private void RZ_love_btn_sub_fun () {
        // A POST submission. Under code 200, data "1" to "6" each map to one message: user
        // missing, profile incomplete, a post required, phone not verified, submitted, or
        // duplicate submission. Any other data value shows nothing.
        HttpHelper.Request (this, web_api.audi_love_identity, HttpHelper.MethodType.POST, mainstart.sign_data_ret.authentication_show (),
            (object value) => {
                return_all_data aa = (return_all_data) JsonConvert.DeserializeObject (value.ToString (), typeof (return_all_data));

                if (aa.code == 200) {

                    if (aa.data == "1") {
                        mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "用户不存在");
                    } else if (aa.data == "2") {
                        mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "个人资料不完整");
                    } else if (aa.data == "3") {
                        mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "动态须发布一个");
                    } else if (aa.data == "4") {
                        mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "手机号没有认证");
                    } else if (aa.data == "5") {
                        mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "提交成功");
                    } else if (aa.data == "6") {
                        mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "不能重复提交");
                    }

                } else if (aa.code == 300) {
                    mainstart.show_messagebox_ok_button (mainstart.ret_canvase_act_name_obj (), "提交失败");
                }

                // The submit panel closes after any response, whatever its code.
                show_sub_love_rz.SetActive (false);
            }, "TEXT");

    }
}
