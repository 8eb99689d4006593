// Stand-in for the action camera asset: no camera; only its enabled switch is used.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour {
}
