/*
 * Serializable record that pairs a tag and a send value with a one-character code name.
 */
using UnityEngine;


[System.Serializable]
public struct Data
{
    public string Tag;
    public string SendValue;
    public char CodeName;
}
