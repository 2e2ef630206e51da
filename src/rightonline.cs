/*
 * Animates a popup row that slides left until its local x drops below 258, waits two seconds, then
 * rises and fades until its local y passes dele_y and destroys itself. Clicking the row opens the
 * user data canvas for userid instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class rightonline : MonoBehaviour
{
	public Button user_jump_data;//点击跳过去
	public Text user_jump_username;
	public string userid;
	public RawImage user_pic;
	private System.DateTime up_time = System.DateTime.Now;//记录上升的时间
	public CanvasGroup show_dele;
	public float dele_y;//需要删除掉的高度
    public Text movie_texe_show;
	private bool user_ling_bit_on;//用户是否在线
    void Start()
    {
		user_jump_data.onClick.AddListener(jump_mydata);
		show_dele.alpha = 1.0f;
    }
	private void jump_mydata()
	{
		// Convert.ToInt32 throws if userid is not numeric, and that happens before the flag is
		// cleared or the object is destroyed.
		Jump_date_all.Instance_data.userid = Convert.ToInt32(userid);
		Jump_date_all.Instance_data.scenes_name = mainstart.ret_canvase_act_name();
		mainstart.gondaon_onlien=false;
		Destroy(this.gameObject);
        mainstart.swich_canvase_data(Canvas_def.Canvas_my_data);
	}
    void Update()
    {
		if(!user_ling_bit_on)
		{
			this.transform.Translate(Vector3.left * Time.deltaTime*mainstart.void_size_cha());
			if(this.transform.localPosition.x<258f)
			{
				user_ling_bit_on=true;
				up_time=System.DateTime.Now;
			}
		}
		// up_time is reset when the slide ends, so the two seconds count from arrival. Alpha drops
		// by 0.01 per frame rather than per second, so it reaches 0 after 100 frames.
		if ((System.DateTime.Now-up_time).TotalSeconds>=2.0f && user_ling_bit_on)//要开始往上运动了
		{
			this.transform.Translate(Vector3.up * Time.deltaTime*mainstart.void_size_cha());
			show_dele.alpha=show_dele.alpha-0.01f;
			if(this.transform.localPosition.y>dele_y)
			{
				mainstart.gondaon_onlien=false;
				Destroy(this.gameObject);
			}
		}
    }
}
