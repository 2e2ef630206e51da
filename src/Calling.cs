using UnityEngine;

/// <summary>
/// The ringing overlay of an outgoing call (prefab Calling_group_show): it rings from its first
/// frame until the call is accepted, when SoundCall_Send stops audi_call.
/// </summary>
public class Calling : MonoBehaviour
{
    public static Calling Instance_Calling;
    public AudioSource audi_call;

    void Awake()
    {
        Instance_Calling = this;
    }

    void Start()
    {
        if (audi_call != null) audi_call.Play();
    }
}
