/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class NotificationController : MonoBehaviour
{
}
