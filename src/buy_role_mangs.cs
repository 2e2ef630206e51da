/*
 * Runs the role screen. One tab lists the roles the user owns, and the boy and girl tabs list the
 * role catalog filtered by sex; all are fetched over HTTP and drawn as cards cloned from obj_show
 * under per_tr_cp. Owned cards show their validity and, for roles not in use, a button that sends
 * ROLERUN. Catalog cards store the role in mainstart.buy_type_role and open a purchase panel. A
 * ten-character redeem code is sent as DUHUAN, and Update reloads the owned list when mainstart
 * raises run_role_data or f5_role.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class buy_role_mangs : MonoBehaviour
{
	public Button back_button;

	public Button me_button;

	public Button boy_button;

	public Button gril_button;

	public Transform per_tr_cp;

	public GameObject obj_show;

	public Button on_check_duihuang;

	public InputField inputField;

	// Counts list requests; only the newest one's reply fills the list.
	private int role_request;

	private void Start()
	{
		this.on_check_duihuang.onClick.AddListener(new UnityAction(this.on_check_duihuang_fun));
		this.inputField.onEndEdit.AddListener(delegate(string a)
		{
			this.send_duihuang_fun();
		});
		this.back_button.onClick.AddListener(new UnityAction(this.back_button_fun));
		this.me_button.onClick.AddListener(new UnityAction(this.me_button_fun));
		this.boy_button.onClick.AddListener(new UnityAction(this.boy_button_fun));
		this.gril_button.onClick.AddListener(new UnityAction(this.gril_button_fun));
		this.start_have_role();
	}

	private void on_check_duihuang_fun()
	{
		// The button reports a code of the wrong length, while send_duihuang_fun ignores it
		// silently, so leaving the field with partial text sends nothing.
		if (this.inputField.text.Length == 10)
		{
			Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "DUHUAN", this.inputField.text);
			this.inputField.text = "";
			return;
		}
		mainstart.show_messagebox(base.gameObject, "请输入完整兑换码");
	}

	private void send_duihuang_fun()
	{
		if (this.inputField.text.Length == 10)
		{
			Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "DUHUAN", this.inputField.text);
			this.inputField.text = "";
		}
	}

	private void back_button_fun()
	{
		mainstart.swich_canvase_data(Canvas_def.Canvas_centon);
	}

	private void gril_button_fun()
	{
		// The catalog query takes sex as a string: "0" for girl and "1" for boy, matching role_sex
		// 0 being shown as 女.
		this.start_have_role_sex("0");
	}

	private void me_button_fun()
	{
		this.start_have_role();
	}

	private void boy_button_fun()
	{
		this.start_have_role_sex("1");
	}

	private void start_have_role()
	{
		// Destroy is deferred to the end of the frame, so childCount and the indices stay stable
		// while this loop runs. The child named Image_role is kept.
		for (int i = 0; i < this.per_tr_cp.childCount; i++)
		{
			if (this.per_tr_cp.GetChild(i).name != "Image_role")
			{
				UnityEngine.Object.Destroy(this.per_tr_cp.GetChild(i).gameObject);
			}
		}
		// The callback runs after the request returns; a reply overtaken by a later tab switch
		// adds nothing.
		int request = ++this.role_request;
		HttpHelper.Request(this, web_api.game_user_have_role, HttpHelper.MethodType.GET, mainstart.sign_data_ret.form_room_list(user_data.userid.ToString()), delegate(object value)
		{
			if (request != this.role_request)
			{
				return;
			}
			role_base_have role_base_have = (role_base_have)JsonConvert.DeserializeObject(value.ToString(), typeof(role_base_have));
			if (role_base_have.code == 200)
			{
				// obj_show is hidden on success and shown again for any other response code. Each
				// clone is activated on its own.
				this.obj_show.SetActive(false);
				for (int i = 0; i < role_base_have.data.Count; i++)
				{
					role_user one = role_base_have.data[i];
					GameObject card = UnityEngine.Object.Instantiate<GameObject>(this.obj_show);
					// Owned cards are named by user_role_id, catalog cards by role_id.
					card.name = one.user_role_id.ToString();
					card.transform.SetParent(this.per_tr_cp, false);
					card.SetActive(true);
					GameObject role_model = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>(one.role_load_addres));
					// Play_game_role is removed from this display copy of the model.
					UnityEngine.Object.Destroy(role_model.GetComponent<Play_game_role>());
					role_model.name = one.role_id.ToString();
					role_model.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
					role_model.transform.localScale = new Vector3(120f, 120f, 120f);
					// Each later model is raised 5 units, so the third one (i = 2) sits at y =
					// -152. The position is set before SetParent with worldPositionStays false, so
					// these values become the local position inside the card.
					float raise_y = i * 5;
					role_model.transform.position = new Vector3(0f, -162f + raise_y, -78f);
					role_model.transform.SetParent(card.transform, false);
					Text component = card.transform.Find("Text_role_info").GetComponent<Text>();
					component.text = string.Concat(new string[]
					{
						one.role_name,
						"\r\n移动速度:",
						one.role_move_speed.ToString(),
						"\r\n跳跃高度:",
						one.role_jump_heiht.ToString(),
						"\r\n性别:",
						(one.role_sex == 0) ? "女" : "男"
					});
					// A have_int_time of 0 means no expiry. Otherwise the remaining time is shown
					// in days, or in rounded hours below one day: 30 hours gives "1天" and 5.6
					// hours gives "6小时".
					if (one.have_int_time == 0)
					{
						component.text += "\r\n有效期:永久";
					}
					else
					{
						TimeSpan timeSpan = mainstart.ToDateTime(one.role_have_time) - DateTime.Now;
						if (timeSpan.Days == 0)
						{
							component.text = component.text + "\r\n有效期:" + timeSpan.TotalHours.ToString("F0") + "小时";
						}
						else
						{
							component.text = component.text + "\r\n有效期:" + timeSpan.Days.ToString() + "天";
						}
					}
					// A role with run_role 1 only shows Button_run_role, with no listener
					// attached. Other roles get a button that sends ROLERUN with the role id.
					if (one.run_role == 1)
					{
						card.transform.Find("Button_run_role").GetComponent<Button>().gameObject.SetActive(true);
					}
					else
					{
						Button switch_button = card.transform.Find("Button_norun_role").GetComponent<Button>();
						switch_button.onClick.AddListener(delegate()
						{
							this.show_buy_run_role(one.role_id);
						});
						switch_button.gameObject.SetActive(true);
					}
				}
				// Integer division adds one height step per full pair of cards on top of a base
				// step. One card gives 374, and 4 or 5 cards give 1122.
				this.per_tr_cp.GetComponent<RectTransform>().sizeDelta = new Vector2(730f, 374 * (role_base_have.data.Count / 2) + 374);
				return;
			}
			this.obj_show.SetActive(true);
		}, "TEXT");
	}

	private void start_have_role_sex(string sex_int)
	{
		for (int i = 0; i < this.per_tr_cp.childCount; i++)
		{
			if (this.per_tr_cp.GetChild(i).name != "Image_role")
			{
				UnityEngine.Object.Destroy(this.per_tr_cp.GetChild(i).gameObject);
			}
		}
		int request = ++this.role_request;
		HttpHelper.Request(this, web_api.game_base_role, HttpHelper.MethodType.GET, mainstart.sign_data_ret.role_base_list(sex_int), delegate(object value)
		{
			if (request != this.role_request)
			{
				return;
			}
			role_base_have role_base_have = (role_base_have)JsonConvert.DeserializeObject(value.ToString(), typeof(role_base_have));
			if (role_base_have.code == 200)
			{
				this.obj_show.SetActive(false);
				for (int i = 0; i < role_base_have.data.Count; i++)
				{
					role_user one = role_base_have.data[i];
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.obj_show);
					gameObject.name = one.role_id.ToString();
					gameObject.transform.SetParent(this.per_tr_cp, false);
					gameObject.SetActive(true);
					GameObject role_model = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>(one.role_load_addres));
					UnityEngine.Object.Destroy(role_model.GetComponent<Play_game_role>());
					role_model.name = one.role_id.ToString();
					role_model.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
					role_model.transform.localScale = new Vector3(120f, 120f, 120f);
					float raise_y = i * 5;
					role_model.transform.position = new Vector3(-54f, -162f + raise_y, -78f);
					Button component = gameObject.transform.Find("Button_buy").GetComponent<Button>();
					component.onClick.AddListener(delegate()
					{
						this.show_buy_role(one);
					});
					component.gameObject.SetActive(true);
					// Button_skin is shown only for roles with skin_int above zero, and no
					// listener is attached here.
					if (one.skin_int > 0)
					{
						gameObject.transform.Find("Button_skin").GetComponent<Button>().gameObject.SetActive(true);
					}
					role_model.transform.SetParent(gameObject.transform, false);
					Text info_text = gameObject.transform.Find("Text_role_info").GetComponent<Text>();
					info_text.text = string.Concat(new string[]
					{
						one.role_name,
						"\r\n移动速度:",
						one.role_move_speed.ToString(),
						"\r\n跳跃高度:",
						one.role_jump_heiht.ToString(),
						"\r\n性别:",
						(one.role_sex == 0) ? "女" : "男"
					});
				}
				this.per_tr_cp.GetComponent<RectTransform>().sizeDelta = new Vector2(730f, 374 * (role_base_have.data.Count / 2) + 374);
				return;
			}
			this.obj_show.SetActive(true);
		}, "TEXT");
	}

	private void show_buy_run_role(int role_id)
	{
		Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "ROLERUN", role_id.ToString());
	}

	private void show_buy_role(role_user one)
	{
		// The shared list is cleared so it holds just this role when the panel prefab, loaded from
		// Resources, opens under this screen.
		mainstart.buy_type_role.Clear();
		mainstart.buy_type_role.Add(one);
		UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("sellp_room/Panel_show_buy_role")).transform.SetParent(base.transform, false);
	}

	private void Update()
	{
		// Both flags reload the owned list whichever tab is showing. Each flag is reset first, so
		// one raise causes one reload.
		if (mainstart.run_role_data)
		{
			mainstart.run_role_data = false;
			this.start_have_role();
		}
		if (mainstart.f5_role)
		{
			mainstart.f5_role = false;
			this.start_have_role();
		}
	}
}
