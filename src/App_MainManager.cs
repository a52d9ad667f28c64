/*
 * Keeps one manager object alive across scene loads, holding the game mode, a play flag and two
 * high scores. The scores are read from and written to PreviewLabs.PlayerPrefs only when callers
 * ask. The first instance to wake claims the static slot and persists, and any later copy destroys
 * its own game object.
 */
using UnityEngine;

public enum enumGameMode
{
    Normal,
    Endless,

}


public class App_MainManager : MonoBehaviour
{

    private const string DataName_NormalHighScore = "Normal_HighScore";
    private const string DataName_EndlessHighScore = "Endless_HighScore";





    static private App_MainManager myInstance;
    static public App_MainManager Instance
    {
        get
        {
            // Searches the scene only while nothing is cached, and returns null if no
            // App_MainManager exists.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(App_MainManager)) as App_MainManager;
            }
            return myInstance;
        }
    }



    [HideInInspector]
    public enumGameMode emGameMode;


    [HideInInspector]
    public bool GameNawPlayFlg;





    [HideInInspector]
    public int NormalHighScore;
    [HideInInspector]
    public int EndlessHighScore;



    bool AppMainMagInitStartFlg;






    public void Awake()
    {
        if (null == myInstance)
        {
            // Claiming the slot here means a second copy in a later scene sees a non-null
            // myInstance and takes the destroy branch.
            myInstance = this;

            AppMainMagInitStartFlg = true;

            DontDestroyOnLoad(gameObject);

            BtnActController.ButtonPushFlag(true);

        }
        else
        {
            Destroy(this.gameObject);
            Debug.Log("☨☨☨☨AppMainManager:Destroy☨☨☨☨");
        }

    }




    public void Start()
    {
    }







    //外部から呼び出すこと
    public void LoadALLData()
    {

        // A missing key yields 0, so on a first run both high scores read as zero.
        NormalHighScore = PreviewLabs.PlayerPrefs.GetInt(DataName_NormalHighScore, 0);
        EndlessHighScore = PreviewLabs.PlayerPrefs.GetInt(DataName_EndlessHighScore, 0);
    }

    //外部から呼び出すこと
    public void SaveALLData()
    {

        PreviewLabs.PlayerPrefs.SetInt(DataName_NormalHighScore, NormalHighScore);
        PreviewLabs.PlayerPrefs.SetInt(DataName_EndlessHighScore, EndlessHighScore);


        // Flush runs after both SetInt calls, so one call persists both scores.
        PreviewLabs.PlayerPrefs.Flush();

    }


    public void ALLDataReset()
    {


    }
}
