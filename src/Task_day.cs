/*
 * Shows the daily sign-in rows and three daily tasks that come from the server, and lets the user
 * sign in or claim a task reward. Each time the panel is enabled, it clears the rows built on the
 * last opening and sends two GET requests. One request's callback clones the Team template once
 * per sign-in row. The other fills three fixed task slots, choosing each slot's button sprite and
 * listener from reward and get_reward. A sign-in or a claim that succeeds hides this panel and
 * reuses the shared SignIn popup under Canvas_centon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task_day : MonoBehaviour {
    public Button CloseBtn1;
    public Button CloseBtn2;
    /// <summary>
    /// Template cloned once per sign-in row; it must contain children named Text_time, Text_gold,
    /// Image_sign_on, Image_sign_in, Image_sign_off and Button_sign_in.
    /// </summary>
    public Image Team;
    public Text Text_task_name_1;
    public Text Text_goods_number_1;
    public Text Text_reward_type_1;
    public Text Text_task_name_2;
    public Text Text_goods_number_2;
    public Text Text_reward_type_2;
    public Text Text_task_name_3;
    public Text Text_goods_number_3;
    public Text Text_reward_type_3;
    /// <summary>
    /// The three task-slot buttons, in slot order 1 to 3, claim task ids 19, 20 and 21.
    /// </summary>
    public Button RightBtn_mess;
    public Button RightBtn_void;
    public Button RightBtn_video;
    public Text Text_reward_order;
    public Text Text_reward_order_ok;
    public Text Text_reward_order_five;
    /// <summary>
    /// These two images get downloaded textures, taken from different endpoints depending on the
    /// mainstart flag checked in the task callback.
    /// </summary>
    public RawImage raw_reward_order_ok;
    public RawImage raw_reward_order_five;

    // Start is called before the first frame update
    void Start() {
        // Start runs only once, so the close listeners are added once, while OnEnable reruns the
        // fetches on every opening.
        CloseBtn1.onClick.AddListener(Close_Task_day);
        CloseBtn2.onClick.AddListener(Close_Task_day);
    }
    private void OnEnable() {
        Transform Content_Sign_day = FindGameObject.FindChild(gameObject.transform, "Content_Sign_day");
        // Child 0 is kept and every later child is destroyed, so rows from earlier openings do not
        // pile up; with zero or one child the loop does nothing.
        for (int kk = 1; kk < Content_Sign_day.childCount; kk++) {
            Destroy(Content_Sign_day.GetChild(kk).gameObject);
        }
        Start_data();
    }
    void Start_data() {
        // Both requests go out without waiting for each other, so their callbacks can run in
        // either order; they touch separate parts of the UI.
        HttpHelper.Request(this, web_api.Sign_in_day, HttpHelper.MethodType.GET, mainstart.sign_data_ret.user_task_qiandiao(), (value) =>
        {
            user_task_qiandiao result = (user_task_qiandiao)Newtonsoft.Json.JsonConvert.DeserializeObject(value.ToString(), typeof(user_task_qiandiao));
            if (result.code == 200) {
                // One row is built per entry, so seven entries give seven rows; an empty list
                // leaves the content with only its kept child.
                for (int k = 0; k < result.data.Count; k++) {
                    Image mess = Instantiate(Team);
                    mess.gameObject.SetActive(true);
                    // Passing false keeps the clone's local position, rotation and scale instead
                    // of preserving its world placement.
                    mess.transform.SetParent(FindGameObject.FindChild(gameObject.transform, "Content_Sign_day").transform, false);
                    FindGameObject.FindChild(mess.transform, "Text_time").GetComponent<Text>().text = result.data[k].one_exp;
                    FindGameObject.FindChild(mess.transform, "Text_gold").GetComponent<Text>().text = result.data[k].group_values_one;
                    // sign is declared inside the loop, so each row's closure captures its own
                    // copy; 0 is signable, 1 signed and 2 off, and any other value activates none
                    // of the three markers.
                    int sign = result.data[k].condition_one;
                    GameObject Image_sign_on = FindGameObject.FindChild(mess.transform, "Image_sign_on").gameObject;
                    GameObject Button_sign_in = FindGameObject.FindChild(mess.transform, "Button_sign_in").gameObject;
                    if (sign == 0) {
                        Image_sign_on.SetActive(true);
                        // Only a signable row gets a click listener; signed and off rows just show
                        // their marker.
                        Button_sign_in.GetComponent<Button>().onClick.AddListener(() =>

                        {
                            // A row signed in this opening sends nothing more.
                            if (sign == 1) {
                                return;
                            }
                            FindGameObject.FindChild(mess.transform, "Image_sign_on").gameObject.SetActive(false);
                            FindGameObject.FindChild(mess.transform, "Image_sign_in").gameObject.SetActive(true);
                            // Setting the captured sign to 1 is what the check at the top of this
                            // listener reads, so later taps on this row send nothing.
                            sign = 1;
                            // The amount is read back from the row's own label, which holds the
                            // group_values_one text set when the row was built.
                            string group_values_one = FindGameObject.FindChild(mess.transform, "Text_gold").GetComponent<Text>().text;
                            Button_sign_in_fun(group_values_one);
                        });
                    } else if (sign == 1) {
                        FindGameObject.FindChild(mess.transform, "Image_sign_in").gameObject.SetActive(true);
                    } else if (sign == 2) {
                        FindGameObject.FindChild(mess.transform, "Image_sign_off").gameObject.SetActive(true);
                    }
                }
            } else {
                // Any code other than 200 shows a message box on this panel, and no rows are
                // built.
                mainstart.show_messagebox(gameObject, "获取资料失败");
            }
        }, "TEXT");

        HttpHelper.Request(this, web_api.Task_day, HttpHelper.MethodType.GET, mainstart.sign_data_ret.Task_day(), (value) =>
        {
            user_task_day_get result = (user_task_day_get)Newtonsoft.Json.JsonConvert.DeserializeObject(value.ToString(), typeof(user_task_day_get));
            if (result.code == 200) {
                // When the flag equals "2", the three task names and three reward captions come
                // from show_exp_app entries 96 to 98 and 93 to 95, and the images from order and
                // call_gift. Otherwise the server's names stand and the images come from call and
                // cma.
                if (mainstart.results.data.mainstart == "2") {
                    // Slots are read by fixed index, so result.data must hold at least three
                    // entries.
                    result.data[0].task_name = mainstart.show_exp_app[96];
                    result.data[1].task_name = mainstart.show_exp_app[97];
                    result.data[2].task_name = mainstart.show_exp_app[98];
                    Text_reward_order.text = mainstart.show_exp_app[93];
                    Text_reward_order_ok.text = mainstart.show_exp_app[94];
                    Text_reward_order_five.text = mainstart.show_exp_app[95];
                    // The downloads run as coroutines on this MonoBehaviour, so Unity stops them
                    // if the panel is deactivated before they finish.
                    StartCoroutine(mainstart.DownloadImage(web_api.order, (tex) => {
                        raw_reward_order_ok.texture = tex;
                    }));
                    StartCoroutine(mainstart.DownloadImage(web_api.call_gift, (tex) => {
                        raw_reward_order_five.texture = tex;
                    }));

                } else {
                    StartCoroutine(mainstart.DownloadImage(web_api.call, (tex) => {
                        raw_reward_order_ok.texture = tex;
                    }));
                    StartCoroutine(mainstart.DownloadImage(web_api.cma, (tex) => {
                        raw_reward_order_five.texture = tex;
                    }));
                }
                Text_task_name_1.text = result.data[0].task_name;
                Text_goods_number_1.text = result.data[0].goods_number;
                // The caption written here is read back later by the claim methods as the reward
                // label for the popup.
                Get_reward_type(result.data[0].reward_type, Text_reward_type_1);
                Text_task_name_2.text = result.data[1].task_name;
                Text_goods_number_2.text = result.data[1].goods_number;
                Get_reward_type(result.data[1].reward_type, Text_reward_type_2);
                Text_task_name_3.text = result.data[2].task_name;
                Text_goods_number_3.text = result.data[2].goods_number;
                Get_reward_type(result.data[2].reward_type, Text_reward_type_3);

                // Each slot has three handled states. Done and unclaimed shows the get sprite with
                // a claim listener. Done and claimed shows geted with no listener. Not done shows
                // noget and jumps to another canvas. Other combinations leave the button as it
                // was.
                int reward = result.data[0].reward;
                int get_reward = result.data[0].get_reward;
                // 0 未完成 1 已完成

                // 0 未领取 1 已领取
                if (reward == 1) {
                    if (get_reward == 0) {
                        // Listeners are cleared before each one is added because this callback
                        // reruns on every opening; without that, a tap would fire one claim per
                        // past opening.
                        RightBtn_mess.onClick.RemoveAllListeners();
                        RightBtn_mess.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/get");
                        RightBtn_mess.onClick.AddListener(() => {
                            // The lambda captures this response's result, so a claim sends the
                            // goods number and name fetched on this opening.
                            RightBtn_mess_fun(19, result.data[0].goods_number, result.data[0].task_name);
                        });
                    } else if (get_reward == 1) {
                        RightBtn_mess.onClick.RemoveAllListeners();
                        RightBtn_mess.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/geted");
                    }
                } else if (reward == 0) {
                    RightBtn_mess.onClick.RemoveAllListeners();
                    RightBtn_mess.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/noget");
                    RightBtn_mess.onClick.AddListener(jump_hot);
                }

                // Slot 2 follows the same state rules as slot 1 and claims task id 20.
                int reward_2 = result.data[1].reward;
                int get_reward_2 = result.data[1].get_reward;
                if (reward_2 == 1) {
                    if (get_reward_2 == 0) {
                        RightBtn_void.onClick.RemoveAllListeners();
                        RightBtn_void.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/get");
                        RightBtn_void.onClick.AddListener(() => {
                            RightBtn_void_fun(20, result.data[1].goods_number, result.data[1].task_name);
                        });
                    } else if (get_reward_2 == 1) {
                        RightBtn_void.onClick.RemoveAllListeners();
                        RightBtn_void.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/geted");
                    }
                } else if (reward_2 == 0) {
                    RightBtn_void.onClick.RemoveAllListeners();
                    RightBtn_void.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/noget");
                    RightBtn_void.onClick.AddListener(jump_hot);
                }

                // Slot 3 follows the same state rules and claims task id 21.
                int reward_3 = result.data[2].reward;
                int get_reward_3 = result.data[2].get_reward;
                if (reward_3 == 1) {
                    if (get_reward_3 == 0) {
                        RightBtn_video.onClick.RemoveAllListeners();
                        RightBtn_video.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/get");
                        RightBtn_video.onClick.AddListener(() => {
                            RightBtn_video_fun(21, result.data[2].goods_number, result.data[2].task_name);
                        });
                    } else if (get_reward_3 == 1) {
                        RightBtn_video.onClick.RemoveAllListeners();
                        RightBtn_video.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/geted");
                    }
                } else if (reward_3 == 0) {
                    RightBtn_video.onClick.RemoveAllListeners();
                    RightBtn_video.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/noget");
                    RightBtn_video.onClick.AddListener(jump_hot);
                }
            } else {
                mainstart.show_messagebox(gameObject, "获取资料失败");
            }
        }, "TEXT");
    }

    // Update is called once per frame
    void Update() {

    }

    public void Close_Task_day() {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Maps 0, 1 and 2 to the three reward captions; any other value leaves the Text showing
    /// whatever it held before.
    /// </summary>
    private void Get_reward_type(int data, Text a) {
        switch (data) {
            case 0:
                a.GetComponent<Text>().text = "金条";
                break;
            case 1:
                a.GetComponent<Text>().text = "元宝";
                break;
            case 2:
                a.GetComponent<Text>().text = "礼物";
                break;
        }
    }
    /// <summary>
    /// Sends the sign-in request; group_values_one is used only to build the popup's amount line.
    /// </summary>
    private void Button_sign_in_fun(string group_values_one) {
        HttpHelper.Request(this, web_api.user_exe_qiandao, HttpHelper.MethodType.GET, mainstart.sign_data_ret.user_exe_qiandao(), (value) =>
        {
            user_exe_qiandao result = (user_exe_qiandao)Newtonsoft.Json.JsonConvert.DeserializeObject(value.ToString(), typeof(user_exe_qiandao));
            if (result.code == 200) {
                // GameObject.Find returns only active objects, so Canvas_centon must be active for
                // the popup lookup to succeed.
                Transform SignIn = FindGameObject.FindChild(GameObject.Find("Canvas_centon").transform, "SignIn");
                SignIn.gameObject.SetActive(true);
                // The title is set here too, as a task claim may have left its own on the popup.
                FindGameObject.FindChild(SignIn, "signln_tittle").GetComponent<Text>().text = "签到成功";
                FindGameObject.FindChild(SignIn, "group_values_one").GetComponent<Text>().text = "金条 + " + group_values_one;
                // The close listener is replaced each time the popup is shown, so handlers do not
                // stack on close_tishi.
                FindGameObject.FindChild(SignIn, "close_tishi").GetComponent<Button>().onClick.RemoveAllListeners();
                FindGameObject.FindChild(SignIn, "close_tishi").GetComponent<Button>().onClick.AddListener(() =>
                {
                    SignIn.gameObject.SetActive(false);
                });
                // Hiding the panel means the next opening refetches rows, showing the server's new
                // state for the signed row.
                gameObject.SetActive(false);
            } else {
                // On failure the server's msg is shown, but the row has already switched to its
                // signed marker and its sign is 1, so it stays that way until the panel is
                // reopened.
                mainstart.show_messagebox(gameObject, result.msg);
            }
        }, "TEXT");
    }
    /// <summary>
    /// The claimed sprite is shown and the listener removed before the server replies, so a second
    /// tap sends nothing; if the request fails the button keeps that sprite until the panel is
    /// opened again.
    /// </summary>
    private void RightBtn_mess_fun(int task_id, string goods_number, string task_name) {
        RightBtn_mess.onClick.RemoveAllListeners();
        RightBtn_mess.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/geted");
        // The slot's caption is passed so the popup names the same reward type the slot displays.
        send_task_data(task_id, goods_number, task_name, Text_reward_type_1.text);
    }

    /// <summary>
    /// Same sequence as slot 1, for slot 2's button and caption.
    /// </summary>
    private void RightBtn_void_fun(int task_id, string goods_number, string task_name) {
        RightBtn_void.onClick.RemoveAllListeners();
        RightBtn_void.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/geted");
        send_task_data(task_id, goods_number, task_name, Text_reward_type_2.text);
    }
    /// <summary>
    /// Same sequence as slot 1, for slot 3's button and caption.
    /// </summary>
    private void RightBtn_video_fun(int task_id, string goods_number, string task_name) {
        RightBtn_video.onClick.RemoveAllListeners();
        RightBtn_video.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Centre/geted");
        send_task_data(task_id, goods_number, task_name, Text_reward_type_3.text);
    }
    /// <summary>
    /// Claims the reward for one task id; on success hides this panel and reuses the SignIn popup
    /// with a claim title and the goods amount in the slot's reward type.
    /// </summary>
    private void send_task_data(int task_id, string goods_number, string task_name, string reward_type) {
        HttpHelper.Request(this, web_api.user_task_day_exe, HttpHelper.MethodType.GET, mainstart.sign_data_ret.user_task_day_exe(task_id.ToString()), (value) =>
        {
            user_task_day_exe result = (user_task_day_exe)Newtonsoft.Json.JsonConvert.DeserializeObject(value.ToString(), typeof(user_task_day_exe));
            if (result.code == 200) {
                Transform SignIn = FindGameObject.FindChild(GameObject.Find("Canvas_centon").transform, "SignIn");
                // This panel is hidden before the popup is shown; on failure the panel stays open
                // with its button already set to claimed.
                gameObject.SetActive(false);
                SignIn.gameObject.SetActive(true);
                FindGameObject.FindChild(SignIn, "signln_tittle").GetComponent<Text>().text = "领取任务奖励成功";
                FindGameObject.FindChild(SignIn, "group_values_one").GetComponent<Text>().text = reward_type + " + " + goods_number;
                FindGameObject.FindChild(SignIn, "close_tishi").GetComponent<Button>().onClick.RemoveAllListeners();
                FindGameObject.FindChild(SignIn, "close_tishi").GetComponent<Button>().onClick.AddListener(() =>
                 {
                     SignIn.gameObject.SetActive(false);
                 });

            } else {
                mainstart.show_messagebox(gameObject, result.msg);
            }
        }, "TEXT");
    }
    /// <summary>
    /// Used by slots whose task is not yet done: hides this panel and asks mainstart to switch to
    /// the Canvas_Call_All_preempt canvas.
    /// </summary>
    private void jump_hot() {
        gameObject.SetActive(false);
        mainstart.swich_canvase_data(Canvas_def.Canvas_Call_All_preempt);
    }
}
