/*
 * Editor-creatable asset that holds a list of Data entries.
 */
using UnityEngine;
using System.Collections.Generic;


[CreateAssetMenu(fileName = "FunAB SendData Object", menuName = "ScriptableObjects/AB Send Object")]
public class SendScriptableData : ScriptableObject
{
    public List<Data> SendValueDictionry;
}
