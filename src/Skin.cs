/*
 * Asset pairing a skin name with fruit sprites, eleven by default.
 */
using UnityEngine;
[CreateAssetMenu]
public class Skin : ScriptableObject{
    public string skinName;
    public Sprite[] sprites = new Sprite[11];
}
