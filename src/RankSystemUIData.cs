/*
 * Serializable holder pairing one head sprite with one symbol sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class RankSystemUIData
{
    public Sprite HeadSprite;
    public Sprite SymbolSprite;
}
