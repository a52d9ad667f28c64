// Stand-in for LobiManager, the Lobi ranking service: keeps the best score sent to each ranking
// in memory and prints them when the rankings are asked for.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LobiManager : MonoBehaviour
{
    public static LobiManager Instance { get; private set; }

    public readonly Dictionary<string, int> Rankings = new Dictionary<string, int>();
    public int PresentCount;

    void Awake()
    {
        if (Instance == null) Instance = this;
    }

    public void Set_Data(string key, int score)
    {
        if (!Rankings.TryGetValue(key, out int best) || best < score) Rankings[key] = score;
        Debug.Log("Lobi: " + key + " " + score);
    }

    public void Get_PresentRanking()
    {
        PresentCount++;
        Debug.Log("Lobi rankings:" + string.Concat(Rankings.Select(r => " " + r.Key + " " + r.Value)));
    }
}
