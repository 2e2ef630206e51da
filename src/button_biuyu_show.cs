/*
 * Builds the purchase choices for the first role in mainstart.buy_type_role. The hidden Button_buy
 * template is cloned four times, once per price tier, and each clone sends a BUYROLE message with
 * that tier's price and the role id. With an empty list it shows a failure box on the parent and
 * removes itself. Update closes the panel when mainstart.ag_role_data is raised.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class button_biuyu_show : MonoBehaviour
{
	public Button close_me;

	private void Start()
	{
		this.close_me.onClick.AddListener(new UnityAction(this.close_me_fun));
		if (mainstart.buy_type_role.Count > 0)
		{
			role_user one = mainstart.buy_type_role[0];
			GameObject gameObject = base.transform.Find("Button_buy").gameObject;
			gameObject.SetActive(false);
			for (int i = 0; i < 4; i++)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				gameObject2.transform.SetParent(base.transform, false);
				// Each clone is moved to the top, so they end up in reverse order: permanent, 30
				// days, 15 days, 7 days.
				gameObject2.transform.SetAsFirstSibling();
				gameObject2.SetActive(true);
				Button component = gameObject2.GetComponent<Button>();
				string id_data = one.role_id.ToString();
				if (i == 0)
				{
					component.onClick.AddListener(delegate()
					{
						this.call_bu_role(one.one_money.ToString(), id_data);
					});
				}
				else if (i == 1)
				{
					component.onClick.AddListener(delegate()
					{
						this.call_bu_role(one.two_money.ToString(), id_data);
					});
				}
				else if (i == 2)
				{
					component.onClick.AddListener(delegate()
					{
						this.call_bu_role(one.three_money.ToString(), id_data);
					});
				}
				else
				{
					component.onClick.AddListener(delegate()
					{
						this.call_bu_role(one.all_money.ToString(), id_data);
					});
				}
				Text component2 = component.transform.Find("Text").GetComponent<Text>();
				if (i == 3)
				{
					component2.text = "有效期:永久\r\n价格:" + one.all_money.ToString() + "金条";
				}
				else if (i == 0)
				{
					component2.text = "有效期:7天\r\n价格:" + one.one_money.ToString() + "金条";
				}
				else if (i == 1)
				{
					component2.text = "有效期:15天\r\n价格:" + one.two_money.ToString() + "金条";
				}
				else if (i == 2)
				{
					component2.text = "有效期:30天\r\n价格:" + one.three_money.ToString() + "金条";
				}
			}
			return;
		}
		mainstart.show_messagebox_ok_button(base.transform.parent.gameObject, "获取数据失败");
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void close_me_fun()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// The first parameter receives the tier price, so the message body reads price-role id, for
	/// example "300-12".
	/// </summary>
	private void call_bu_role(string role_id, string run_id)
	{
		Jump_date_all.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "BUYROLE", role_id + "-" + run_id);
	}

	private void Update()
	{
		if (mainstart.ag_role_data)
		{
			// The shared flag is cleared before closing, so a panel opened later is not closed at
			// once by the same flag.
			mainstart.ag_role_data = false;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
