/*
 * Declares an empty MonoBehaviour with no fields and no behaviour.
 */
using Kimaya;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestConnectionScript : MonoBehaviour {
    
}
