/*
 * Asset holding an ordered array of card sprites, looked up by index.
 */
using UnityEngine;

using System;

[CreateAssetMenu(fileName = "FunAB Object", menuName = "ScriptableObjects/CardsData")]
public class CardsScriptableData : ScriptableObject
{ 
    public Sprite[] Cards;
}
