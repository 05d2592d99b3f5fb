// Stand-in for the BlurBehind image effect (an outside asset; no rendering here): the camera code only switches it on and off.
using UnityEngine;

public class BlurBehind : MonoBehaviour
{
}
