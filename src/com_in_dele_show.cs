/*
 * Walks a character to a fixed point with its CharacterController, turns it in place, then
 * destroys it. While the Camera_gameplay camera is active it draws role_name above the character.
 * Update moves state_zz from 0 (walking with a looped sound) to 1 (turning) to 2 (waiting before
 * Destroy).
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class com_in_dele_show : MonoBehaviour
{
	private void OnGUI()
	{
		if (this.PLAY_Cam != null && this.PLAY_Cam.gameObject.activeSelf)
		{
			Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y + 3f, base.transform.position.z);
			Vector2 screen_pos = this.PLAY_Cam.WorldToScreenPoint(position);
			// WorldToScreenPoint counts y from the bottom and GUI counts from the top, so y is
			// flipped.
			screen_pos = new Vector2(screen_pos.x, Screen.height - screen_pos.y);
			Vector2 label_size = GUI.skin.label.CalcSize(new GUIContent(base.name));
			GUI.color = Color.white;
			GUI.skin.label.fontSize = 20;
			GUI.Label(new Rect(screen_pos.x - label_size.x, screen_pos.y - label_size.y + 70f, label_size.x + base.name.Length * 15, label_size.y + 30f), this.role_name);
		}
	}

	private void Start()
	{
		this.play_we = base.gameObject.AddComponent<AudioSource>();
		if (GameObject.Find("Camera_gameplay") != null)
		{
			this.PLAY_Cam = GameObject.Find("Camera_gameplay").GetComponent<Camera>();
		}
		this.fps = 30f;
		this.t = 3f;
		this.PI = 3.14159f;
		this.currentFrame = 0f;
		this.roleAni = base.transform.GetComponent<Animator>();
		this.role_contro = base.transform.GetComponent<CharacterController>();
	}

	private void Update()
	{
		this.play_we.volume = mainstart.music_number_set_effsound;
		if (this.state_zz == 0)
		{
			if (this.walk_run())
			{
				if (!this.play_we.isPlaying && mainstart.sound_clip_wecolw != null)
				{
					this.play_we.clip = mainstart.sound_clip_wecolw;
					this.play_we.loop = true;
					this.play_we.Play();
				}
				this.roleAni.SetFloat("Speed", 0.1f);
			}
			else
			{
				this.state_zz = 1;
				this.roleAni.SetFloat("Speed", 0f);
			}
		}
		if (this.state_zz == 1)
		{
			this.currentFrame += 1f;
			// Each frame rotates by one step of a quarter sine spread over fps × t = 90 frames.
			// The steps add up to about 50°, large at first and then easing off. The turn counts
			// frames, not elapsed time.
			base.transform.Rotate(0f, (Mathf.Sin(this.currentFrame / (this.fps * this.t) * (this.PI / 2f)) - Mathf.Sin((this.currentFrame - 1f) / (this.fps * this.t) * (this.PI / 2f))) * 50f, 0f);
			if (this.currentFrame > this.fps * this.t)
			{
				this.currentFrame = 0f;
				this.state_zz = 2;
			}
		}
		if (this.state_zz == 2)
		{
			// Adding 0.1 per frame destroys the object about 30 frames after the turn ends.
			this.star_dele += 0.1f;
			if (this.star_dele > 3f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	private bool walk_run()
	{
		Vector3 to_target = this.mTargetPos - base.transform.position;
		// Arrival means within 0.1 units, because 0.01 is the squared distance. Until then the
		// character moves at 3 units per second.
		if (to_target.sqrMagnitude > 0.01f)
		{
			to_target = to_target.normalized * 3f;
			this.role_contro.Move(to_target * Time.deltaTime);
			return true;
		}
		return false;
	}

	public string role_name = "欢迎";

	public Animator roleAni;

	public CharacterController role_contro;

	private Camera PLAY_Cam;

	private Vector3 mTargetPos = new Vector3(0.24f, 5.86f, 7.38f);

	private AudioSource play_we;

	private float fps;

	private float t;

	private float PI;

	private float currentFrame;

	private int state_zz;

	private float star_dele;
}
