// Stands in for the mobile bloom image-effect plug-in: a camera component; nothing is drawn here, so it only holds its enabled state.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
}
