/*
 * A component with no members, so adding it changes no behaviour.
 */
using UnityEngine;

public class OrientationDevice : MonoBehaviour
{
}
