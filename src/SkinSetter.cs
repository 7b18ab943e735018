/*
 * Applies the saved skin selection as the material's main texture at start.
 */
using UnityEngine;

public class SkinSetter : MonoBehaviour
{
    public Texture[] Skins;
    public Material mt;

    // Use this for initialization
    void Start()
    {
        mt.mainTexture = Skins[GameData.LoadSkinSelect()];
    }
}
