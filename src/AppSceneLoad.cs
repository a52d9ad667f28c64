/*
 * Stores the current and requested scene names in static fields, then loads the requested scene.
 */
using UnityEngine;

// 各シーンから切り替えをする際は基本「SceneLoad」を使用する
public class AppSceneLoad : MonoBehaviour
{
    public static string OldLoadString;
    public static string NextLoadString;

    public static void SceneLoad(string SceneName)
    {
        OldLoadString = Application.loadedLevelName;
        NextLoadString = SceneName;
        Application.LoadLevel(SceneName);
    }


}
