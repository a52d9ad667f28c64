/*
 * When the component starts, replaces the sprite material's main texture with an alpha-blurred
 * copy made with sigma 1.
 */
using UnityEngine;



public class TextureFilter_Test : MonoBehaviour
{



    void Start()
    {

        //テストです

        Texture2D Tex = (Texture2D)transform.GetComponent<UISprite>().material.mainTexture;
        Texture2D Tex_C = TextureFilter.Instance.Change_Gaussian(Tex, 1);
        transform.GetComponent<UISprite>().material.mainTexture = Tex_C;





    }

}
