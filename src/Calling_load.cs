using UnityEngine;

public class Calling_load : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	private GameObject calling_show;
	/// <summary>
	/// This runs on every enable, so each enable adds a Calling_group_show instance under this
	/// object; OnDisable removes it again, so one is shown at a time.
	/// </summary>
	void OnEnable()
	{
		calling_show = Instantiate(Resources.Load<GameObject>("Calling_group_show"));
		calling_show.transform.SetParent(transform, false);
	}

	void OnDisable()
	{
		Destroy(calling_show);
	}

}
