/*
 * Declares a component holding an image name and private sprite, texture and atlas references.
 */
using UnityEngine;

public class UISpriteOrTexture : MonoBehaviour
{
    private string m_imageName;
    private UISprite m_spirte;
    private UITexture m_textrue;
    private UIAtlas m_atlas;
}
