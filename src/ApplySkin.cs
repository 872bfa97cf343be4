/*
 * Copies the sprites of the selected noodle or bowl skin onto the images; for a noodle it also
 * sets them as the line renderer's texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplySkin : MonoBehaviour {
    public enum SkinType {
        Noodle,
        Wan1,
        Wan2,
    }
    public Image[] images;

    public LineRenderer lineRenderer;

    public SkinType skinType;

    void Start ()
    {
        GameManager g = GameManager.Instance;
        var sprites =skinType == SkinType.Noodle? g.skinInfosNoodle[g.saveData.curSkinNoodle].pics: g.skinInfosWan[g.saveData.curSkinWan].pics;

        // Wan2 starts at the third sprite. With 5 sprites and 4 images it fills 3 images from
        // sprites 2..4.
        int add = skinType==SkinType.Wan2? 2 : 0;

        for (int i = 0; i < (sprites.Length - add < images.Length? sprites.Length - add : images.Length); i++) {
            images[i].sprite = sprites[i + add];
        }

        if (skinType==SkinType.Noodle) {
            lineRenderer.material.mainTexture = sprites[0].texture;
        }
    }
	
}
