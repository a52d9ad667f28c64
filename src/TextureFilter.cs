/*
 * Blurs a texture's alpha channel with a separable Gaussian and returns a new white texture that
 * carries the blurred alpha. A one-dimensional weight kernel is built from sig. It is run down
 * each column into a float buffer, then across each row of that buffer into the output colours. A
 * singleton found in the scene gives access to the method.
 */
using UnityEngine;

using System.Linq;



public class TextureFilter : MonoBehaviour
{

    static private TextureFilter myInstance;



    static public TextureFilter Instance
    {

        get
        {


            if (myInstance == null)
            {
                // Searches the scene only while nothing is cached, and returns null if no
                // TextureFilter exists.
                myInstance = FindObjectOfType(typeof(TextureFilter)) as TextureFilter;
            }


            return myInstance;

        }
    }



    //ガウスぼかしかけるやつ
    public Texture2D Change_Gaussian(Texture2D Tex, float sig)
    {


        // Tex must be CPU-readable, because GetPixels is called on it below.
        int nrWidth = Tex.width;
        int nrHeight = Tex.height;

        //ガウス関数の値を事前に計算しておくための配列のサイズ
        //一般的に3σ以降の値は無視できるとされているので必要以上に大きくしない
        int nrArraySize = (int)(Mathf.Ceil(3 * sig) * 2 + 1);
        //配列の中心
        int center = (nrArraySize - 1) / 2;

        //ガウス関数によって計算された重み（合計が1になる）が格納される配列
        float[] fWeight = new float[nrArraySize];

        // From here sig holds 2σ², the exponent's denominator, not sigma. With sig 1 it becomes 2,
        // and fTmp becomes sqrt(2π), about 2.507.
        sig = 2 * sig * sig;
        float fTmp = Mathf.Sqrt(sig * 3.14159265f);

        for (int i = 0; i < nrArraySize; i++)
        {
            int nrWk = (i - center) * (i - center);
            // Worked example for sig 1: the seven weights are about 0.0044, 0.054, 0.242, 0.399,
            // 0.242, 0.054 and 0.0044, which sum to about 0.9997 because the tails past 3σ are
            // dropped.
            fWeight[i] = Mathf.Exp(-nrWk / sig) / fTmp;
        }




        //縦方向にぼかしをかける
        //最適化のために配列化している

        float[] fBuff = Tex.GetPixels(0).Select(x => x.a).ToArray();
        float[] fBuffOut = new float[fBuff.Length];

        Color[] dColBuffOut = new Color[fBuff.Length];

        // Pixels are indexed as x + y*width.
        for (int nrWid = 0; nrWid < nrWidth; nrWid++)
        {
            for (int nrHei = 0; nrHei < nrHeight; nrHei++)
            {
                float fWk = 0.0f;
                for (int nrIdx = 0; nrIdx < nrArraySize; nrIdx++)
                {
                    // Samples above or below the image are skipped, not clamped, so near an edge
                    // fewer weights are added and the alpha there comes out lower.
                    int nrGaus = nrHei + nrIdx - center;

                    //負の値とはみ出た値は無視する
                    if (nrGaus < 0 || nrGaus >= nrHeight) continue;

                    // Reads column nrWid at row nrGaus, using the row-major index x + y*width.
                    fWk += fWeight[nrIdx] * fBuff[nrWid + nrGaus * nrWidth];
                }

                //重み付けされた値の合計を代入
                fBuffOut[nrWid + nrHei * nrWidth] = fWk;
            }
        }



        //横方向
        //縦方向で加工された配列を使う
        for (int nrWid = 0; nrWid < nrWidth; nrWid++)
        {
            for (int nrHei = 0; nrHei < nrHeight; nrHei++)
            {


                float fWk = 0.0f;
                for (int nrIdx = 0; nrIdx < nrArraySize; nrIdx++)
                {
                    int nrGaus = nrWid + nrIdx - center;

                    //負の値とはみ出た値は無視する
                    if (nrGaus < 0 || nrGaus >= nrWidth) continue;

                    // This pass reads the vertically blurred buffer, so the two 1-D passes
                    // together give the 2-D blur.
                    fWk += fWeight[nrIdx] * fBuffOut[nrGaus + nrHei * nrWidth];
                }
                // RGB is fixed to white, so the input's colour is discarded and only alpha carries
                // the result.
                dColBuffOut[nrWid + nrHei * nrWidth] = new Color(1, 1, 1, fWk);
            }
        }


        // Each call allocates a new texture, and Tex itself is left unchanged.
        Texture2D TexOut = new Texture2D(nrWidth, nrHeight);
        TexOut.SetPixels(dColBuffOut);
        // Apply uploads the pixel array; without it the returned texture would not show the new
        // pixels.
        TexOut.Apply();



        return TexOut;



    }
}
