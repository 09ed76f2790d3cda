/*
 * Component requiring a RectTransform that holds a serialized reference to one.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class iPhoneXFixer : MonoBehaviour 
{
    [SerializeField] RectTransform m_Transform = null;
}
