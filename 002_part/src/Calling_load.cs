using UnityEngine;

public class Calling_load : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}
	/// <summary>
	/// This runs on every enable, so each enable adds another Calling_group_show instance under
	/// this object.
	/// </summary>
	void OnEnable()
	{
		GameObject obj_textPref = Instantiate(Resources.Load<GameObject>("Calling_group_show"));
		obj_textPref.transform.SetParent(transform, false);
	}

}
