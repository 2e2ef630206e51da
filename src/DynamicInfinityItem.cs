using UnityEngine;

/// <summary>
/// One item of the scrolling moments list; only its transform is used.
/// </summary>
public class DynamicInfinityItem : MonoBehaviour
{
}
