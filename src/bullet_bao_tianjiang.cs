/*
 * Flies a projectile on a ballistic arc toward target and reports what it hits. Start sets the
 * spawn point, derives the launch vertical speed and pitch from the flight time, and plays a
 * launch sound. Update integrates the arc each frame until the projectile drops below the target
 * height. OnTriggerEnter sorts colliders into grass, ground, plane parts and players. Every hit
 * except grass goes through add_baozh, which records the impact in mainstart's shared lists, may
 * broadcast a removal message, and destroys the projectile.
 */
using System;
using UnityEngine;

public class bullet_bao_tianjiang : MonoBehaviour
{
	private void Start()
	{
		// Values 1 to 4 pick a fixed spawn point, and 5 and 6 keep the spawner's position. Any
		// other value hides show_no and shrinks the projectile to 0.2 scale where it is.
		switch (this.dir_fow)
		{
		case 1:
			base.transform.position = new Vector3(0f, 5f, 25f);
			break;
		case 2:
			base.transform.position = new Vector3(-13f, 5f, 6f);
			break;
		case 3:
			base.transform.position = new Vector3(13f, 5f, 6f);
			break;
		case 4:
			base.transform.position = new Vector3(0f, 5f, -10f);
			break;
		case 5:
		case 6:
			break;
		default:
			this.show_no.SetActive(false);
			base.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			break;
		}
		// The vertical speed is set so gravity cancels it at half the flight time, which puts the
		// apex mid-way. For a 20-unit distance at speed 2 the flight lasts 10 s, half of that is 5
		// s, and verticalSpeed is 0.8 × 5 = 4.
		float half_flight_time = Vector3.Distance(base.transform.position, this.target) / this.speed / 2f;
		this.verticalSpeed = this.g * half_flight_time;
		base.transform.LookAt(this.target);
		// 57.2958 converts radians to degrees, so atan(4 / 2) gives about 63.4°. angleSpeed = 63.4
		// / 5 ≈ 12.7°/s then brings the nose from 63.4° up to level at the apex.
		double pitch_radians = Math.Atan(this.verticalSpeed / this.speed);
		this.angle = (float)(57.29577951308232 * pitch_radians);
		base.transform.eulerAngles = new Vector3(-this.angle, base.transform.eulerAngles.y, base.transform.eulerAngles.z);
		this.angleSpeed = this.angle / half_flight_time;
		this.moveDirection = this.target - base.transform.position;
		this.play_start = base.gameObject.AddComponent<AudioSource>();
		if (mainstart.sound_clip_daodan != null && mainstart.music_number_set_effsound > 0f)
		{
			this.play_start.clip = mainstart.sound_clip_daodan;
			this.play_start.loop = false;
			this.play_start.Play();
		}
	}

	private void Update()
	{
		this.play_start.volume = mainstart.music_number_set_effsound;
		// Once below the target's height the projectile stops moving and waits for a trigger.
		if (base.transform.position.y < this.target.y)
		{
			return;
		}
		this.time += Time.deltaTime;
		// This is the current vertical velocity: zero at the apex and negative on the way down.
		float d = this.verticalSpeed - this.g * this.time;
		base.transform.Translate(this.moveDirection.normalized * this.speed * Time.deltaTime, Space.World);
		base.transform.Translate(Vector3.up * d * Time.deltaTime, Space.World);
		float z = -this.angle + this.angleSpeed * this.time;
		base.transform.eulerAngles = new Vector3(z, base.transform.eulerAngles.y, base.transform.eulerAngles.z);
	}

	private void OnTriggerEnter(Collider other)
	{
		// Grass records the landing point and destroys the projectile directly, skipping add_baozh
		// and its network message.
		if (other.tag == "grass")
		{
			mainstart.tag_duizh.Add(base.transform.position);
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		if (other.name == "grou_plan_top" || other.name == "grou_plan_food")
		{
			this.add_baozh();
			return;
		}
		// The message carries a part number from 1 to 4, the owning plane's userid and this
		// projectile's name. The name can still be read after add_baozh because Destroy takes
		// effect only at the end of the frame. The wing part sits one level deeper, so its
		// plane_dirwag is three parents up.
		if (other.gameObject.name == "cockpit1")
		{
			this.add_baozh();
			string plane_userid = other.transform.parent.parent.GetComponent<plane_dirwag>().userid.ToString();
			load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "PLANFIRE", "1-" + plane_userid + "-" + base.gameObject.name);
			return;
		}
		if (other.gameObject.name == "Container2")
		{
			this.add_baozh();
			string plane_userid = other.transform.parent.parent.GetComponent<plane_dirwag>().userid.ToString();
			load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "PLANFIRE", "2-" + plane_userid + "-" + base.gameObject.name);
			return;
		}
		if (other.gameObject.name == "Container3")
		{
			this.add_baozh();
			string plane_userid = other.transform.parent.parent.GetComponent<plane_dirwag>().userid.ToString();
			load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "PLANFIRE", "3-" + plane_userid + "-" + base.gameObject.name);
			return;
		}
		if (other.gameObject.name == "airfoil_BR4")
		{
			this.add_baozh();
			string plane_userid = other.transform.parent.parent.parent.GetComponent<plane_dirwag>().userid.ToString();
			load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "PLANFIRE", "4-" + plane_userid + "-" + base.gameObject.name);
			return;
		}
		if (other.tag == "you_play" || other.tag == "me_play")
		{
			// A player hit counts only when the two kinds from game_type_weizhi are on opposite
			// sides: one in 2 to 4 and the other above 4. Three-part dash names are compared by
			// their first segment, so "7-a-b" against "7-c-d" is no hit. Other names must differ
			// as a whole.
			int target_kind = mainstart.game_type_weizhi(other.name);
			int bullet_kind = mainstart.game_type_weizhi(base.gameObject.name);
			bool opposite_sides = false;
			if (target_kind > 1 && target_kind < 5 && bullet_kind > 4)
			{
				opposite_sides = true;
			}
			else if (target_kind > 4 && bullet_kind > 1 && bullet_kind < 5)
			{
				opposite_sides = true;
			}
			string[] target_parts = other.name.Split('-');
			string[] bullet_parts = base.gameObject.name.Split('-');
			if (target_parts.Length == 3 && bullet_parts.Length == 3 && opposite_sides && target_parts[0] != bullet_parts[0])
			{
				this.add_baozh();
				load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "DIANROLEPLAN", target_parts[0] + "-" + bullet_parts[0]);
				return;
			}
			if (other.name != base.gameObject.name && opposite_sides)
			{
				this.add_baozh();
				load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "DIANROLEPLAN", other.name + "-" + base.gameObject.name);
				return;
			}
		}
	}

	private void add_baozh()
	{
		if (this.dir_fow == 5 || this.dir_fow == 6)
		{
			v3_name v3_name = new v3_name();
			// Shots with dir_fow 5 or 6 are stored under a send_userid-eff_id-number key, the same
			// key the room-84 removal message below uses.
			v3_name.name = this.send_userid.ToString() + "-" + this.eff_id.ToString() + "-" + this.number.ToString();
			v3_name.start = base.transform.position;
			mainstart.tag_point_bo.Add(v3_name);
		}
		else
		{
			mainstart.tag_duizh.Add(base.transform.position);
		}
		if (Jump_date_all.Instance_data.room_type == "84")
		{
			load_show_sock.Instance_data.Send_Message(user_data.userid.ToString() + "-0", "DELEFFSHOW", this.send_userid.ToString() + "-" + this.eff_id.ToString() + "-" + this.number.ToString());
			mainstart.dele_eff_all.Add(this.send_userid.ToString() + "-" + this.eff_id.ToString() + "-" + this.number.ToString());
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public int dir_fow;

	public Vector3 target;

	private float g = 0.8f;

	private float speed = 2f;

	private float verticalSpeed;

	private Vector3 moveDirection;

	private float angleSpeed;

	private float angle;

	public int eff_id;

	public int number;

	public int send_userid;

	public GameObject show_no;

	private AudioSource play_start;

	private float time;
}
