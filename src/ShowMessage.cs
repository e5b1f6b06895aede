using UnityEngine;

/// <summary>
/// Message box component that TrippleJPMainScript holds a reference to (messageBoxScript); nothing
/// calls it.
/// </summary>
public class ShowMessage : MonoBehaviour
{
}
