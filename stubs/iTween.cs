// Stand-in for iTween, the tween library: the game starts no iTween, it only stops them all.
public class iTween
{
    public static void Stop() { }
}
