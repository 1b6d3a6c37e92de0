// Stand-in for the minimap asset's item component: it only holds the target the minimap points at.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public Transform Target;
}
