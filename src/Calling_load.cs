using UnityEngine;

public class Calling_load : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	private GameObject obj_textPref;
	/// <summary>
	/// This runs on every enable, so each enable adds a Calling_group_show instance under this
	/// object; OnDisable removes it again, so one is shown at a time.
	/// </summary>
	void OnEnable()
	{
		obj_textPref = Instantiate(Resources.Load<GameObject>("Calling_group_show"));
		obj_textPref.transform.SetParent(transform, false);
	}

	void OnDisable()
	{
		Destroy(obj_textPref);
	}

}
